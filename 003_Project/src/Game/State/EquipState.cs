/*
 * Equipment bonus holders attached to each CharacterState. EquipState carries a single bonus
 * number for a weapon or shield, and RingState carries the flags and additions a ring applies.
 * CharacterState reads these to compute real stats, block abnormal states and scale healing.
 */
namespace Moe_Dun2.Game.State
{
    public sealed class EquipState
    {
        /// <summary>
        /// アイテムの攻撃力等を管理している。
        /// </summary>
        public int PlusNumber;

        /// <summary>
        /// 装備中のステータスをしっかり初期化しないと、
        /// 他のステータスのアイテムと重なってしまう。
        /// </summary>
        internal EquipState()
        {
            Init();
        }

        /// <summary>
        /// 武器や、盾等の装備状態をリセットする。
        /// </summary>
        internal void Init()
        {
            PlusNumber = 0;
        }
    }

    public sealed class RingState
    {
        /// <summary>
        /// These are added to the base HP, power and guard in CharacterState's real values before
        /// clamping, so the totals stay in range whatever sign these have.
        /// </summary>
        public int AddHp;
        public int AddPower;
        public int AddGuard;
        /// <summary>
        /// SetAbnormalState checks these; a set flag blocks the matching new state.
        /// </summary>
        public bool IsPoisonGuard;
        public bool IsSleepGuard;
        public bool IsConfusionGuard;
        public bool IsMissGuard;
        public bool IsSkillForgetGuard;
        public bool IsItemStealGuard;
        public bool IsMagicGuard;
        
        /// <summary>
        /// 自動回復状態のパーセント
        /// </summary>
        public ChangeValuePercent AutoHealNumberPercent;

        /// <summary>
        /// フロアの制限時間をランダムに下げる状態のパーセント
        /// </summary>
        public ChangeValuePercent FloorLimitTurnDownPercent;
        public bool IsDoubleExplosion;
        public bool IsSometimesExplosion;
        public bool IsSometimesAtomic;

        internal RingState()
        {
            Init();
        }
        internal void Init()
        {
            AddHp = 0;
            AddPower = 0;
            AddGuard = 0;
            IsPoisonGuard = false;
            IsSleepGuard = false;
            IsConfusionGuard = false;
            IsMissGuard = false;
            IsSkillForgetGuard = false;
            IsItemStealGuard = false;
            IsMagicGuard = false;
            // Normal gives the unmodified rates: healing at 1/100 of the real max HP and a limit
            // multiplier of 1.
            AutoHealNumberPercent = ChangeValuePercent.Normal;
            FloorLimitTurnDownPercent = ChangeValuePercent.Normal;
            IsDoubleExplosion = false;
            IsSometimesExplosion = false;
            IsSometimesAtomic = false;
        }
    }
}
