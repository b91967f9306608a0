/*
 * Turns one enemy's turn into combat effects and a battle-log string. EnemyPattern takes an index
 * into CharacterGroup.Enemies, skips empty, newly summoned or immobile enemies, then runs one
 * action per AttackCount, dispatching on IDEnum to a per-enemy method. Each per-enemy method rolls
 * on Randomizer and either performs a special move or falls back to CharaAttack, which resolves
 * the ordinary hit-or-miss attack through AttackHitFunc and CharacterDamageMath. The methods
 * change shared state directly: CharacterGroup.Player, the CharacterGroup.Enemies slots, the
 * HasItemList inventory and the player's equip states. So every effect has already happened by the
 * time its text is returned, and the caller only receives the joined newline-terminated messages.
 */
using Moe_Dun2.Game.State;
using Moe_Dun2.Resource;
using System;

namespace Moe_Dun2.Game
{
    /// <summary>
    /// Has no fields. Everything it reads and changes lives in CharacterGroup, HasItemList,
    /// DungeonData and EnemyEncountData, reached statically or through Instance, so one instance
    /// can serve any number of turns.
    /// </summary>
    class ActionList
    {
        /// <summary>
        /// Used when the attacker has the Miss abnormal state. Unlike the miss branch of
        /// AttackHitFunc, this message names the attacker, because no hit roll is made at all.
        /// </summary>
        string GetNoAttackHitMessage(CharacterState attacker)
        {
            return attacker.Name + "の攻撃が外れた\n";
        }

        /// <summary>
        /// Resolves one ordinary attack. A single roll below 90 hits, so 89 hits and 90 misses. On
        /// a hit, the attacker's RealPower and weapon PlusNumber and the target's RealGuard and
        /// shield PlusNumber go through CharacterDamageMath, and the result is subtracted from
        /// target.NowHp. isDoubleAttack only changes the text: the caller has already printed its
        /// own header, so the per-hit line naming the attacker is left out.
        /// </summary>
        string AttackHitFunc(CharacterState attacker, CharacterState target, bool isDoubleAttack = false)
        {
            string returnString = "";
            //外れかどうかの乱数get
            int randomHit = Randomizer.Instance.Next(0, 101);

            // 乱数が90未満であれば命中する
            if (randomHit < 90)
            {
                //ダメージ算出
                float attackNumber = CharacterDamageMath.GetAttackNumber(attacker.RealPower, attacker.Weapon.PlusNumber);
                // PlusNumber is read live from target.Shield, so a shield weakened by
                // EquipShieldPlusNumberDown lowers the defense from the next attack onward; the
                // weapon side works the same way.
                float defenseNumber = CharacterDamageMath.GetDefenseNumber(target.RealGuard, target.Shield.PlusNumber);
                // The damage formula returns a float and the cast truncates toward zero, so 7.9
                // becomes 7. The log shows the same integer that is subtracted from NowHp.
                int damage = (int)CharacterDamageMath.GetDamageNumber(attackNumber, defenseNumber);
                //ダメージをヒットした人に与える
                target.NowHp -= damage;

                // Skipped for double attacks so the two hits under one "attacked twice" header do
                // not each repeat the attacker's name line.
                if (!isDoubleAttack) returnString += attacker.Name + "の攻撃\n";
                returnString += target.Name + "に" + damage + "のダメージ\n";
                // Called after NowHp has been lowered, so any check it makes is on the post-damage
                // HP; its returned text is appended as is.
                returnString += target.DeadMessage();
            }
            else
            {
                // On a miss nothing changes. Unlike the Miss-state message, this line never names
                // the attacker, even when isDoubleAttack is false.
                returnString += "しかし攻撃が外れた\n";
            }
            return returnString;
        }

        /// <summary>
        /// キャラクターの攻撃ロジック
        /// </summary>
        /// <param name="attacker">攻撃するキャラクター</param>
        /// <param name="target">標的とするキャラクター</param>
        internal string CharaAttack(CharacterState attacker, CharacterState target, bool isDoubleAttack = false)
        {
            // The Miss abnormal state is checked before any roll: such an attacker always misses,
            // and no hit roll is drawn for it.
            string returnString = "";
            if (attacker.Abnormal == CharacterAbnormal.Miss)
            {
                returnString += GetNoAttackHitMessage(attacker);
                return returnString;
            }
            else //どちらでもないなら通常の攻撃
            {
                // Every other abnormal state goes on to the normal hit roll. isDoubleAttack is
                // passed through only to trim the header line.
                returnString += AttackHitFunc(attacker, target, isDoubleAttack);
            }

            return returnString;
        }

        /// <summary>
        /// Gate run before every enemy turn, and it has a side effect. For a just-summoned enemy it
        /// clears IsJustCalled and returns false, so that enemy's first EnemyPattern call yields
        /// nothing and the following call lets it act.
        /// </summary>
        bool CanEnemyPattern(CharacterState enemy)
        {
            // Empty enemy slots are objects flagged with IsNull, not null references, so they are
            // filtered by that flag.
            if (enemy.IsNull) return false;
            //呼ばれて初めてのターンはかならずスキップ
            else if(enemy.IsJustCalled == true)
            {
                // Clearing the flag is what lets the enemy act next time; if it stayed true, the
                // enemy would be skipped on every call.
                enemy.IsJustCalled = false;

                return false;
            }
            return true;
        }

        /// <summary>
        /// //敵の行動ロジック
        /// </summary>
        /// <param name="enemyIndex">enemyIndex</param>
        internal string EnemyPattern(int enemyIndex)
        {
            // Text from every action of this turn is joined in order. An empty string means the
            // enemy did nothing visible.
            string returnString = "";
            // The player is the only target of enemy attacks. It is fetched once here for the
            // plain attacks, while special moves read CharacterGroup.Player themselves.
            CharacterState enemy = CharacterGroup.Enemies[enemyIndex];
            CharacterState player = CharacterGroup.Player;
            // Checked before IsMovementStop, so an empty or newly summoned enemy produces no text
            // at all rather than the can't-move message.
            if (CanEnemyPattern(enemy) == false) return "";
            // An immobile enemy loses the whole turn, including any extra actions from
            // AttackCount, and only the can't-move message is returned.
            if (enemy.IsMovementStop) return enemy.Name + "\nは動けない\n";

            // The bound is re-read on every pass. If an enemy with AttackCount 1 raises its own
            // count to 2 through Shaman, Founder, Hermit or Sage on its first pass, the loop runs
            // a second pass in the same turn. An AttackCount of 0 makes the enemy silent.
            for (int i = 0; i < enemy.AttackCount; i++)
            {
                // Checked per action. An enemy under SkillForget loses its special move and uses
                // only the plain attack, which still goes through the Miss check in CharaAttack.
                if (enemy.Abnormal == CharacterAbnormal.SkillForget)
                {
                    returnString += CharaAttack(enemy, player);
                }
                else
                {

                    // One case per enemy ID; each case appends the text of exactly one action.
                    switch (enemy.IDEnum)
                    {
                        case EnemyIDList.Turip:
                            returnString += TuripAction(enemy);
                            break;

                        case EnemyIDList.SpearUser:
                            returnString += SpearUserAction(enemy);
                            break;

                        case EnemyIDList.CheerGirl:
                            returnString += CheerGirlAction(enemy);
                            break;

                        case EnemyIDList.Magician:
                            returnString += MagicianAction(enemy);
                            break;

                        case EnemyIDList.ZombieGirl:
                            returnString += ZombieGirlAction(enemy);
                            break;

                        case EnemyIDList.Priestess:
                            returnString += PriestessAction(enemy);
                            break;

                        case EnemyIDList.SnowGirl:
                            returnString += SnowGirlAction(enemy);
                            break;

                        case EnemyIDList.SpearGirl:
                            returnString += SpearGirlAction(enemy);
                            break;

                        case EnemyIDList.Lily:
                            returnString += LilyAction(enemy);
                            break;

                        case EnemyIDList.Thirf:
                            returnString += ThirfAction(enemy);
                            break;

                        case EnemyIDList.Shaman:
                            returnString += ShamanAction(enemy);
                            break;

                        case EnemyIDList.IdolGroup:
                            returnString += IdolGroupAction(enemy);
                            break;

                        case EnemyIDList.SnowLady:
                            returnString += SnowLadyAction(enemy);
                            break;

                        case EnemyIDList.Slime:
                            returnString += SlimeAction(enemy);
                            break;

                        case EnemyIDList.Devil:
                            returnString += DevilAction(enemy);
                            break;

                        case EnemyIDList.SwordWoman:
                            returnString += SwordWomanAction(enemy);
                            break;

                        case EnemyIDList.HellQueen:
                            returnString += HellQueenAction(enemy);
                            break;

                        case EnemyIDList.YankeeLeader:
                            returnString += YankeeLeaderAction(enemy);
                            break;

                        case EnemyIDList.BombGirl:
                            returnString += BombGirlAction(enemy);
                            break;

                        case EnemyIDList.LadyFighter:
                            returnString += LadyFighterAction(enemy);
                            break;

                        case EnemyIDList.Angel:
                            returnString += AngelAction(enemy);
                            break;

                        case EnemyIDList.MediumThirf:
                            returnString += MediumThirfAction(enemy);
                            break;

                        case EnemyIDList.ZombieLady:
                            returnString += ZombieLadyAction(enemy);
                            break;

                        case EnemyIDList.Witch:
                            returnString += WitchAction(enemy);
                            break;

                        case EnemyIDList.Wicked:
                            returnString += WickedAction(enemy);
                            break;

                        case EnemyIDList.Founder:
                            returnString += FounderAction(enemy);
                            break;

                        case EnemyIDList.SpearSoldier:
                            returnString += SpearSoldierAction(enemy);
                            break;

                        case EnemyIDList.StripGirl:
                            returnString += StripAction(enemy);
                            break;

                        case EnemyIDList.Haze:
                            returnString += HazeAction(enemy);
                            break;

                        case EnemyIDList.God:
                            returnString += GodAction(enemy);
                            break;

                        case EnemyIDList.SwordMaster:
                            returnString += SwordMasterAction(enemy);
                            break;

                        case EnemyIDList.HatPriestess:
                            returnString += HatPriestessAction(enemy);
                            break;

                        case EnemyIDList.LadyVolunteer:
                            returnString += LadyVolunteerAction(enemy);
                            break;

                        case EnemyIDList.DevilQueen:
                            returnString += DevilQueenAction(enemy);
                            break;

                        case EnemyIDList.Hermit:
                            returnString += HermitAction(enemy);
                            break;

                        case EnemyIDList.ItemUser:
                            returnString += ItemUserAction(enemy);
                            break;

                        case EnemyIDList.ZombieQueen:
                            returnString += ZombieQueenAction(enemy);
                            break;

                        case EnemyIDList.Mist:
                            returnString += MistAction(enemy);
                            break;

                        case EnemyIDList.HeresyPriest:
                            returnString += HeresyPriestAction(enemy);
                            break;

                        case EnemyIDList.LastThirf:
                            returnString += LastThirfAction(enemy);
                            break;

                        case EnemyIDList.Hypericum:
                            returnString += HypericumAction(enemy);
                            break;

                        case EnemyIDList.Sage:
                            returnString += SageAction(enemy);
                            break;

                        case EnemyIDList.HellGod:
                            returnString += HellGodAction(enemy);
                            break;

                        case EnemyIDList.AtomicGirl:
                            returnString += AtomicGirlAction(enemy);
                            break;

                        case EnemyIDList.RoyalGuard:
                            returnString += RoyalGuardAction(enemy);
                            break;

                        // Any ID without a case uses the plain attack. This includes Idol and
                        // YankeeGirl, which IdolGroupAction and YankeeLeaderAction summon.
                        default:
                            returnString += CharaAttack(enemy, player);
                            break;
                    }
                }
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 80 weaken the player permanently: each cast lowers MaxHp by 3 and Power and
        /// Guard by 1. For example, MaxHp 50, Power 10 and Guard 8 become 47, 9 and 7, and two
        /// casts in one turn stack. No lower bound is applied in this method.
        /// </summary>
        string HellGodAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 80)
            {
                returnString = enemy.Name + "は弱化の魔法を唱えた\n" + player.Name + "は少し弱くなった\n";

                player.MaxHp -= 3;
                player.Power -= 1;
                player.Guard -= 1;
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// On a roll below 40, the first occupied inventory slot in HasItemList order is thrown via
        /// ItemState.Throw, with the enemy as thrower and the player as target. The item is chosen
        /// by position, not at random.
        /// </summary>
        string ItemUserAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 40)
            {
                // Empty inventory slots are ItemState objects with IsNull set, so they are
                // filtered out before the first one is taken.
                var HasItemArray = Array.FindAll(HasItemList.Instance.Array, delegate (ItemState item) { return !item.IsNull; });

                returnString = enemy.Name + "はアイテムを使わせてきた\n";

                if (HasItemArray.Length > 0)
                {
                    returnString += HasItemArray[0].Throw(enemy, player);
                }
                else returnString += "でも" + player.Name + "は何もアイテムを持ってないから何も起きなかった\n";
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 10 strip the player. Remove(player) is called on every slot of HasItemList,
        /// empty ones included, so what happens to each slot is left to ItemState.Remove.
        /// </summary>
        string StripAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 10)
            {
                returnString = enemy.Name + "は" + player.Name + "の装備を全部外した\n";

                Array.ForEach(HasItemList.Instance.Array, delegate (ItemState item) { item.Remove(player); });
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// No roll is made; the choice rests only on RealNowHp. At 19 or less the enemy calls
        /// Explode on the player on every action, and at 20 or more it always uses the plain
        /// attack.
        /// </summary>
        string BombGirlAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            if (enemy.RealNowHp < 20)
            {
                returnString = enemy.Explode(player);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// On a roll below 30, the player's NowHp is set to exactly 1 rather than reduced, so 80 HP
        /// and 2 HP both end at 1. No DeadMessage is appended on this path.
        /// </summary>
        string HypericumAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 30)
            {
                player.NowHp = 1;

                returnString = enemy.Name + "は花粉をまき散らした\n" + player.Name + "のHPが1になった\n";
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Decided by RealNowHp alone. At 200 or below the enemy calls AtomicExplode, which takes
        /// no target, and at 201 or above it uses the plain attack.
        /// </summary>
        string AtomicGirlAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            if (enemy.RealNowHp < 201)
            {
                returnString = enemy.AtomicExplode();
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 60 give two attacks under one header. Each CharaAttack call checks Miss and
        /// draws its own hit roll, so one hit and one miss is possible: hit rolls of 30 then 95
        /// give a damage line, then a miss line.
        /// </summary>
        string SwordWomanAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);

            // 乱数が60未満であれば
            if (random < 60)
            {
                // This header takes the place of the per-hit name line that isDoubleAttack
                // suppresses in AttackHitFunc.
                returnString = enemy.Name + "は2回攻撃してきた\n";
                for (int i = 0; i < 2; i++)
                {
                    returnString += CharaAttack(enemy, player, true);
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same 60 threshold and two-hit loop as SwordWomanAction. Combined with AttackCount 2,
        /// this gives up to four hits in one EnemyPattern turn: two passes of two hits.
        /// </summary>
        string SwordMasterAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);

            // 乱数が60未満であれば
            if (random < 60)
            {
                returnString = enemy.Name + "は2回攻撃してきた\n";
                for (int i = 0; i < 2; i++)
                {
                    returnString += CharaAttack(enemy, player, true);
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same 60 threshold and two-hit loop as SwordWomanAction and SwordMasterAction. They are
        /// separate copies, so a change to one does not reach the others.
        /// </summary>
        string RoyalGuardAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);

            // 乱数が60未満であれば
            if (random < 60)
            {
                returnString = enemy.Name + "は2回攻撃してきた\n";
                for (int i = 0; i < 2; i++)
                {
                    returnString += CharaAttack(enemy, player, true);
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 20 fill one random empty enemy slot with an Idol. The empty slot object is
        /// reused and EnemyCall turns it into the new enemy, so Name is read after the call to
        /// print the newcomer. With no empty slot, only a waiting message is printed and no attack
        /// is made.
        /// </summary>
        string IdolGroupAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                // Candidates are the IsNull slots of the enemy array; Randomizer picks a position
                // among them.
                var NullEnemy = Array.FindAll(CharacterGroup.Enemies.Array, delegate (CharacterState target) { return target.IsNull; });

                if (NullEnemy.Length > 0)
                {
                    int randomTarget = Randomizer.Instance.Next(0, NullEnemy.Length);

                    // EnemyCall takes an int, hence the cast of the enum value.
                    NullEnemy[randomTarget].EnemyCall((int)EnemyIDList.Idol);
                    returnString  = enemy.Name + "は別々に行動してきた\n";
                    returnString += NullEnemy[randomTarget].Name + "が現れた\n";
                }
                else returnString = enemy.Name + "は様子を見ている\n";
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same summoning path as IdolGroupAction, but it calls a YankeeGirl. The "called friends"
        /// line is printed even when every slot is taken; in that case no one appears and the
        /// action is spent.
        /// </summary>
        string YankeeLeaderAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                var NullEnemy = Array.FindAll(CharacterGroup.Enemies.Array, delegate (CharacterState target) { return target.IsNull; });

                returnString = enemy.Name + "は仲間を呼んだ\n";

                if (NullEnemy.Length > 0)
                {
                    int randomTarget = Randomizer.Instance.Next(0, NullEnemy.Length);
                    // The name printed on the next line is read from the slot after EnemyCall has
                    // filled it.
                    NullEnemy[randomTarget].EnemyCall((int)EnemyIDList.YankeeGirl);
                    returnString += NullEnemy[randomTarget].Name + "が現れた\n";
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same path as YankeeLeaderAction with a ZombieLady as the summon. Through the dispatch
        /// switch, that ZombieLady later uses ZombieLadyAction.
        /// </summary>
        string HazeAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                var NullEnemy = Array.FindAll(CharacterGroup.Enemies.Array, delegate (CharacterState target) { return target.IsNull; });

                returnString = enemy.Name + "は仲間を呼んだ\n";

                if (NullEnemy.Length > 0)
                {
                    int randomTarget = Randomizer.Instance.Next(0, NullEnemy.Length);
                    NullEnemy[randomTarget].EnemyCall((int)EnemyIDList.ZombieLady);
                    returnString += NullEnemy[randomTarget].Name + "が現れた\n";
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Summons from the current floor's encounter list instead of a fixed ID. Rolls below 20
        /// put a random entry of EnemyEncountData for DungeonData's NowFloor into a random empty
        /// slot. The "called friends" line is shown even when no slot is free.
        /// </summary>
        string MistAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                var NullEnemy = Array.FindAll(CharacterGroup.Enemies.Array, delegate (CharacterState target) { return target.IsNull; });

                returnString = enemy.Name + "は仲間を呼んだ\n";

                if (NullEnemy.Length > 0)
                {
                    int randomTarget = Randomizer.Instance.Next(0, NullEnemy.Length);

                    // Floors count from 1 and the table from 0, so floor 1 reads entry 0.
                    var index = DungeonData.Instance.NowFloor - 1;

                    // 例外対策 とりあえず最終値でもっておく
                    if (index > EnemyEncountData.Instance.Array.Count - 1)
                    {
                        // Floors past the table reuse its last entry: with 10 entries, floor 12
                        // gives index 11, which becomes 9.
                        index = EnemyEncountData.Instance.Array.Count - 1;
                    }

                    // Two separate draws happen here: one picks the empty slot and one picks a
                    // position in that floor's ID array. The drawn ID is passed straight to
                    // EnemyCall.
                    NullEnemy[randomTarget].EnemyCall(EnemyEncountData.Instance.Array[index].Array[Randomizer.Instance.Next(0, EnemyEncountData.Instance.Array[index].Array.Length)]);
                    returnString += NullEnemy[randomTarget].Name + "が現れた\n";
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Picks among the occupied slots, so the acting enemy itself can be chosen. Used by
        /// Shaman, Founder, Hermit, Angel and CheerGirl.
        /// </summary>
        CharacterState GetRandomEnemy()
        {
            var PresentEnemy = Array.FindAll(CharacterGroup.Enemies.Array, delegate (CharacterState target) { return !target.IsNull; });
            return PresentEnemy[Randomizer.Instance.Next(0, PresentEnemy.Length)];
        }

        /// <summary>
        /// Rolls below 20 give one occupied enemy, possibly the Shaman itself, an AttackCount of 2.
        /// The value is set, not added, so repeated casts never push it past 2. It takes effect
        /// through the loop bound in EnemyPattern.
        /// </summary>
        string ShamanAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                CharacterState RandomEnemy = GetRandomEnemy();

                returnString = enemy.Name + "は謎の魔法を唱えた\n" + RandomEnemy.Name + "の行動回数が2になった\n";

                RandomEnemy.AttackCount = 2;
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same effect and the same 20 threshold as ShamanAction.
        /// </summary>
        string FounderAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                CharacterState RandomEnemy = GetRandomEnemy();

                returnString = enemy.Name + "は謎の魔法を唱えた\n" + RandomEnemy.Name + "の行動回数が2になった\n";

                RandomEnemy.AttackCount = 2;
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same effect as ShamanAction at a higher rate: rolls below 50 rather than 20.
        /// </summary>
        string HermitAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                CharacterState RandomEnemy = GetRandomEnemy();

                returnString = enemy.Name + "は謎の魔法を唱えた\n" + RandomEnemy.Name + "の行動回数が2になった\n";

                RandomEnemy.AttackCount = 2;
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 30 set AttackCount to 2 on every slot of the enemy array, empty IsNull slots
        /// included. Those empty slots are still skipped by CanEnemyPattern, so only present
        /// enemies act on the extra count.
        /// </summary>
        string SageAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 30)
            {
                returnString = enemy.Name + "は謎の魔法を唱えた\n敵全体の行動回数が2になった\n";

                Array.ForEach(CharacterGroup.Enemies.Array, delegate (CharacterState target) { target.AttackCount = 2; });
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 50 try to steal one random inventory item. A ring with IsItemStealGuard
        /// blocks the steal, and an equipped pick is left alone. In both of those cases only the
        /// steal header is shown and nothing changes.
        /// </summary>
        string ThirfAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                returnString = enemy.Name + "のアイテム盗み！\n";
                if(player.Ring.IsItemStealGuard == false)
                { 
                    var HasItemArray = Array.FindAll(HasItemList.Instance.Array, delegate (ItemState item) { return !item.IsNull; });
                    if (HasItemArray.Length > 0)
                    {
                        ItemState TargetItem = HasItemArray[Randomizer.Instance.Next(0, HasItemArray.Length)];

                        // Only unequipped items are taken. If the random pick is equipped, the
                        // steal fails instead of re-picking among the unequipped items.
                        if (TargetItem.IsEquip == false)
                        {
                            returnString += TargetItem.Name + "を盗まれた\n";
                            TargetItem.Delete(player);
                        }
                    }
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Like ThirfAction but without the IsEquip check, so an equipped item can be stolen.
        /// Delete is always called with the player.
        /// </summary>
        string MediumThirfAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                returnString = enemy.Name + "のアイテム盗み！\n";
                if (player.Ring.IsItemStealGuard == false)
                {
                    var HasItemArray = Array.FindAll(HasItemList.Instance.Array, delegate (ItemState item) { return !item.IsNull; });
                    if (HasItemArray.Length > 0)
                    {
                        ItemState TargetItem = HasItemArray[Randomizer.Instance.Next(0, HasItemArray.Length)];

                        returnString += TargetItem.Name + "を盗まれた\n";
                        TargetItem.Delete(player);
                    }
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same steal as MediumThirfAction, equipped items included, at the lower rate of rolls
        /// below 40.
        /// </summary>
        string LastThirfAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 40)
            {
                returnString = enemy.Name + "のアイテム盗み！\n";
                if (player.Ring.IsItemStealGuard == false)
                {
                    var HasItemArray = Array.FindAll(HasItemList.Instance.Array, delegate (ItemState item) { return !item.IsNull; });
                    if (HasItemArray.Length > 0)
                    {
                        ItemState TargetItem = HasItemArray[Randomizer.Instance.Next(0, HasItemArray.Length)];

                        returnString += TargetItem.Name + "を盗まれた\n";
                        TargetItem.Delete(player);
                    }
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 50 restore the priestess's own NowHp to MaxHp. At full HP the action is
        /// still spent, and the message still says it healed.
        /// </summary>
        string PriestessAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                returnString = enemy.Name + "は祈りをささげた\n";

                //回復
                enemy.NowHp = enemy.MaxHp;
                returnString += enemy.Name + "は全回復した\n";
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Like PriestessAction, but it heals one random occupied enemy, which may be the Angel
        /// itself or an enemy already at full HP.
        /// </summary>
        string AngelAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                CharacterState RandomEnemy = GetRandomEnemy();

                returnString = enemy.Name + "は祈りをささげた\n";

                //回復
                RandomEnemy.NowHp = RandomEnemy.MaxHp;
                returnString += RandomEnemy.Name + "は全回復した\n";
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 50 set NowHp to MaxHp on every enemy slot in one cast, empty slots included.
        /// </summary>
        string HatPriestessAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                // 回復
                returnString = enemy.Name + "は祈りをささげた\n";

                Array.ForEach(CharacterGroup.Enemies.Array, delegate (CharacterState target) { target.NowHp = target.MaxHp; });
                returnString += "敵全体は全回復した\n";
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// The equipped weapon is found in the inventory by IsEquip and ItemType, and the first
        /// match is used. Array.Find yields null when none matches.
        /// </summary>
        string EquipWeaponPlusNumberDown(EquipState equipState)
        {
            ItemState EquipItem = Array.Find(HasItemList.Instance.Array, delegate (ItemState item) { return item.IsEquip && item.ItemType == ItemType.Weapon; });
            return EquipItemPlusNumberDown("武器", equipState, EquipItem);
        }

        /// <summary>
        /// Same lookup as EquipWeaponPlusNumberDown, for the equipped shield.
        /// </summary>
        string EquipShieldPlusNumberDown(EquipState equipState)
        {
            ItemState EquipItem = Array.Find(HasItemList.Instance.Array, delegate (ItemState item) { return item.IsEquip && item.ItemType == ItemType.Shield; });
            return EquipItemPlusNumberDown("防具", equipState, EquipItem);
        }

        /// <summary>
        /// Lowers PlusNumber by 1 on both the inventory item and the player's EquipState so the two
        /// stay in step. AttackHitFunc reads the EquipState value, so a weapon at +2 fights at +1
        /// from the next hit. No lower limit is applied, so +0 becomes -1. With nothing equipped,
        /// neither value changes and only the caller's header is shown.
        /// </summary>
        string EquipItemPlusNumberDown(string itemType, EquipState equipState, ItemState equipItem)
        {
            if (equipItem != null)
            {
                equipItem.PlusNumber -= 1;
                equipState.PlusNumber -= 1;

                return "装備している" + itemType + "が弱くなった\n";
            }
            else return "";
        }

        /// <summary>
        /// Rolls below 20 make a second roll with two outcomes, which picks whether the player's
        /// weapon or shield loses one PlusNumber.
        /// </summary>
        string ZombieGirlAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                returnString = enemy.Name + "は体液を吐いた\n";

                switch(Randomizer.Instance.Next(0, 2))
                {
                    case 0:
                        returnString += EquipWeaponPlusNumberDown(player.Weapon);
                        break;
                    case 1:
                        returnString += EquipShieldPlusNumberDown(player.Shield);
                        break;
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same as ZombieGirlAction: the 20 threshold, then weapon or shield.
        /// </summary>
        string ZombieLadyAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                returnString = enemy.Name + "は体液を吐いた\n";

                switch (Randomizer.Instance.Next(0, 2))
                {
                    case 0:
                        returnString += EquipWeaponPlusNumberDown(player.Weapon);
                        break;
                    case 1:
                        returnString += EquipShieldPlusNumberDown(player.Shield);
                        break;
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same as ZombieGirlAction. The three zombie methods share their numbers but not their
        /// code.
        /// </summary>
        string ZombieQueenAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                returnString = enemy.Name + "は体液を吐いた\n";

                switch (Randomizer.Instance.Next(0, 2))
                {
                    case 0:
                        returnString += EquipWeaponPlusNumberDown(player.Weapon);
                        break;
                    case 1:
                        returnString += EquipShieldPlusNumberDown(player.Shield);
                        break;
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Magic skips both the hit roll and the Miss state. The base damage is scaled by
        /// GetDamagePercent, halved if the ring has IsMagicGuard, then subtracted. For example,
        /// base 50 with a factor of 1.2 gives 60, or 30 with the ring. The value stays a float, so
        /// the log can show a fraction such as 7.5, and no DeadMessage is appended.
        /// </summary>
        string MagicDamageFunc(CharacterState enemy, float damage)
        {
            CharacterState player = CharacterGroup.Player;
            damage *= CharacterDamageMath.GetDamagePercent();
            
            if (player.Ring.IsMagicGuard) damage /= 2;

            player.NowHp -= damage;

            return enemy.Name + "は魔法を唱えた\n" + player.Name + "は" + damage + "のダメージを受けた\n";
        }

        /// <summary>
        /// Rolls below 60 cast magic with base damage 15; other rolls use the plain attack.
        /// </summary>
        string MagicianAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 60)
            {
                returnString = MagicDamageFunc(enemy, 15);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }


        /// <summary>
        /// Same 60 threshold as MagicianAction, with base damage 50.
        /// </summary>
        string DevilAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 60)
            {
                returnString = MagicDamageFunc(enemy, 50);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same numbers as DevilAction: base 50, threshold 60.
        /// </summary>
        string WitchAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 60)
            {
                returnString = MagicDamageFunc(enemy, 50);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Highest magic base damage in this class, 100, at the same 60 threshold. With a factor of
        /// 1 and the magic-guard ring, the player takes 50.
        /// </summary>
        string DevilQueenAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 60)
            {
                returnString = MagicDamageFunc(enemy, 100);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 80 try to poison the player. Whatever SetAbnormalState returns is shown
        /// after the pollen line.
        /// </summary>
        string TuripAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 80)
            {
                returnString = enemy.Name + "は花粉をまき散らした\n";

                returnString += player.SetAbnormalState(CharacterAbnormal.Posion);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 20 apply Paralysis through SetAbnormalState, whose text follows the breath
        /// line.
        /// </summary>
        string SnowGirlAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 20)
            {
                returnString = enemy.Name + "は冷たい息を吐いた\n";

                returnString += player.SetAbnormalState(CharacterAbnormal.Paralysis);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same 80 threshold and Poison as TuripAction.
        /// </summary>
        string LilyAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 80)
            {
                returnString = enemy.Name + "は花粉をまき散らした\n";

                returnString += player.SetAbnormalState(CharacterAbnormal.Posion);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Paralysis like SnowGirlAction, at the higher threshold of 30.
        /// </summary>
        string SnowLadyAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 30)
            {
                returnString = enemy.Name + "は冷たい息を吐いた\n";

                returnString += player.SetAbnormalState(CharacterAbnormal.Paralysis);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }


        /// <summary>
        /// Poison at the same 80 threshold as TuripAction, with a different opening line.
        /// </summary>
        string SlimeAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 80)
            {
                returnString = enemy.Name + "は毒を吐いた\n";
                returnString += player.SetAbnormalState(CharacterAbnormal.Posion);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 50 make a second roll with two outcomes, which picks Poison or Paralysis.
        /// </summary>
        string WickedAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                returnString = enemy.Name + "は誘惑してきた\n";

                switch (Randomizer.Instance.Next(0, 2))
                {
                    case 0:
                        returnString += player.SetAbnormalState(CharacterAbnormal.Posion);
                        break;
                    case 1:
                        returnString += player.SetAbnormalState(CharacterAbnormal.Paralysis);
                        break;
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 50 make a second roll with seven outcomes, one per state: Posion, Paralysis,
        /// Sleep, Confusion, Miss, SkillForget or Question. Each is applied through
        /// SetAbnormalState.
        /// </summary>
        string LadyVolunteerAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                returnString = enemy.Name + "は誘惑してきた\n";

                switch (Randomizer.Instance.Next(0, 7))
                {
                    case 0:
                        returnString += player.SetAbnormalState(CharacterAbnormal.Posion);
                        break;
                    case 1:
                        returnString += player.SetAbnormalState(CharacterAbnormal.Paralysis);
                        break;
                    case 2:
                        returnString += player.SetAbnormalState(CharacterAbnormal.Sleep);
                        break;
                    case 3:
                        returnString += player.SetAbnormalState(CharacterAbnormal.Confusion);
                        break;
                    case 4:
                        returnString += player.SetAbnormalState(CharacterAbnormal.Miss);
                        break;
                    case 5:
                        returnString += player.SetAbnormalState(CharacterAbnormal.SkillForget);
                        break;
                    case 6:
                        returnString += player.SetAbnormalState(CharacterAbnormal.Question);
                        break;
                }
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Follows the same path as CharaAttack with isDoubleAttack false: the Miss check first,
        /// then one hit roll through AttackHitFunc.
        /// </summary>
        string CharaSpearAttack(CharacterState attacker , CharacterState target)
        {
            string returnString = "";
            if (attacker.Abnormal == CharacterAbnormal.Miss)
            {
                returnString += GetNoAttackHitMessage(attacker);
                return returnString;
            }
            else //どちらでもないなら通常の攻撃
            {
                returnString += AttackHitFunc(attacker, target);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 80 use CharaSpearAttack and the rest use CharaAttack. Both paths reach
        /// AttackHitFunc with the header line shown.
        /// </summary>
        string SpearUserAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 80)
            {
                returnString = CharaSpearAttack(enemy, player);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same 80 split between CharaSpearAttack and CharaAttack as SpearUserAction.
        /// </summary>
        string SpearGirlAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 80)
            {
                returnString = CharaSpearAttack(enemy, player);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same 80 split between CharaSpearAttack and CharaAttack as SpearUserAction.
        /// </summary>
        string LadyFighterAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 80)
            {
                returnString = CharaSpearAttack(enemy, player);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Same 80 split between CharaSpearAttack and CharaAttack as SpearUserAction.
        /// </summary>
        string SpearSoldierAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 80)
            {
                returnString = CharaSpearAttack(enemy, player);
            }
            else
            {
                returnString = CharaAttack(enemy, player);
            }

            return returnString;
        }

        /// <summary>
        /// Rolls below 50 give one random occupied enemy, the dancer included, 5 percent more Power
        /// or Guard. The gain is stat * 5 / 100. With integer stats this truncates, so Power 30
        /// gains 1 and any value under 20 gains nothing.
        /// </summary>
        string CheerGirlAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                CharacterState RandomEnemy = GetRandomEnemy();

                returnString += enemy.Name + "は踊った\n";
                switch (Randomizer.Instance.Next(0, 2))
                {
                    case 0:
                        returnString += RandomEnemy.Name + "の力が5%増えた\n";
                        RandomEnemy.Power += RandomEnemy.Power * 5 / 100;
                        break;
                    case 1:
                        returnString += RandomEnemy.Name + "の守が5%増えた\n";
                        RandomEnemy.Guard += RandomEnemy.Guard * 5 / 100;
                        break;
                }
            }
            else returnString = CharaAttack(enemy, player);

            return returnString;
        }

        /// <summary>
        /// Rolls below 50 give every enemy slot 10 percent more Power or Guard, chosen by a second
        /// roll with two outcomes. With integer stats, Power 25 becomes 27 because 25 * 10 / 100 is
        /// 2. Each cast uses the current value, so repeated casts compound.
        /// </summary>
        string HellQueenAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                returnString += enemy.Name + "は魔法を唱えた\n";

                switch (Randomizer.Instance.Next(0, 2))
                {
                    case 0:
                        returnString += "敵全体の力が10%増えた\n";
                        // Array.ForEach runs the buff over every slot, empty ones included.
                        Array.ForEach(CharacterGroup.Enemies.Array, delegate (CharacterState target) { target.Power += target.Power * 10 / 100; });
                        break;
                    case 1:
                        returnString += "敵全体の守が10%増えた\n";
                        Array.ForEach(CharacterGroup.Enemies.Array, delegate (CharacterState target) { target.Guard += target.Guard * 10 / 100; });
                        break;
                }
            }
            else returnString = CharaAttack(enemy, player);

            return returnString;
        }

        /// <summary>
        /// Same as HellQueenAction at 20 percent per cast; with integer stats, Guard 12 gains 2.
        /// </summary>
        string GodAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                returnString += enemy.Name + "は魔法を唱えた\n";

                switch (Randomizer.Instance.Next(0, 2))
                {
                    case 0:
                        returnString += "敵全体の力が20%増えた\n";
                        Array.ForEach(CharacterGroup.Enemies.Array, delegate (CharacterState target) { target.Power += target.Power * 20 / 100; });
                        break;
                    case 1:
                        returnString += "敵全体の守が20%増えた\n";
                        Array.ForEach(CharacterGroup.Enemies.Array, delegate (CharacterState target) { target.Guard += target.Guard * 20 / 100; });
                        break;
                }
            }
            else returnString = CharaAttack(enemy, player);

            return returnString;
        }

        /// <summary>
        /// Same buff as HellQueenAction at 50 percent per cast, worded as a prayer. With integer
        /// stats, two Power casts take 10 to 15 and then to 22.
        /// </summary>
        string HeresyPriestAction(CharacterState enemy)
        {
            string returnString = "";
            CharacterState player = CharacterGroup.Player;

            int random = Randomizer.Instance.Next(0, 101);
            if (random < 50)
            {
                returnString += enemy.Name + "は祈りをささげた\n";

                switch (Randomizer.Instance.Next(0, 2))
                {
                    case 0:
                        returnString += "敵全体の力が50%増えた\n";
                        Array.ForEach(CharacterGroup.Enemies.Array, delegate (CharacterState target) { target.Power += target.Power * 50 / 100; });
                        break;
                    case 1:
                        returnString += "敵全体の守が50%増えた\n";
                        Array.ForEach(CharacterGroup.Enemies.Array, delegate (CharacterState target) { target.Guard += target.Guard * 50 / 100; });
                        break;
                }
            }
            else returnString = CharaAttack(enemy, player);

            return returnString;
        }
    }
}
