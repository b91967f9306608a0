namespace Moe_Dun2.Game
{
    /// <summary>
    /// 移動ターンのタイプ。
    /// </summary>
    public enum MovementTurnTarget
    {
        /// <summary>
        /// プレイヤーの移動ターン。
        /// </summary>
        Player = 0,

        /// <summary>
        /// 敵１の移動ターン。
        /// </summary>
        Enemy1 = 1,

        /// <summary>
        /// 敵２の移動ターン。
        /// </summary>
        Enemy2 = 2,

        /// <summary>
        /// 敵３の移動ターン。
        /// </summary>
        Enemy3 = 3,

        /// <summary>
        /// 敵４の移動ターン。
        /// </summary>
        Enemy4 = 4,
    }
}
