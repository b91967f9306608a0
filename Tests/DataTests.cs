/*
 * Checks the loaded enemy, item and encounter tables, and a save and load round trip of a game in
 * progress. NewGame resets the player, enemies, bag and dungeon singletons, and DungeonTests
 * reaches it through a static using. The table test works out each item's expected type from where
 * its ID falls among a few boundary IDs of ItemIDList. The save test changes some state, saves to
 * slot 2, resets with NewGame so that only a working Load can bring the values back, and then
 * deletes the file.
 */
using System;
using System.IO;
using Moe_Dun2.Game;
using Moe_Dun2.Game.Data;
using Moe_Dun2.Game.State;
using Moe_Dun2.Resource;
using Xunit;

namespace Moe_Dun2.Tests
{
    public class DataTests
    {
        /// <summary>
        /// DataCreateScene.PlayDataReset
        /// </summary>
        internal static void NewGame()
        {
            CharacterGroup.Player.Init();
            CharacterGroup.Enemies.Init();
            HasItemList.Instance.Init();
            DungeonData.Instance.Init();
        }

        [Fact]
        public void TablesLoadWithTheItemTypesTheGameHandles()
        {
            // The counts fix the table sizes, and each encounter ID below must be a valid row of
            // the enemy table.
            Assert.Equal(66, EnemyData.Array.Count);
            Assert.Equal(71, ItemData.Array.Count);
            // Walks Dungeon1 through Dungeon6 inclusive by their integer values, so those enum
            // values must be consecutive.
            for (int dungeon = (int)DungeonID.Dungeon1; dungeon <= (int)DungeonID.Dungeon6; dungeon++)
            {
                var encount = new EnemyEncountData(dungeon);
                Assert.NotEmpty(encount.Array);
                Assert.All(encount.Array, floor =>
                {
                    Assert.NotEmpty(floor.Array);
                    Assert.All(floor.Array, id => Assert.InRange(id, 0, EnemyData.Array.Count - 1));
                });
            }
            foreach (ItemIDList id in Enum.GetValues(typeof(ItemIDList)))
            {
                // Sword and Shield are matched first, so the range checks that follow only see the
                // other IDs: up to Watch is a Ring, up to AtomicBook a Book, up to ExplodeWand a
                // Wand, up to LoveLater Expendable, and any later ID is Other.
                var type = id == ItemIDList.Sword ? ItemType.Weapon
                    : id == ItemIDList.Shield ? ItemType.Shield
                    : id <= ItemIDList.Watch ? ItemType.Ring
                    : id <= ItemIDList.AtomicBook ? ItemType.Book
                    : id <= ItemIDList.ExplodeWand ? ItemType.Wand
                    : id <= ItemIDList.LoveLater ? ItemType.Expendable
                    : ItemType.Other;
                // ItemData.Array is indexed by the enum value, so each ID must match its own row.
                Assert.Equal(type, ItemData.Array[(int)id].ItemType);
            }
        }

        [Fact]
        public void NewGameIsSavedAndContinueRestoresIt()
        {
            // DataCreateScene.NewGameClickEvent(2), then some play
            NewGame();
            DungeonData.Instance.SaveDataID = 2;
            DungeonData.Instance.DungeonID = DungeonID.Dungeon3;
            DungeonData.Instance.NowFloor = 4;
            CharacterGroup.Player.Exp = 7;
            CharacterGroup.Enemies[1].EnemyCall((int)EnemyIDList.Goblin);
            HasItemList.Instance[0].Get(ItemIDList.HealGrass2);
            SaveData.Save(2);

            // Resetting before Load makes sure the asserts below see restored values and not ones
            // left over from before the save.
            NewGame();
            Assert.True(SaveData.Load(2));

            Assert.Equal(7, CharacterGroup.Player.Exp);
            Assert.Equal(CharacterStateType.Player, CharacterGroup.Player.CharacterStateType);
            Assert.Equal(EnemyIDList.Goblin, CharacterGroup.Enemies[1].IDEnum);
            Assert.Equal(EnemyData.Array[(int)EnemyIDList.Goblin].Hp, CharacterGroup.Enemies[1].NowHp);
            // Slot 0 was never filled, so it must come back empty, with Goblin still in slot 1 and
            // not shifted forward.
            Assert.True(CharacterGroup.Enemies[0].IsNull);
            Assert.Equal(DungeonID.Dungeon3, DungeonData.Instance.DungeonID);
            Assert.Equal(4, DungeonData.Instance.NowFloor);
            Assert.Equal(2, DungeonData.Instance.SaveDataID);
            Assert.Equal(ItemIDList.HealGrass2, HasItemList.Instance[0].IDEnum);
            Assert.Equal(ItemType.Expendable, HasItemList.Instance[0].ItemType);
            Assert.Equal(30, HasItemList.Instance.Length);

            // Once the file is gone, Load must report failure by returning false.
            File.Delete(SaveData.GetFileName(2));
            Assert.False(SaveData.Load(2));
        }
    }
}
