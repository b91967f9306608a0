/*
 * Drives combat, items, equipment, enemy turns and status effects through ActionList and the
 * shared game singletons, and each test first calls NewGame from DataTests. Several outcomes
 * depend on randomness, so the tests repeat an action up to a cap (100 attacks, 300 enemy turns)
 * and assert only bounds or eventual results. The enemy-turn test runs every enemy ID in every
 * slot position, with weaker enemies filling the earlier slots, and passes as long as no turn
 * throws.
 */
using System;
using System.Linq;
using Moe_Dun2.Game;
using Moe_Dun2.Game.State;
using Moe_Dun2.Resource;
using Xunit;
using static Moe_Dun2.Tests.DataTests;

namespace Moe_Dun2.Tests
{
    public class DungeonTests
    {
        /// <summary>
        /// xUnit creates a fresh class instance for each test method, so this ActionList is never
        /// shared between tests.
        /// </summary>
        readonly ActionList actionList = new ActionList();

        [Fact]
        public void AttackDefeatsTheEnemyForItsExperienceAndLevelsUp()
        {
            NewGame();
            var player = CharacterGroup.Player;
            var enemy = CharacterGroup.Enemies[0];
            enemy.EnemyCall((int)EnemyIDList.WeakGirl);
            // Attacks repeat until the enemy slot empties, capped at 100 so the loop ends even if
            // the enemy never falls.
            for (int i = 0; i < 100 && !enemy.IsNull; i++) actionList.CharaAttack(player, enemy, false);
            Assert.True(enemy.IsNull);
            Assert.Equal(EnemyData.Array[(int)EnemyIDList.WeakGirl].Exp, player.Exp);
            // A single WeakGirl kill must leave Lv at 1, so her experience stays below the first
            // level threshold.
            Assert.Equal(1, player.Lv);

            // Exp one short of LevelUpNextExp means the next kill crosses the threshold. The MaxHp
            // check allows for a random gain landing between 24 and 28.
            player.Exp = player.LevelUpNextExp - 1;
            enemy.EnemyCall((int)EnemyIDList.WeakestGirl);
            for (int i = 0; i < 100 && !enemy.IsNull; i++) actionList.CharaAttack(player, enemy, false);
            Assert.Equal(2, player.Lv);
            Assert.Equal(0, player.Exp);
            Assert.InRange(player.MaxHp, 24, 28);
        }

        [Fact]
        public void ItemsArePickedUpUsedAndThrown()
        {
            NewGame();
            var player = CharacterGroup.Player;
            var enemy = CharacterGroup.Enemies[0];
            var bag = HasItemList.Instance;
            // Each item ID is drawn into slot 0. Its PlusNumber must lie from Min to Max minus one
            // for its type, or be exactly Min when Max minus one falls below Min.
            foreach (ItemIDList id in Enum.GetValues(typeof(ItemIDList)))
            {
                bag[0].Get(id);
                var range = ItemDefaultPlusNumberAttribute.Array[ItemData.Array[(int)id].ItemType];
                Assert.Equal(id, bag[0].IDEnum);
                Assert.Equal(ItemData.Array[(int)id].ItemType, bag[0].ItemType);
                Assert.InRange(bag[0].PlusNumber, range.Min, Math.Max(range.Min, range.Max - 1));
            }

            // Starting from 5 HP, HealGrass2 must reach 15, which is 5 plus 10, and be used up.
            player.NowHp = 5;
            bag[0].Get(ItemIDList.HealGrass2);
            bag[0].Use(player, enemy);
            Assert.Equal(15, player.NowHp);
            Assert.True(bag[0].IsNull);

            enemy.EnemyCall((int)EnemyIDList.Goblin);
            bag[0].Get(ItemIDList.Sword);
            // Throwing the sword must hurt the Goblin and also take the sword out of the bag.
            bag[0].Throw(player, enemy);
            Assert.True(enemy.NowHp < EnemyData.Array[(int)EnemyIDList.Goblin].Hp);
            Assert.True(bag[0].IsNull);

            enemy.Init();
            bag[0].Get(ItemIDList.EnemyDamageWand);
            // The wand's PlusNumber counts its charges: one use lowers it by one, and afterwards
            // the enemy slot must be empty.
            var uses = bag[0].PlusNumber;
            bag[0].Use(player, enemy);
            Assert.Equal(uses - 1, bag[0].PlusNumber);
            Assert.True(enemy.IsNull);
        }

        [Fact]
        public void EquippingWearsOneItemOfAKindAndTakingItOffEndsItsEffect()
        {
            NewGame();
            var player = CharacterGroup.Player;
            var bag = HasItemList.Instance;
            bag[0].Get(ItemIDList.Sword);
            bag[1].Get(ItemIDList.Sword);
            // Equipping the second Sword takes the first one off, so only one weapon is worn and
            // Weapon.PlusNumber follows the worn one.
            bag[0].Equip(player);
            bag[1].Equip(player);
            Assert.False(bag[0].IsEquip);
            Assert.True(bag[1].IsEquip);
            Assert.Equal(bag[1].PlusNumber, player.Weapon.PlusNumber);
            bag[1].Remove(player);
            Assert.Equal(0, player.Weapon.PlusNumber);

            bag[2].Get(ItemIDList.PowerUpRing1);
            // While worn, PowerUpRing1 adds 5 on top of base Power in RealPower.
            bag[2].Equip(player);
            Assert.Equal(player.Power + 5, player.RealPower);
            bag[2].Remove(player);
            Assert.Equal(player.Power, player.RealPower);

            bag[0].Equip(player);
            // Deleting an equipped item clears both the bag slot and the weapon bonus.
            bag[0].Delete(player);
            Assert.True(bag[0].IsNull);
            Assert.Equal(0, player.Weapon.PlusNumber);
        }

        [Fact]
        public void EveryEnemyTakesItsTurnBesideEmptySlots()
        {
            // Count runs from 1 to the enemy array length, so the acting enemy is tried at every
            // slot index, 30 times each to cover random choices.
            foreach (EnemyIDList id in Enum.GetValues(typeof(EnemyIDList)))
                for (int count = 1; count <= CharacterGroup.Enemies.Length; count++)
                    for (int turn = 0; turn < 30; turn++)
                    {
                        // Each run starts over with Dungeon1's encounter table, a Sword and a
                        // HealGrass1, so one turn leaves no trace in the next.
                        NewGame();
                        EnemyEncountData.Instance = new EnemyEncountData((int)DungeonID.Dungeon1);
                        HasItemList.Instance[0].Get(ItemIDList.Sword);
                        HasItemList.Instance[1].Get(ItemIDList.HealGrass1);
                        for (int i = 0; i < count - 1; i++) CharacterGroup.Enemies[i].EnemyCall((int)EnemyIDList.WeakestGirl);
                        var enemy = CharacterGroup.Enemies[count - 1];
                        enemy.EnemyCall((int)id);
                        enemy.IsJustCalled = false;
                        actionList.EnemyPattern(count - 1);
                    }
        }

        [Fact]
        public void MistCallsAnEnemyOfTheFloorsTable()
        {
            NewGame();
            EnemyEncountData.Instance = new EnemyEncountData((int)DungeonID.Dungeon6);
            var mist = CharacterGroup.Enemies[0];
            mist.EnemyCall((int)EnemyIDList.Mist);
            // Mist's turns repeat, at most 300 times, while it is the only filled slot. The loop
            // stops as soon as another enemy appears.
            for (int i = 0; i < 300 && CharacterGroup.Enemies.Array.Count(enemy => !enemy.IsNull) == 1; i++)
            {
                mist.IsJustCalled = false;
                actionList.EnemyPattern(0);
            }
            // Single requires exactly one new enemy among the other slots, and its ID must appear
            // in floor 0 of Dungeon6's encounter table.
            var called = CharacterGroup.Enemies.Array.Skip(1).Single(enemy => !enemy.IsNull);
            Assert.Contains(called.ID, EnemyEncountData.Instance.Array[0].Array);
        }

        [Fact]
        public void StatusEffectsLastTheirTurnsUnlessARingGuards()
        {
            NewGame();
            var player = CharacterGroup.Player;
            player.SetAbnormalState(CharacterAbnormal.Sleep);
            Assert.Equal(CharacterAbnormal.Sleep, player.Abnormal);
            // Sleep is set with a limit of 3 turns and stops the player moving.
            Assert.Equal(3, player.AbnormalLimitTurn);
            Assert.True(player.IsMovementStop);

            // NewGame clears that sleep before the guarded case.
            NewGame();
            HasItemList.Instance[0].Get(ItemIDList.SleepGuardRing);
            HasItemList.Instance[0].Equip(player);
            // With SleepGuardRing worn, Sleep is blocked and the state stays Not.
            Assert.Equal("", player.SetAbnormalState(CharacterAbnormal.Sleep));
            Assert.Equal(CharacterAbnormal.Not, player.Abnormal);
        }

        [Fact]
        public void DamageHpAndItemOrderKeepTheirBounds()
        {
            // GetDamageNumber(1, 100) must still give 1, so damage never drops below 1 even when
            // the second argument far exceeds the first.
            Assert.Equal(1, CharacterDamageMath.GetDamageNumber(1, 100));

            NewGame();
            var player = CharacterGroup.Player;
            // NowHp is clamped: 999 becomes 30, the cap once the ring's AddHp of 10 is counted,
            // and -5 becomes 0.
            player.Ring.AddHp = 10;
            player.NowHp = 999;
            Assert.Equal(30, player.NowHp);
            player.NowHp = -5;
            Assert.Equal(0, player.NowHp);

            var bag = HasItemList.Instance;
            bag[7].Get(ItemIDList.Shield);
            bag[20].Get(ItemIDList.Sword);
            // Sort moves filled slots to the front, putting Sword before Shield even though Shield
            // sat in the earlier slot, and leaves every later slot empty.
            bag.Sort();
            Assert.Equal(ItemIDList.Sword, bag[0].IDEnum);
            Assert.Equal(ItemIDList.Shield, bag[1].IDEnum);
            Assert.True(bag.Array.Skip(2).All(item => item.IsNull));
        }
    }
}
