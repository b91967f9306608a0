/*
 * Tracks the stats of one character, either the player or an enemy slot. CharacterStateType fixes
 * the kind, and Init uses it to choose starting values. Every stat setter clamps through
 * Utility.NumberRange, and the Real properties add the ring's bonuses to the stored base values.
 * SetAbnormalState applies abnormal states using the turn counts from CharacterAbnormalAttribute.
 * Defeat, level-up and explosion handling act on the shared CharacterGroup.Player,
 * CharacterGroup.Enemies and HasItemList.Instance, and finished enemy slots are reset through
 * Init.
 */
using System;
using Moe_Dun2.Resource;
namespace Moe_Dun2.Game.State
{
    public sealed class CharacterState
    {
        /// <summary>
        /// Player limits; the minimums and the level, HP, experience and abnormal-turn caps also
        /// apply to enemies.
        /// </summary>
        private static class PlayerConst
        {
            internal const int StartLv = 1;
            internal const int StartHp = 20;
            internal const int StartPower = 5;
            internal const int StartGuard = 5;
            internal const int MinLv = 1;
            internal const float MinHp = 1;
            internal const int MinPower = 1;
            internal const int MinGuard = 1;
            internal const int MaxLv = 99;
            internal const float MaxHp = 999;
            internal const int MaxPower = 200;
            internal const int MaxGuard = 200;
            internal const int MaxExp = 99999;
            internal const int MaxAbnormalLimitTurn = 999;
        }
        /// <summary>
        /// NullID marks an empty enemy slot; the attack count bounds also apply to players.
        /// </summary>
        private static class EnemyConst
        {
            internal const int NullID = -1;
            internal const int MaxPower = 999;
            internal const int MaxGuard = 999;
            internal const int MinAttackCount = 1;
            internal const int MaxAttackCount = 2;
        }

        private int id;
        private int attackCount;
        private int lv;
        private float maxHp;
        private float nowHp;
        private int power;
        private int guard;
        private int exp;
        private int abnormalLimitTurn;

        /// <summary>
        /// Decides which branch Init takes, so it must be set before Init runs.
        /// </summary>
        public CharacterStateType CharacterStateType;
        /// <summary>
        /// The field initializers create Weapon, Shield and Ring before this body runs, so Init can
        /// reset them and read Ring in the HP clamps.
        /// </summary>
        internal CharacterState(CharacterStateType characterStateType)
        {
            this.CharacterStateType = characterStateType;
            Init();
        }
        /// <summary>
        /// EnemyInit and EnemyCall set this to true; player initialisation leaves it alone.
        /// </summary>
        public bool IsJustCalled;
        /// <summary>
        /// Upper caps for Power, Guard and their real values: 200 for the player, 999 for enemies.
        /// </summary>
        private int maxPower;
        private int maxGuard;

        /// <summary>
        /// プレイヤーのアイテムの状態をインスタンス化する。
        /// </summary>
        public EquipState Weapon = new EquipState();
        /// <summary>
        /// プレイヤーのアイテムの状態をインスタンス化する。
        /// </summary>
        public EquipState Shield = new EquipState();
        /// <summary>
        /// プレイヤーのアイテムの状態をインスタンス化する。
        /// </summary>
        public RingState Ring = new RingState();

        /// <summary>
        /// プレイヤーが眠り状態の時に眠り防ぐしい草を使用してる時はtrue
        /// </summary>
        public bool IsUseSleepGuardItem;

        /// <summary>
        /// プレイヤーや敵の異常状態を現している。
        /// </summary>
        public CharacterAbnormal Abnormal;

        /// <summary>
        /// プレイヤーや、敵を初期化する。
        /// Propertyの値の制限を考慮して初期化している為、使用する場合は、注意である。
        /// </summary>
        private CharacterState() { Init(); }
        /// <summary>
        /// An undefined CharacterStateType throws InvalidOperationException.
        /// </summary>
        internal void Init()
        {
            switch (this.CharacterStateType)
            {
                case CharacterStateType.Player: PlayerInit(); break;
                case CharacterStateType.Enemy: EnemyInit(); break;
                default: throw new InvalidOperationException();
            }
        }
        /// <summary>
        /// Order matters. The caps come before Power and Guard, and MaxHp comes before NowHp
        /// because NowHp clamps to RealMaxHp. On first construction, with MaxHp still 0, the real
        /// maximum would be 1 and the starting 20 HP would be stored as 1.
        /// </summary>
        private void PlayerInit()
        {
            maxPower = PlayerConst.MaxPower;
            maxGuard = PlayerConst.MaxGuard;
            Lv = PlayerConst.StartLv;
            MaxHp = PlayerConst.StartHp;
            NowHp = PlayerConst.StartHp;
            Power = PlayerConst.StartPower;
            Guard = PlayerConst.StartGuard;
            Exp = 0;
            AbnormalLimitTurn = 0;
            Abnormal = CharacterAbnormal.Not;
            IsUseSleepGuardItem = false;
            Weapon.Init();
            Shield.Init();
            Ring.Init();
        }
        /// <summary>
        /// Builds an empty slot: ID -1 makes IsNull true and NowHp 0 makes IsDead true. The clamps
        /// store a Lv, MaxHp, Power or Guard of 0 as 1. Weapon, Shield and Ring are not reset here.
        /// </summary>
        private void EnemyInit()
        {
            maxPower = EnemyConst.MaxPower;
            maxGuard = EnemyConst.MaxGuard;
            ID = EnemyConst.NullID;
            Lv = 0;
            MaxHp = 0;
            NowHp = 0;
            Power = 0;
            Guard = 0;
            Exp = 0;
            AbnormalLimitTurn = 0;
            Abnormal = CharacterAbnormal.Not;
            AttackCount = 1;
            IsJustCalled = true;
        }
        /// <summary>
        /// Fills the slot from the enemy table entry at index id. Every value passes through the
        /// same clamps, so a table attack count of 3 would be stored as 2. MaxHp is set before
        /// NowHp so the old maximum does not cut down the full HP.
        /// </summary>
        internal void EnemyCall(int id)
        {
            var data = EnemyData.Array[id];
            ID = id;
            Lv = data.Lv;
            MaxHp = data.Hp;
            NowHp = data.Hp;
            Power = data.Power;
            Guard = data.Guard;
            Exp = data.Exp;
            AbnormalLimitTurn = 0;
            Abnormal = CharacterAbnormal.Not;
            AttackCount = data.AttackCount;
            IsJustCalled = true;
        }

        /// <summary>
        /// プレイヤーや、敵のIDを管理している。
        /// </summary>
        public int ID
        {
            get { return id; }
            set
            {
                id = value;
            }
        }
        internal EnemyIDList IDEnum
        {
            // Reinterprets the numeric ID as an EnemyIDList value without any range check.
            get { return (EnemyIDList)ID; }
        }
        /// <summary>
        /// プレイヤーや、敵がnullの状態だった場合はtrue
        /// </summary>
        internal bool IsNull { get { return ID == EnemyConst.NullID; } }

        /// <summary>
        /// プレイヤーや、敵の名前を取得できます。
        /// </summary>
        internal string Name
        {
            get
            {
                // The player gets a fixed name; other states index the enemy table by ID.
                // SetAbnormalState and Explode return on IsNull before they reach Name.
                if (this.CharacterStateType == CharacterStateType.Player) return "あなた";
                return EnemyData.Array[ID].Name;
            }
        }

        /// <summary>
        /// プレイヤーや、敵の攻撃回数を管理しています。
        /// 範囲は、1～2です。
        /// </summary>
        public int AttackCount
        {
            get { return attackCount; }
            // Limited to 1..2 for every character type.
            set { attackCount = Utility.NumberRange<int>(value, EnemyConst.MinAttackCount, EnemyConst.MaxAttackCount); }
        }

        /// <summary>
        /// プレイヤーや、敵のレベルを管理しています。
        /// 範囲は、レベル1～99です。
        /// </summary>
        public int Lv
        {
            get { return lv; }
            // Limited to 1..99, so a level-up past 99 stays at 99.
            set { lv = Utility.NumberRange<int>(value, PlayerConst.MinLv, PlayerConst.MaxLv); }
        }
        /// <summary>
        /// プレイヤーや、敵の最大ヒットポイントを管理しています。
        /// 注意は、最大ヒットポイントは、　1～９９９です。
        /// </summary>
        public float MaxHp
        {
            get { return maxHp; }
            // Stores the base maximum without the ring bonus, limited to 1..999.
            set { maxHp = Utility.NumberRange<float>(value, PlayerConst.MinHp, PlayerConst.MaxHp); }
        }
        /// <summary>
        /// プレイヤーや、敵のヒットポイントを管理しています。
        /// 0～実際の最大ヒットポイントの値を格納できる。
        /// 0の場合は倒れているとみなす。
        /// </summary>
        public float NowHp
        {
            get
            {
                // Reading can lower the stored value: with nowHp at 30 and RealMaxHp dropped to
                // 25, the getter stores and returns 25.
                if (nowHp > RealMaxHp) nowHp = RealMaxHp;
                return nowHp;
            }
            set
            {
                // Limited to 0..RealMaxHp, so healing stops at the real maximum.
                nowHp = Utility.NumberRange<float>(value, 0, RealMaxHp);
            }
        }

        /// <summary>
        /// プレイヤーや、敵の攻撃力を管理しています。
        /// 範囲は、攻撃力1～最大値（プレイヤーは200、敵は999）です。
        /// </summary>
        public int Power
        {
            get { return power; }
            // The minimum is 1 for both kinds; the maximum comes from maxPower.
            set { power = Utility.NumberRange<int>(value, PlayerConst.MinPower, maxPower); }
        }
        /// <summary>
        /// プレイヤーや、敵の防御力を管理しています。
        /// 範囲は、防御力1～最大値（プレイヤーは200、敵は999）です。
        /// </summary>
        public int Guard
        {
            get { return guard; }
            set { guard = Utility.NumberRange<int>(value, PlayerConst.MinGuard, maxGuard); }
        }
        /// <summary>
        /// プレイヤーや、敵の経験値を管理しています。
        /// 0～99999を取る。
        /// </summary>
        public int Exp
        {
            get { return exp; }
            // Limited to 0..99999.
            set { exp = Utility.NumberRange<int>(value, 0, PlayerConst.MaxExp); }
        }

        /// <summary>
        /// プレイヤーや、敵に起きる異常に状態の継続ターン数を管理しています。
        /// 毒状態になるともう一度毒状態になっても継続は更新されない事に注意
        /// </summary>
        public int AbnormalLimitTurn
        {
            get { return abnormalLimitTurn; }
            // Limited to 0..999.
            set { abnormalLimitTurn = Utility.NumberRange<int>(value, 0, PlayerConst.MaxAbnormalLimitTurn); }
        }
        /// <summary>
        /// プレイヤーや、敵に異常状態を変える時に使える。
        /// </summary>
        /// <param name="abnormal">異常状態</param>
        /// <returns>異常状態になる時のテキストを返す</returns>
        public string SetAbnormalState(CharacterAbnormal abnormal)
        {
            // The attribute is read first because both the new-state path and the already-in-state
            // path use it.
            CharacterAbnormalAttribute attribute = CharacterAbnormalAttribute.GetAttribute(abnormal);
            string ret = "";

            // An empty enemy slot takes no state and produces no text.
            if (IsNull) return ret;

            // Reapplying the current state changes nothing, keeps the remaining turns and returns
            // the "already" message built from the attribute's name.
            if (Abnormal != abnormal)
            {
                // If the matching ring flag blocks Confusion, Miss, Poison, SkillForget or Sleep,
                // the method returns an empty string and changes nothing. IsUseSleepGuardItem also
                // blocks Sleep. Paralysis and Question have no guard. Not reaches the default case
                // and throws unless the current state is already Not.
                switch (abnormal)
                {
                    case CharacterAbnormal.Confusion: if (!Ring.IsConfusionGuard) ret = "は混乱した\n"; else return "";
                        break;
                    case CharacterAbnormal.Miss: if (!Ring.IsMissGuard) ret = "は幻につつまれた\n"; else return "";
                        break;
                    case CharacterAbnormal.Paralysis: ret = "はうごけない\n";
                        break;
                    case CharacterAbnormal.Posion: if (!Ring.IsPoisonGuard) ret = "は毒に侵された\n"; else return "";
                        break;
                    case CharacterAbnormal.Question: ret = "のステータスが分からなくなった\n";
                        break;
                    case CharacterAbnormal.SkillForget: if (!Ring.IsSkillForgetGuard) ret = "の技は封印された\n"; else return "";
                        break;
                    case CharacterAbnormal.Sleep: if (!Ring.IsSleepGuard && !IsUseSleepGuardItem) ret = "は眠った\n"; else return "";
                        break;
                    default: throw new InvalidOperationException();
                }
                Abnormal = abnormal;
                // The turn count comes from the attribute: Sleep gives 3 and Paralysis 1, and the
                // result reads like あなたは眠った.
                AbnormalLimitTurn = attribute.TurnCount;
                return Name + ret;
            }

            return Name + "はすでに" + attribute.Name + "状態になっている\n";
        }
        /// <summary>
        /// プレイヤーの実際の最大ヒットポイントを返す。
        /// </summary>
        internal float RealMaxHp
        {
            get
            {
                // The ring's HP is added to the base and the sum held to 1..999: MaxHp 995 plus 10
                // gives 999.
                float num = MaxHp + Ring.AddHp;
                return Utility.NumberRange<float>(num, PlayerConst.MinHp, PlayerConst.MaxHp);
            }
        }
        /// <summary>
        /// プレイヤーの実際の現在のヒットポイントを返す。
        /// </summary>
        internal int RealNowHp
        {
            get
            {
                // Truncates toward zero: 0.6 HP reads as 0, which makes IsDead true.
                return (int)NowHp;
            }
        }
        /// <summary>
        /// プレイヤーの力の実際の値を返す。
        /// </summary>
        internal int RealPower
        {
            get
            {
                // The ring's power is added and the sum held to 1..maxPower; RealGuard below does
                // the same for guard.
                int num = Power + Ring.AddPower;
                return Utility.NumberRange<int>(num, PlayerConst.MinPower, maxPower);
            }
        }
        /// <summary>
        /// プレイヤーの守の実際の値を返す
        /// </summary>
        internal int RealGuard
        {
            get
            {
                int num = Guard + Ring.AddGuard;
                return Utility.NumberRange<int>(num, PlayerConst.MinGuard, maxGuard);
            }
        }
        /// <summary>
        /// 自動回復する時の回復量を割出してます。
        ///
        /// Halfの時は最大HPの1/200、
        /// Normalの時は1/100、Twiceの時は1/50となる
        ///
        /// 毒状態の時は、回復が無効になる
        /// </summary>
        /// <returns>回復量</returns>
        internal float GetAutoHealNumber()
        {
            // Poison stops healing entirely. Otherwise the real maximum is divided by 200, 100 or
            // 50, so 200 max HP heals 1, 2 or 4 per call. An undefined percent value throws.
            if (Abnormal == CharacterAbnormal.Posion) return 0;
            int percent = 0;
            switch (Ring.AutoHealNumberPercent)
            {
                case ChangeValuePercent.Half: percent = 200;
                    break;
                case ChangeValuePercent.Normal: percent = 100;
                    break;
                case ChangeValuePercent.Twice: percent = 50;
                    break;
                default: throw new InvalidOperationException();
            }
            return RealMaxHp / percent;
        }

        /// <summary>
        /// フロアの制限時間を下げる時に使う倍率を返す。
        /// Halfなら0.5、Normalなら1、Twiceなら2となる
        /// </summary>
        /// <returns>倍率</returns>
        internal float GetLimitTurnDownNumber()
        {
            // This switch has no default case, unlike the one in GetAutoHealNumber, so an
            // undefined percent value returns 0.
            float ret = 0;
            switch (Ring.FloorLimitTurnDownPercent)
            {
                case ChangeValuePercent.Half: ret = 0.5f;
                    break;
                case ChangeValuePercent.Normal: ret = 1;
                    break;
                case ChangeValuePercent.Twice: ret = 2;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// プレイヤーや、敵が死んでる場合はture
        /// </summary>
        internal bool IsDead { get { return RealNowHp == 0; } }

        /// <summary>
        /// プレイヤーや、敵が移動できない状態の時にはture
        /// </summary>
        internal bool IsMovementStop { get { return Abnormal == CharacterAbnormal.Sleep || Abnormal == CharacterAbnormal.Paralysis; } }


        /// <summary>
        /// プレイヤーのレベルが最大の状態だった場合はtrue
        /// </summary>
        internal bool IsMaxLv { get { return Lv == PlayerConst.MaxLv; } }
        /// <summary>
        /// プレイヤーの次のレベルアップ に必要な経験値を返す。
        /// </summary>
        internal int LevelUpNextExp { get { return (Lv + Lv * Lv) * 5; } }



        /// <summary>
        /// プレイヤーが、敵を倒したときの処理。
        /// </summary>
        /// <returns>戦闘報告のメッセージ文</returns>
        private string EnemyDefeat()
        {
            // Runs on the defeated enemy: its Exp is reported and added to the player before Init
            // clears it. Level Lv needs (Lv + Lv*Lv) * 5 experience, so a level 3 player needs 60.
            // A single check allows at most one level-up per defeat, and none at level 99.
            CharacterState player = CharacterGroup.Player;
            string str = "";
            str = Name + "を倒した\n" + player.Name + "は" + Exp + "の経験値を得た\n";
            player.Exp += Exp;
            if (!player.IsMaxLv && player.Exp >= player.LevelUpNextExp)
            {
                str += LevelUp();
            }
            // The enemy slot is emptied afterwards and goes back to ID -1.
            Init();
            return str;
        }

        /// <summary>
        /// プレイヤーのレベルを1上げる。
        /// </summary>
        /// <returns>戦闘報告のメッセージ文</returns>
        private string LevelUp()
        {
            // Works on the shared player, not on this instance. Experience beyond the threshold is
            // lost when Exp returns to 0. Next excludes its upper bound, so max HP grows by 4 to 8
            // and power and guard by 1 or 2, each still clamped by its setter.
            CharacterState player = CharacterGroup.Player;
            string str = "";
            int num = 0;

            player.Lv += 1;
            player.Exp = 0;
            num = Randomizer.Instance.Next(4, 9);
            player.MaxHp += num;
            str = str + "最大HPが" + num + "増えた";
            num = Randomizer.Instance.Next(1, 3);
            player.Power += num;
            str = str + "力が" + num + "増えた";
            num = Randomizer.Instance.Next(1, 3);
            player.Guard += num;
            str = str + "守が" + num + "増えた\n";

            return str;
        }

        /// <summary>
        /// プレイヤーや、敵の死亡時の処理。
        /// </summary>
        /// <returns>戦闘報告のメッセージ文</returns>
        internal string DeadMessage()
        {
            // Returns an empty string while HP is above zero. A dead enemy goes through
            // EnemyDefeat, which grants experience and empties its slot; a dead player only gets
            // the fall message.
            string str = "";
            if (IsDead)
            {
                if (CharacterStateType == CharacterStateType.Player)
                {
                    str = Name + "は倒れた・・・\n";
                }
                else
                {
                    str += EnemyDefeat();
                }
            }
            return str;
        }

        /// <summary>
        /// 敵の爆発処理。
        /// </summary>
        /// <param name="player">プレイヤーのステータス</param>
        /// <returns>戦闘報告のメッセージ文</returns>
        internal string Explode(CharacterState player)
        {
            string str = "";

            // An empty slot cannot explode and changes nothing.
            if (IsNull) return str;

            // An exploding enemy drops the player to 1 HP, or to 0 if the truncated HP is already
            // 1 or less, and then empties its own slot. The non-enemy branch applies the same HP
            // rule without resetting anything.
            if (CharacterStateType == CharacterStateType.Enemy)
            {
                str += Name + "は爆発した！\n";
                // RealNowHp truncates, so NowHp 1.5 counts as 1 and sends the player to 0.
                if (player.RealNowHp > 1)
                {
                    str += player.Name + "は爆発に巻き込まれ、HPが1になった！\n";
                    player.NowHp = 1;
                    // With the double-explosion ring the player then falls to 0, and every
                    // equipped DoubleExplodeRing among the held items is passed to Delete.
                    if (player.Ring.IsDoubleExplosion)
                    {
                        player.NowHp = 0;
                        Array.ForEach<ItemState>(HasItemList.Instance.Array, item =>
                        {
                            if (item.IsEquip && item.IDEnum == ItemIDList.DoubleExplodeRing)
                            {
                                item.Delete(player);
                            }
                        });
                        str += ItemData.Array[(int)ItemIDList.DoubleExplodeRing].Name + "を装備していたため、また爆発した\n";
                        str += player.Name + "は爆発に巻き込まれ、倒れた・・・\n";
                    }
                }
                else
                {
                    player.NowHp = 0;
                    str += player.Name + "は爆発に巻き込まれ、倒れた・・・\n";
                }
                Init();
            }
            else
            {
                if (player.RealNowHp > 1)
                {
                    str += player.Name + "は爆発に巻き込まれ、HPが1になった！\n";
                    player.NowHp = 1;
                }
                else
                {
                    str += player.Name + "は爆発に巻き込まれ、倒れた・・・\n";
                    player.NowHp = 0;
                }
            }
            return str;
        }

        /// <summary>
        /// 爆発の魔法。発動した時の処理。
        /// </summary>
        /// <returns>戦闘報告のメッセージ文</returns>
        internal string AtomicExplode()
        {
            // Works on shared state only. Every enemy slot is emptied and every held item,
            // equipped or not, is passed to Delete. The player is left at 1 HP, or at 0 if already
            // at 1 or less.
            string str = "";
            CharacterState player = CharacterGroup.Player;
            CharacterGroup.Enemies.Init();
            Array.ForEach<ItemState>(HasItemList.Instance.Array, item => item.Delete(player));
            if (player.RealNowHp > 1)
            {
                player.NowHp = 1;
                str = player.Name + "は絶体絶命の状態になりました\n";
            }
            else
            {
                player.NowHp = 0;
                str = player.Name + "は倒れた\n";
            }
            return str;
        }
    }
}
