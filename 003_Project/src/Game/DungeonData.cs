/*
 * Holds the settings of the current dungeon run in one shared instance, which SaveData replaces on
 * load. The setters keep the floor number and floor limit inside fixed ranges, and Init restores
 * the starting values used for a new game.
 */
using Moe_Dun2.Game.State;

namespace Moe_Dun2.Game
{
    public sealed class DungeonData
    {
        private static class Const
        {
            internal const int MinNowFloor = 1;
            internal const int MaxNowFloor = 999;
            internal const double MaxFloorLimit = 1000d;
        }
        /// <summary>
        /// SaveData.Load replaces this object, so a reference kept from before a load still points
        /// at the old object.
        /// </summary>
        internal static DungeonData Instance = new DungeonData();

        public DungeonID DungeonID { get; set; }
        public int SaveDataID;
        private int nowFloor;
        private double floorLimit;

        public MovementTurnTarget MovementTurnTarget;
        public bool IsFindStairs;

        private DungeonData()
        {
            Init();
        }
        internal void Init()
        {
            DungeonID = DungeonID.No;
            SaveDataID = 0;
            NowFloor = Const.MinNowFloor;
            FloorLimit = Const.MaxFloorLimit;
            IsFindStairs = false;
            MovementTurnTarget = MovementTurnTarget.Player;
        }

        public int NowFloor
        {
            get
            {
                return nowFloor;
            }
            set
            {
                // Clamped to 1..999: 0 is stored as 1 and 1200 as 999.
                nowFloor = Utility.NumberRange<int>(value, Const.MinNowFloor, Const.MaxNowFloor);
            }
        }

        public double FloorLimit
        {
            get
            {
                return floorLimit;
            }
            set
            {
                // Clamped to 0..1000, so a negative limit becomes 0.
                floorLimit = Utility.NumberRange<double>(value, 0, Const.MaxFloorLimit);
            }
        }
    }
}
