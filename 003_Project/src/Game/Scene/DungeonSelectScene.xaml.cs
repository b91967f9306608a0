/*
 * Lets the player pick one of six dungeons. A right-click returns to DataCreateScene. A left-click
 * on a dungeon button stores that DungeonID in the shared DungeonData singleton, then replaces
 * Display's current scene with a new DungeonScene. A static class holds the screen's text.
 */
using Moe_Dun2.API;

namespace Moe_Dun2.Game
{
    public sealed partial class DungeonSelectScene : Scene
    {
        internal DungeonSelectScene()
        {
            InitializeComponent();

            // Handlers are attached after InitializeComponent because that call is what creates
            // the named button fields.
            EventSet();
        }

        /// <summary>
        /// イベントの登録
        /// </summary>
        private void EventSet()
        {
            // A right-click anywhere in the scene swaps in a newly built DataCreateScene.
            MouseRightButtonDown += (sender, e) => Display.Instance.Scene = new DataCreateScene();
            Dungeon1Button.MouseLeftButtonDown += (sender, e) => DungeonSelect(DungeonID.Dungeon1);
            Dungeon2Button.MouseLeftButtonDown += (sender, e) => DungeonSelect(DungeonID.Dungeon2);
            Dungeon3Button.MouseLeftButtonDown += (sender, e) => DungeonSelect(DungeonID.Dungeon3);
            Dungeon4Button.MouseLeftButtonDown += (sender, e) => DungeonSelect(DungeonID.Dungeon4);
            Dungeon5Button.MouseLeftButtonDown += (sender, e) => DungeonSelect(DungeonID.Dungeon5);
            Dungeon6Button.MouseLeftButtonDown += (sender, e) => DungeonSelect(DungeonID.Dungeon6);
        }

        /// <summary>
        /// ダンジョンの選択
        /// </summary>
        private void DungeonSelect(DungeonID dungeonNo)
        {
            // The ID is stored before DungeonScene is created, so DungeonData already holds the
            // choice when that scene exists.
            DungeonData.Instance.DungeonID = dungeonNo;
            Display.Instance.Scene = new DungeonScene();
        }
    }

    /// <summary>
    /// シーンの定数クラス
    /// </summary>
    static class DungeonSelectSceneConst
    {
        /// <summary>
        /// The \n splits the prompt over two lines, telling the player that lower dungeons are
        /// harder.
        /// </summary>
        public static string Top = "ダンジョンを選択しましょう\n下に行くほど難易度が上がります";
        public static string Dungeon1 = "ダンジョン１";
        public static string Dungeon2 = "ダンジョン２";
        public static string Dungeon3 = "ダンジョン３";
        public static string Dungeon4 = "ダンジョン４";
        public static string Dungeon5 = "ダンジョン５";
        public static string Dungeon6 = "ダンジョン６";
    }
}
