namespace Moe_Dun2.Game.State
{
    /// <summary>
    /// 状態異常の列挙型。
    /// </summary>
    public enum CharacterAbnormal
    {
        /// <summary>
        /// Not is the zero value, so a default or freshly zeroed field means no ailment.
        /// </summary>
        [CharacterAbnormalAttribute("", 999)]
        Not = 0,
        /// <summary>
        /// 毒状態で自動回復が無効になる。
        /// </summary>
        [CharacterAbnormalAttribute("毒", 100)]
        Posion = 1,
        /// <summary>
        /// プレイヤーのステータスに関する情報が?になる。
        /// </summary>
        [CharacterAbnormalAttribute("謎", 100)]
        Question = 2,
        /// <summary>
        /// 麻状態で攻撃を受けなければ一ターンで治る。
        /// </summary>
        [CharacterAbnormalAttribute("痺", 1)]
        Paralysis = 3,
        /// <summary>
        /// 攻撃を受けなければ３ターンで治る。
        /// </summary>
        [CharacterAbnormalAttribute("眠", 3)]
        Sleep = 4,
        /// <summary>
        /// 自分或いは敵に気を散らす。
        /// </summary>
        [CharacterAbnormalAttribute("乱", 10)]
        Confusion = 5,
        /// <summary>
        /// 自分にちょっとした防御をしてくれる。
        /// </summary>
        [CharacterAbnormalAttribute("幻", 5)]
        Miss = 6,
        /// <summary>
        /// プレイヤーの装備していない技が使えなくなる
        /// </summary>
        [CharacterAbnormalAttribute("封", 100)]
        SkillForget = 7,
    }
}
