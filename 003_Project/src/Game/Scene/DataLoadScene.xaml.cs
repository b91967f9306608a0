/*
 * Runs the load-game slot screen. A right click returns to the title. Clicking slot 1, 2 or 3
 * loads that file and opens the dungeon scene, or dungeon selection if the save has no dungeon
 * chosen.
 */
using System.Windows;
using System.Windows.Controls;

using Moe_Dun2.API;
using Moe_Dun2.Game.Data;

namespace Moe_Dun2.Game
{
    sealed class DataLoadScene : DataScene
    {
        internal DataLoadScene()
            : base()
        {
            InitializeComponent();
            TopText.Text = DataSceneConst.LoadGameTopText;
            MouseRightButtonDown += (sender, e) => { Display.Instance.Scene = new TitleScene(); };
            Data1Button.MouseLeftButtonDown += (sender, e) => { LoadGameClickEvent(1); };
            Data2Button.MouseLeftButtonDown += (sender, e) => { LoadGameClickEvent(2); };
            Data3Button.MouseLeftButtonDown += (sender, e) => { LoadGameClickEvent(3); };
        }

        private void LoadGameClickEvent(int num)
        {
            // When the slot has no file, Load returns false and the click does nothing.
            if (SaveData.Load(num))
            {
                if (DungeonData.Instance.DungeonID == DungeonID.No)
                {
                    Display.Instance.Scene = new DungeonSelectScene();
                    return;
                }
                Display.Instance.Scene = new DungeonScene();
            }
        }
    }
}
