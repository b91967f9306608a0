/*
 * Models one inventory slot: an item ID, its ItemType, a plus value that is an enhancement level
 * or a remaining use count, and an equipped flag. It turns pick up, drop, equip, unequip, use and
 * throw into changes on CharacterState objects, and returns a Japanese log line for each. Get
 * fills the slot from ItemData and ItemDefaultPlusNumberAttribute, and Init empties it back to ID
 * -1. Use and Throw switch first on ItemType and then on the ItemIDList value, calling private
 * helpers that change the user, the target, CharacterGroup.Enemies or the entries of
 * HasItemList.Instance. Use then consumes the item or lowers its count, and Throw always deletes
 * it.
 */
using System;
using System.Linq;
using Moe_Dun2.Resource;

namespace Moe_Dun2.Game.State
{
    /// <summary>
    /// A mutable slot. Delete and Init empty it in place rather than discarding the object, so the
    /// same instance is refilled later by Get.
    /// </summary>
    public sealed class ItemState
    {
        /// <summary>
        /// Upper limit handed to Utility.NumberRange by the PlusNumber setter.
        /// </summary>
        const int maxPlusNumber = 99;

        /// <summary>
        /// Sentinel ID for an empty slot. IsNull, Name and Message all compare ID against it.
        /// </summary>
        const int nullID = -1;

        /// <summary>
        /// Used as an index into ItemData.Array and cast to ItemIDList by IDEnum. Name and Message
        /// only special-case nullID, so any other value must be a valid index.
        /// </summary>
        public int ID;

        /// <summary>
        /// アイテムの用途
        /// </summary>
        public ItemType ItemType;

        /// <summary>
        /// アイテムの強化値か使用回数
        /// </summary>
        private int plusNumber;

        /// <summary>
        /// Set by Equip and cleared by Remove. It marks the slot whose values were copied into the
        /// player's Weapon, Shield or Ring record.
        /// </summary>
        public bool IsEquip;

        internal bool IsNull { get { return ID == nullID; } }

        /// <summary>
        /// Plain cast with no range check. The per-item switches in Use, Throw and RingEquip match
        /// on it.
        /// </summary>
        internal ItemIDList IDEnum { get { return (ItemIDList)ID; } }

        public string ItemTypeString
        {
            get
            {
                // Builds "分類 " (category) followed by the type word. ItemType.Null, the value Init
                // leaves in an empty slot, has no case and reaches the default branch, so reading
                // this on an empty slot throws.
                var message = "分類 ";
                switch (ItemType)
                {
                    case ItemType.Weapon:
                        message += "武器";
                        break;
                    case ItemType.Shield:
                        message += "防具";
                        break;
                    case ItemType.Ring:
                        message += "装飾品";
                        break;
                    case ItemType.Book:
                        message += "本";
                        break;
                    case ItemType.Wand:
                        message += "杖";
                        break;
                    case ItemType.Expendable:
                        message += "消耗品";
                        break;
                    case ItemType.Other:
                        message += "その他";
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                return message;
            }
        }

        /// <summary>
        /// アイテムの名前を取得します
        /// </summary>
        internal string Name { get { return ID != nullID ? ItemData.Array[ID].Name : "なし"; } }

        /// <summary>
        /// アイテムの解説を取得します
        /// </summary>
        internal string Message { get { return ID != nullID ? ItemData.Array[ID].Message : "アイテムがありません"; } }

        /// <summary>
        /// アイテムの強化値か使用回数
        /// </summary>
        public int PlusNumber
        {
            get { return plusNumber; }
            // Every write goes through Utility.NumberRange with limits 0 and maxPlusNumber,
            // including the ++ and -- done elsewhere in this class.
            set { plusNumber = Utility.NumberRange(value, 0, maxPlusNumber); }
        }

        /// <summary>
        /// 装備できるアイテムか
        /// </summary>
        internal bool CanEquipItem
        {
            get
            {
                // Only weapons, shields and rings count as equippable. Equip refuses every other
                // type with a message.
                return ItemType == ItemType.Weapon || ItemType == ItemType.Shield || ItemType == ItemType.Ring;
            }
        }

        /// <summary>
        /// A new slot starts empty, just as it does after Init.
        /// </summary>
        internal ItemState()
        {
            Init();
        }

        /// <summary>
        /// PlusNumber is written through its setter. ItemType becomes Null, which
        /// UseTimeItemDeleteCheck treats as nothing to do.
        /// </summary>
        internal void Init()
        {
            PlusNumber = 0;
            ID = nullID;
            IsEquip = false;
            ItemType = ItemType.Null;
        }

        /// <summary>
        /// Loads item no into this slot and returns the pick-up message. The plus value is drawn by
        /// Randomizer between the Min and Max stored for the item's type. The slot is overwritten
        /// without calling Remove. The message always names CharacterGroup.Player.
        /// </summary>
        internal string Get(ItemIDList no)
        {
            // The type must be read first because it is the key for the plus-value range looked up
            // on the next line.
            var type = ItemData.Array[(int)no].ItemType;
            var plusNumberParam = ItemDefaultPlusNumberAttribute.Array[type];
            ID = (int)no;
            IsEquip = false;
            ItemType = type;
            PlusNumber = Randomizer.Instance.Next(plusNumberParam.Min, plusNumberParam.Max);
            // Name is read after ID has been set, so it gives the new item's name.
            return CharacterGroup.Player.Name + "は" + Name + "を拾いました\n";
        }

        internal string Delete(CharacterState player)
        {
            // Name is captured before Init, because after Init sets ID to nullID, Name returns
            // "なし" (none).
            var itemName = Name;
            // Remove runs before Init so an equipped item's record on the player is reset while
            // ItemType still tells which record it is. Its message is discarded.
            Remove(player);
            Init();
            return player.Name + "は" + itemName + "を捨てました\n";
        }

        /// <summary>
        /// Unequips: resets the player's matching Weapon, Shield or Ring record with Init and
        /// clears IsEquip. If the slot is not equipped, nothing changes and only a "cannot take it
        /// off" message is returned.
        /// </summary>
        internal string Remove(CharacterState player)
        {
            if (IsEquip)
            {
                switch (ItemType)
                {
                    case ItemType.Weapon:
                        player.Weapon.Init();
                        break;
                    case ItemType.Shield:
                        player.Shield.Init();
                        break;
                    case ItemType.Ring:
                        player.Ring.Init();
                        break;
                }
                IsEquip = false;
                return Name + "を外しました\n";
            }
            return Name + "を装備していないので外しようがありません\n";
        }

        /// <summary>
        /// Non-equippable types are refused. An item already equipped only gets a "re-equipped"
        /// message with no state change. Otherwise every held item of the same type is unequipped,
        /// this item's values go into the player's record, and IsEquip is set.
        /// </summary>
        internal string Equip(CharacterState player)
        {
            if (CanEquipItem)
            {
                if (!IsEquip)
                {
                    // This must come before the writes below. Remove calls Init on the player's
                    // record, and that would wipe the values just copied in.
                    AllRemove(player);
                    switch (ItemType)
                    {
                        case ItemType.Weapon:
                            // Only the plus value is copied into the player's weapon record. A
                            // shield copies the same way, and a ring instead sets flags in
                            // RingEquip.
                            player.Weapon.PlusNumber = PlusNumber;
                            break;
                        case ItemType.Shield:
                            player.Shield.PlusNumber = PlusNumber;
                            break;
                        case ItemType.Ring:
                            RingEquip(player);
                            break;
                    }
                    IsEquip = true;
                    return player.Name + "は" + Name + "を装備しました\n";
                }
                return player.Name + "は" + Name + "を装備し直しました\n";
            }
            return Name + "を装備することはできません\n";
        }

        /// <summary>
        /// Applies the item's effect according to its type, then consumes it. Weapons and shields
        /// hit the target with their plus value as the attack bonus, rings hit with 0, and Other
        /// items hit with -10. Books, wands and expendables go to their own handlers.
        /// </summary>
        internal string Use(CharacterState user, CharacterState target)
        {
            var message = "";
            message += user.Name + "は" + Name + "を使った\n";
            switch (ItemType)
            {
                case ItemType.Weapon:
                    message += UseOrThrowDamageItem(user, PlusNumber, target);
                    break;
                case ItemType.Shield:
                    message += UseOrThrowDamageItem(user, PlusNumber, target);
                    break;
                case ItemType.Ring:
                    message += UseOrThrowDamageItem(user, 0, target);
                    break;
                case ItemType.Book:
                    message += UseBook(user);
                    break;
                case ItemType.Wand:
                    message += UseWand(user, target);
                    break;
                case ItemType.Expendable:
                    message += UseExpendable(user);
                    break;
                case ItemType.Other:
                    // Other items act as a weak hit, with -10 passed as the plus value.
                    message += UseOrThrowDamageItem(user, -10, target);
                    break;
                default:
                    throw new InvalidOperationException();
            }
            // Runs after the effect, so Name in the messages above still refers to this item.
            UseTimeItemDeleteCheck();
            return message;
        }

        /// <summary>
        /// Decides what one use costs. Equippables, expendables and Other are deleted through
        /// Delete with CharacterGroup.Player, whatever user was passed to Use. Books and wands lose
        /// one use, even when UseBook or UseWand found none left.
        /// </summary>
        private void UseTimeItemDeleteCheck()
        {
            switch (ItemType)
            {
                // An empty slot needs nothing.
                case ItemType.Null:
                    break;
                case ItemType.Weapon:
                case ItemType.Shield:
                case ItemType.Ring:
                case ItemType.Expendable:
                case ItemType.Other:
                    // Delete calls Remove first, so using an equipped weapon also resets the
                    // player's Weapon record.
                    Delete(CharacterGroup.Player);
                    break;
                case ItemType.Book:
                case ItemType.Wand:
                    // Goes through the setter, so the result stays within the NumberRange limits.
                    PlusNumber--;
                    break;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// A book works only while PlusNumber is above 0 and the user is not in the SkillForget
        /// state. Most books then affect every present enemy. Book IDs without a case return an
        /// empty string.
        /// </summary>
        private string UseBook(CharacterState user)
        {
            var message = "";
            if (PlusNumber > 0)
            {
                if (user.Abnormal != CharacterAbnormal.SkillForget)
                {
                    switch (IDEnum)
                    {
                        case ItemIDList.NormalBook:
                            message = "しかし何も起きなかった\n";
                            break;
                        case ItemIDList.SleepBook:
                            message = UseEnemyAllAbnormalItem(CharacterAbnormal.Sleep);
                            break;
                        case ItemIDList.ConfusionBook:
                            message = UseEnemyAllAbnormalItem(CharacterAbnormal.Confusion);
                            break;
                        case ItemIDList.SkillForgetBook:
                            message = UseEnemyAllAbnormalItem(CharacterAbnormal.SkillForget);
                            break;
                        case ItemIDList.MissBook:
                            message = UseEnemyAllAbnormalItem(CharacterAbnormal.Miss);
                            break;
                        case ItemIDList.EnemyAllDamageBook:
                            // 100 is a base amount. UseOrThrowDamageItemConst scales it by
                            // GetDamagePercent for each enemy.
                            message = UseEnemyAllDamageItem(100);
                            break;
                        case ItemIDList.AtomicBook:
                            // The whole effect and its message come from the user's AtomicExplode.
                            message = user.AtomicExplode();
                            break;
                    }
                }
                else
                {
                    message += "しかし" + user.Name + "は本を読めない\n";
                }
            }
            else
            {
                message += "しかし" + Name + "の使用回数が0だった。\n";
            }
            return message;
        }

        /// <summary>
        /// Same gates as UseBook, but the effect hits a single target. Wand IDs without a case
        /// return an empty string.
        /// </summary>
        private string UseWand(CharacterState user, CharacterState target)
        {
            var message = "";
            if (PlusNumber > 0)
            {
                if (user.Abnormal != CharacterAbnormal.SkillForget)
                {
                    switch (IDEnum)
                    {
                        case ItemIDList.NormalWand:
                            message = "しかし何も起きなかった\n";
                            break;
                        case ItemIDList.SleepWand:
                            message = UseOrThrowAbnormalItem(target, CharacterAbnormal.Sleep);
                            break;
                        case ItemIDList.ConfusionWand:
                            message = UseOrThrowAbnormalItem(target, CharacterAbnormal.Confusion);
                            break;
                        case ItemIDList.SkillForgetWand:
                            message = UseOrThrowAbnormalItem(target, CharacterAbnormal.SkillForget);
                            break;
                        case ItemIDList.MissWand:
                            message = UseOrThrowAbnormalItem(target, CharacterAbnormal.Miss);
                            break;
                        case ItemIDList.EnemyDamageWand:
                            message = UseOrThrowDamageItemConst(target, 50);
                            break;
                        case ItemIDList.DeleteWand:
                            // CharacterGroup.Player is passed as the player argument. For a player
                            // target, the HP change lands on that object.
                            message = UseOrThrowKillItem(CharacterGroup.Player, target);
                            break;
                        case ItemIDList.ExplodeWand:
                            message = target.Explode(CharacterGroup.Player);
                            break;
                    }
                }
                else
                {
                    message += "しかし" + user.Name + "は杖を振れない\n";
                }
            }
            else
            {
                message += "しかし" + Name + "の使用回数が0だった。\n";
            }
            return message;
        }

        /// <summary>
        /// Applies a grass or food item to the user. NormalGrass and IDs without a case add
        /// nothing, so only Use's "used" line is shown.
        /// </summary>
        private string UseExpendable(CharacterState user)
        {
            var message = "";
            switch (IDEnum)
            {
                case ItemIDList.NormalGrass:
                    break;
                case ItemIDList.HealGrass1:
                    // Heals 20 percent of MaxHp. For example, MaxHp 60 gives 60 * 20 / 100f = 12.
                    message += UseOrThrowHealItem(user, 20);
                    break;
                case ItemIDList.HealGrass2:
                    message += UseOrThrowHealItem(user, 50);
                    break;
                case ItemIDList.HealGrass3:
                    message += UseOrThrowHealItem(user, 80);
                    break;
                case ItemIDList.HealGrass4:
                    message += UseOrThrowHealItem(user, 100);
                    break;
                case ItemIDList.HpUpGrass:
                    // The arguments are the gains for max HP, power and guard, in that order.
                    message += UseOrThrowStateUpItem(user, 3, 0, 0);
                    break;
                case ItemIDList.PowerUpGrass:
                    message += UseOrThrowStateUpItem(user, 0, 1, 0);
                    break;
                case ItemIDList.GuardUpGrass:
                    message += UseOrThrowStateUpItem(user, 0, 0, 1);
                    break;
                case ItemIDList.HpAndPowerAndGuardUpGrass:
                    message += UseOrThrowStateUpItem(user, 3, 1, 1);
                    break;
                case ItemIDList.PoisonGrass:
                    // The abnormal state named Posion is the one UseOrThrowAbnormalCureItem clears
                    // for CurePoisonGrass.
                    message += user.SetAbnormalState(CharacterAbnormal.Posion);
                    break;
                case ItemIDList.SleepGrass:
                    message += user.SetAbnormalState(CharacterAbnormal.Sleep);
                    break;
                case ItemIDList.ConfusionGrass:
                    message += user.SetAbnormalState(CharacterAbnormal.Confusion);
                    break;
                case ItemIDList.MissGrass:
                    message += user.SetAbnormalState(CharacterAbnormal.Miss);
                    break;
                case ItemIDList.SkillForgetGrass:
                    message += user.SetAbnormalState(CharacterAbnormal.SkillForget);
                    break;
                case ItemIDList.QuestionGrass:
                    message += user.SetAbnormalState(CharacterAbnormal.Question);
                    break;
                case ItemIDList.CurePoisonGrass:
                    message += UseOrThrowAbnormalCureItem(user, CharacterAbnormal.Posion);
                    break;
                case ItemIDList.CureConfusionGrass:
                    message += UseOrThrowAbnormalCureItem(user, CharacterAbnormal.Confusion);
                    break;
                case ItemIDList.SleepGuardGrass:
                    message += UseOrThrowSleepGuardItem(user);
                    break;
                case ItemIDList.CureMissGrass:
                    message += UseOrThrowAbnormalCureItem(user, CharacterAbnormal.Miss);
                    break;
                case ItemIDList.CureQuestionGrass:
                    message += UseOrThrowAbnormalCureItem(user, CharacterAbnormal.Question);
                    break;
                case ItemIDList.CureAllAbnormalGrass:
                    message += UseOrThrowAbnormalCureItem(user);
                    break;
                case ItemIDList.WeaponPlusNumberUp:
                    // The second argument is the word 武器 (weapon) placed in the message. The third
                    // selects which equipped item grows.
                    message += UseOrThrowEquipGrowItem(user, "武器", ItemType.Weapon);
                    break;
                case ItemIDList.ShieldPlusNumberUp:
                    message += UseOrThrowEquipGrowItem(user, "防具", ItemType.Shield);
                    break;
                case ItemIDList.HypericumPerforatum:
                    // Used on oneself, it runs the kill logic with the user as target.
                    message += UseOrThrowKillItem(CharacterGroup.Player, user);
                    break;
                case ItemIDList.PannaCotta:
                    message += UseOrThrowPannaCotta(user);
                    break;
                case ItemIDList.LoveLater:
                    message += UseLoveLater();
                    break;
            }
            return message;
        }

        /// <summary>
        /// Puts a random enemy into the first empty enemy slot. If every slot is filled, FindIndex
        /// gives -1 and the result is an empty string, yet Use still consumes the item.
        /// </summary>
        private string UseLoveLater()
        {
            var message = "";
            var enemyID = typeof(EnemyIDList);
            // Only the count of names is used, as the upper limit passed to Randomizer when
            // picking the enemy ID.
            var names = Enum.GetNames(enemyID);
            var target = Array.FindIndex(CharacterGroup.Enemies.Array, i => i.IsNull);
            if (target != -1)
            {
                var enemy = CharacterGroup.Enemies[target];
                enemy.EnemyCall(Randomizer.Instance.Next(0, names.Length));
                message += CharacterGroup.Player.Name + "はラブレターを読んでみた\n";
                message += "「" + CharacterGroup.Player.Name + "君へ、好きです」\n";
                message += enemy.Name + "「キャッ！読まないでよ！バカ！」\n";
                message += enemy.Name + "が現れた\n";
            }
            return message;
        }



        /// <summary>
        /// Throws this item at target. If target IsNull, only "no enemy ahead" is added. Otherwise
        /// weapons and shields hit with their plus value, rings with 0, books and Other with -10.
        /// Wands and expendables go to ThrowWand and ThrowExpendable.
        /// </summary>
        internal string Throw(CharacterState user, CharacterState target)
        {
            var message = user.Name + "は" + Name + "を投げた\n";
            if (!target.IsNull)
            {
                switch (ItemType)
                {
                    case ItemType.Weapon:
                        message += UseOrThrowDamageItem(user, PlusNumber, target);
                        break;
                    case ItemType.Shield:
                        message += UseOrThrowDamageItem(user, PlusNumber, target);
                        break;
                    case ItemType.Ring:
                        message += UseOrThrowDamageItem(user, 0, target);
                        break;
                    case ItemType.Book:
                        message += UseOrThrowDamageItem(user, -10, target);
                        break;
                    case ItemType.Wand:
                        message += ThrowWand(user, target);
                        break;
                    case ItemType.Expendable:
                        message += ThrowExpendable(user, target);
                        break;
                    case ItemType.Other:
                        message += UseOrThrowDamageItem(user, -10, target);
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }
            else
            {
                message += "しかし前方に敵はいなかった\n";
            }
            // The item is lost whether or not it hit. Delete unequips first, so throwing an
            // equipped item also resets the player's record.
            Delete(user);
            return message;
        }

        /// <summary>
        /// A thrown wand works without checking PlusNumber or the user's SkillForget state.
        /// NormalWand hits with -10. An unlisted wand ID throws InvalidOperationException.
        /// </summary>
        private string ThrowWand(CharacterState user, CharacterState target)
        {
            var message = "";
            switch (IDEnum)
            {
                case ItemIDList.NormalWand:
                    message = UseOrThrowDamageItem(user, -10, target);
                    break;
                case ItemIDList.SleepWand:
                    message = UseOrThrowAbnormalItem(target, CharacterAbnormal.Sleep);
                    break;
                case ItemIDList.ConfusionWand:
                    message = UseOrThrowAbnormalItem(target, CharacterAbnormal.Confusion);
                    break;
                case ItemIDList.SkillForgetWand:
                    message = UseOrThrowAbnormalItem(target, CharacterAbnormal.SkillForget);
                    break;
                case ItemIDList.MissWand:
                    message = UseOrThrowAbnormalItem(target, CharacterAbnormal.Miss);
                    break;
                case ItemIDList.EnemyDamageWand:
                    message = UseOrThrowDamageItemConst(target, 50);
                    break;
                case ItemIDList.DeleteWand:
                    message = UseOrThrowKillItem(CharacterGroup.Player, target);
                    break;
                case ItemIDList.ExplodeWand:
                    message = target.Explode(CharacterGroup.Player);
                    break;
                default:
                    throw new InvalidOperationException();
            }
            return message;
        }

        /// <summary>
        /// Mirrors UseExpendable but applies the effect to target. Items with no use on an enemy,
        /// such as the growth items and the love letter, become a -10 hit from user.
        /// </summary>
        private string ThrowExpendable(CharacterState user, CharacterState target)
        {
            var message = "";
            switch (IDEnum)
            {
                case ItemIDList.NormalGrass:
                    break;
                case ItemIDList.HealGrass1:
                    message += UseOrThrowHealItem(target, 20);
                    break;
                case ItemIDList.HealGrass2:
                    message += UseOrThrowHealItem(target, 50);
                    break;
                case ItemIDList.HealGrass3:
                    message += UseOrThrowHealItem(target, 80);
                    break;
                case ItemIDList.HealGrass4:
                    message += UseOrThrowHealItem(target, 100);
                    break;
                case ItemIDList.HpUpGrass:
                    message += UseOrThrowStateUpItem(target, 3, 0, 0);
                    break;
                case ItemIDList.PowerUpGrass:
                    message += UseOrThrowStateUpItem(target, 0, 1, 0);
                    break;
                case ItemIDList.GuardUpGrass:
                    message += UseOrThrowStateUpItem(target, 0, 0, 1);
                    break;
                case ItemIDList.HpAndPowerAndGuardUpGrass:
                    message += UseOrThrowStateUpItem(target, 3, 1, 1);
                    break;
                case ItemIDList.PoisonGrass:
                    message += target.SetAbnormalState(CharacterAbnormal.Posion);
                    break;
                case ItemIDList.SleepGrass:
                    message += target.SetAbnormalState(CharacterAbnormal.Sleep);
                    break;
                case ItemIDList.ConfusionGrass:
                    message += target.SetAbnormalState(CharacterAbnormal.Confusion);
                    break;
                case ItemIDList.MissGrass:
                    message += target.SetAbnormalState(CharacterAbnormal.Miss);
                    break;
                case ItemIDList.SkillForgetGrass:
                    message += target.SetAbnormalState(CharacterAbnormal.SkillForget);
                    break;
                case ItemIDList.QuestionGrass:
                    message += target.SetAbnormalState(CharacterAbnormal.Question);
                    break;
                case ItemIDList.CurePoisonGrass:
                    message += UseOrThrowAbnormalCureItem(target, CharacterAbnormal.Posion);
                    break;
                case ItemIDList.CureConfusionGrass:
                    message += UseOrThrowAbnormalCureItem(target, CharacterAbnormal.Confusion);
                    break;
                case ItemIDList.SleepGuardGrass:
                    message += UseOrThrowSleepGuardItem(target);
                    break;
                case ItemIDList.CureMissGrass:
                    message += UseOrThrowAbnormalCureItem(target, CharacterAbnormal.Miss);
                    break;
                case ItemIDList.CureQuestionGrass:
                    message += UseOrThrowAbnormalCureItem(target, CharacterAbnormal.Question);
                    break;
                case ItemIDList.CureAllAbnormalGrass:
                    message += UseOrThrowAbnormalCureItem(target);
                    break;
                case ItemIDList.WeaponPlusNumberUp:
                    message += UseOrThrowDamageItem(user, -10, target);
                    break;
                case ItemIDList.ShieldPlusNumberUp:
                    message += UseOrThrowDamageItem(user, -10, target);
                    break;
                case ItemIDList.HypericumPerforatum:
                    message += UseOrThrowKillItem(CharacterGroup.Player, target);
                    break;
                case ItemIDList.PannaCotta:
                    message += UseOrThrowPannaCotta(target);
                    break;
                case ItemIDList.LoveLater:
                    message += UseOrThrowDamageItem(user, -10, target);
                    break;
            }
            return message;
        }

        /// <summary>
        /// Applies the abnormal state to each non-null enemy. Messages are joined in array order
        /// through the captured message variable.
        /// </summary>
        private string UseEnemyAllAbnormalItem(CharacterAbnormal abnormal)
        {
            string message = "";
            Array.ForEach(CharacterGroup.Enemies.Array, enemy =>
            {
                if (!enemy.IsNull) message += UseOrThrowAbnormalItem(enemy, abnormal);
            });
            return message;
        }

        /// <summary>
        /// Same loop as above, dealing scaled fixed damage to each non-null enemy.
        /// </summary>
        private string UseEnemyAllDamageItem(int damage)
        {
            string message = "";
            Array.ForEach(CharacterGroup.Enemies.Array, enemy =>
            {
                if (!enemy.IsNull) message += UseOrThrowDamageItemConst(enemy, damage);
            });
            return message;
        }

        /// <summary>
        /// Enemy targets get MaxHp, NowHp, Power and Guard set to 999. Any other type gets all four
        /// set to 1.
        /// </summary>
        private string UseOrThrowPannaCotta(CharacterState target)
        {
            string message = "";
            if (target.CharacterStateType == CharacterStateType.Enemy)
            {
                target.MaxHp = 999;
                target.NowHp = 999;
                target.Power = 999;
                target.Guard = 999;
                message += target.Name + "は超強化された！\n";
            }
            else
            {
                target.MaxHp = 1;
                target.NowHp = 1;
                target.Power = 1;
                target.Guard = 1;
                message += target.Name + "はかなり弱くなってしまった\n";
            }
            return message;
        }


        private string UseOrThrowAbnormalItem(CharacterState target, CharacterAbnormal abnormal)
        {
            return target.SetAbnormalState(abnormal);
        }

        /// <summary>
        /// Cures only when the target's current abnormal state matches. Otherwise it returns an
        /// empty string and changes nothing.
        /// </summary>
        private string UseOrThrowAbnormalCureItem(CharacterState target, CharacterAbnormal abnormal)
        {
            if (target.Abnormal == abnormal) return UseOrThrowAbnormalCureItem(target);
            return "";
        }

        /// <summary>
        /// Only player targets get the sleep-guard flag. Others are left as they are, with an empty
        /// message.
        /// </summary>
        private string UseOrThrowSleepGuardItem(CharacterState target)
        {
            var message = "";
            if (target.CharacterStateType == CharacterStateType.Player)
            {
                target.IsUseSleepGuardItem = true;
                message += target.Name + "は眠らなくなった\n";
            }
            return message;
        }

        /// <summary>
        /// Clears both the state and its remaining turns. The "cured" message is returned even for
        /// a null target, whose state is not touched.
        /// </summary>
        private string UseOrThrowAbnormalCureItem(CharacterState target)
        {
            if (!target.IsNull)
            {
                target.AbnormalLimitTurn = 0;
                target.Abnormal = CharacterAbnormal.Not;
            }
            return target.Name + "の状態異常が治りました\n";
        }

        /// <summary>
        /// For a player target, HP is written on player, not target. HP above 1 drops to 1, and HP
        /// of 1 or less becomes 0. An enemy target gets DeadMessage, except Hypericum, which gains
        /// a fifth of its power and guard. A null target returns an empty string.
        /// </summary>
        private string UseOrThrowKillItem(CharacterState player, CharacterState target)
        {
            var message = "";
            if (!target.IsNull)
            {
                switch (target.CharacterStateType)
                {
                    case CharacterStateType.Player:
                        if (player.NowHp > 1f)
                        {
                            message = target.Name + "のHPが1になった\n";
                            player.NowHp = 1;
                        }
                        else
                        {
                            message = target.Name + "は倒れた・・・\n";
                            player.NowHp = 0;
                        }
                        break;
                    case CharacterStateType.Enemy:
                        if (target.IDEnum != EnemyIDList.Hypericum)
                        {
                            // No HP is changed here; the result is whatever DeadMessage reports.
                            message += target.DeadMessage();
                        }
                        else
                        {
                            // For example, Power 50 becomes 50 + 50 / 5 = 60. Guard grows the same
                            // way.
                            target.Power += target.Power / 5;
                            target.Guard += target.Guard / 5;
                            message += target.Name + "は強化された\n";
                        }
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }
            return message;
        }


        /// <summary>
        /// The heal amount is a float, MaxHp * percent / 100f. For example, MaxHp 45 at 50 percent
        /// gives 22.5, which is added to NowHp and printed as 22.5. No cap is applied in this
        /// method.
        /// </summary>
        private string UseOrThrowHealItem(CharacterState target, int percent)
        {
            var healNumber = target.MaxHp * percent / 100f;
            target.NowHp += healNumber;
            return target.Name + "のHPが" + healNumber + "回復した\n";
        }

        /// <summary>
        /// Each gain above zero is applied and logged on its own line. Gains of zero or less are
        /// skipped.
        /// </summary>
        private string UseOrThrowStateUpItem(CharacterState target, int hpUp, int powerUp, int guardUp)
        {
            var message = "";
            if (hpUp > 0)
            {
                target.MaxHp += hpUp;
                message += target.Name + "最大HPが" + hpUp + "増えた\n";
            }
            if (powerUp > 0)
            {
                target.Power += powerUp;
                message += target.Name + "力が" + powerUp + "増えた\n";
            }
            if (guardUp > 0)
            {
                target.Guard += guardUp;
                message += target.Name + "守りが" + guardUp + "増えた\n";
            }
            return message;
        }



        /// <summary>
        /// Damage as from an attack. The attack value comes from the user's RealPower and the given
        /// plus, the defence from the target's RealGuard and its Shield plus. GetDamageNumber's
        /// result is truncated to int.
        /// </summary>
        private string UseOrThrowDamageItem(CharacterState user, int plusNumber, CharacterState target)
        {
            var attackerNumber = CharacterDamageMath.GetAttackNumber(user.RealPower, plusNumber);
            var defenceNumber = CharacterDamageMath.GetDefenseNumber(target.RealGuard, target.Shield.PlusNumber);
            var damageNumber = (int)CharacterDamageMath.GetDamageNumber(attackerNumber, defenceNumber);
            string message = "";
            // HP is lowered before the IsNull check. A null target ends with an empty message.
            target.NowHp -= damageNumber;
            if (!target.IsNull)
            {
                message = target.Name + "に" + damageNumber + "のダメージ\n";
                message += target.DeadMessage();
            }
            return message;
        }

        /// <summary>
        /// Fixed base damage times GetDamagePercent, truncated. For example, base 50 with a factor
        /// of 0.9 gives 45. A null target returns an empty string before anything changes.
        /// </summary>
        private string UseOrThrowDamageItemConst(CharacterState target, int damage)
        {
            if (target.IsNull) return "";
            var damageNumber = (int)(damage * CharacterDamageMath.GetDamagePercent());
            string message = "";
            target.NowHp -= damageNumber;
            message = target.Name + "に" + damageNumber + "のダメージ\n";
            message += target.DeadMessage();
            return message;
        }

        /// <summary>
        /// Finds the first equipped item of itemType in HasItemList and stops there. Nothing
        /// equipped means an empty message and no change.
        /// </summary>
        private string UseOrThrowEquipGrowItem(CharacterState target, string name, ItemType itemType)
        {
            var message = "";
            var list = HasItemList.Instance;
            for (int i = 0; i < list.Length; i++)
            {
                var item = list[i];
                if (item.IsEquip && item.ItemType == itemType)
                {
                    // Both the slot and the player's record are raised, so they stay equal, as
                    // Equip set them.
                    item.PlusNumber++;
                    switch (itemType)
                    {
                        case ItemType.Weapon:
                            target.Weapon.PlusNumber++;
                            break;
                        case ItemType.Shield:
                            target.Shield.PlusNumber++;
                            break;
                    }
                    message = "装備している" + name + "が少し強くなった\n";
                    break;
                }
            }
            return message;
        }

        /// <summary>
        /// 指定した種類のアイテムを強制的に外します
        /// </summary>
        private void AllRemove(CharacterState player)
        {
            // Matches on this item's own ItemType, not on an argument. Every held item of that
            // type, this one included, goes through Remove. Unequipped ones only produce a
            // discarded message.
            var list = HasItemList.Instance;
            for (int i = 0; i < list.Length; i++)
            {
                var item = list[i];
                if (item.ItemType == ItemType)
                {
                    item.Remove(player);
                }
            }
        }

        /// <summary>
        /// Sets only the flag or value that this ring ID maps to. Before Equip calls this,
        /// AllRemove has already reset player.Ring with Init if a ring of this kind was equipped.
        /// </summary>
        private void RingEquip(CharacterState player)
        {
            var ring = player.Ring;
            switch (IDEnum)
            {
                case ItemIDList.PoisonGuardRing:
                    ring.IsPoisonGuard = true;
                    break;
                case ItemIDList.SleepGuardRing:
                    ring.IsSleepGuard = true;
                    break;
                case ItemIDList.ConfusionGuardRng:
                    ring.IsConfusionGuard = true;
                    break;
                case ItemIDList.MissGuardRing:
                    ring.IsMissGuard = true;
                    break;
                case ItemIDList.SkillForgetGuardRing:
                    ring.IsSkillForgetGuard = true;
                    break;
                case ItemIDList.AllAbnormalStateGuardRing:
                    // The all-guard ring sets each of the five guard flags set singly by the rings
                    // above.
                    ring.IsPoisonGuard = true;
                    ring.IsSleepGuard = true;
                    ring.IsConfusionGuard = true;
                    ring.IsMissGuard = true;
                    ring.IsSkillForgetGuard = true;
                    break;
                case ItemIDList.HpUpRing1:
                    ring.AddHp = 10;
                    break;
                case ItemIDList.HpUpRing2:
                    ring.AddHp = 20;
                    break;
                case ItemIDList.PowerUpRing1:
                    ring.AddPower = 5;
                    break;
                case ItemIDList.PowerUpRing2:
                    ring.AddPower = 10;
                    break;
                case ItemIDList.GuardUpRing1:
                    ring.AddGuard = 5;
                    break;
                case ItemIDList.GuardUpRing2:
                    ring.AddGuard = 10;
                    break;
                case ItemIDList.ItemStealGuardRing:
                    ring.IsItemStealGuard = true;
                    break;
                case ItemIDList.MagicGuardRing:
                    ring.IsMagicGuard = true;
                    break;
                case ItemIDList.GodRing:
                    // GodRing sets the auto-heal factor to Twice, and DeathRing sets it to Half.
                    ring.AutoHealNumberPercent = ChangeValuePercent.Twice;
                    break;
                case ItemIDList.DeathRing:
                    ring.AutoHealNumberPercent = ChangeValuePercent.Half;
                    break;
                case ItemIDList.DoubleExplodeRing:
                    ring.IsDoubleExplosion = true;
                    break;
                case ItemIDList.SometimesExplodeRing:
                    ring.IsSometimesExplosion = true;
                    break;
                case ItemIDList.SometimesAtomicRing:
                    ring.IsSometimesAtomic = true;
                    break;
                case ItemIDList.BreakingWatch:
                    // BreakingWatch sets the floor turn-limit factor to Half, and Watch sets it to
                    // Twice.
                    ring.FloorLimitTurnDownPercent = ChangeValuePercent.Half;
                    break;
                case ItemIDList.Watch:
                    ring.FloorLimitTurnDownPercent = ChangeValuePercent.Twice;
                    break;
                // An unlisted ring ID changes nothing, yet Equip still marks the item as equipped.
                default:
                    break;
            }
        }

    }


}
