/*
 * Runs the new-game slot screen. A right click returns to the title. Clicking one of the three
 * slots starts a fresh game in it: all shared state is reset, the slot is recorded, its save file
 * is written at once and dungeon selection opens.
 */
using System.Windows;
using System.Windows.Controls;
using Moe_Dun2.API;
using Moe_Dun2.Game.Data;
using Moe_Dun2.Game.State;

namespace Moe_Dun2.Game
{
    sealed class DataCreateScene : DataScene
    {
        internal DataCreateScene()
            : base()
        {
            InitializeComponent();
            TopText.Text = DataSceneConst.NewGameTopText;
            MouseRightButtonDown += (sender, e) => { Display.Instance.Scene = new TitleScene(); };
            Data1Button.MouseLeftButtonDown += (sender, e) => { NewGameClickEvent(1); };
            Data2Button.MouseLeftButtonDown += (sender, e) => { NewGameClickEvent(2); };
            Data3Button.MouseLeftButtonDown += (sender, e) => { NewGameClickEvent(3); };
        }

        private void NewGameClickEvent(int num)
        {
            // The reset must come before SaveDataID is set, because DungeonData.Init sets it back
            // to 0.
            PlayDataReset();
            DungeonData.Instance.SaveDataID = num;
            SaveData.Save(num);
            Display.Instance.Scene = new DungeonSelectScene();
        }
        private void PlayDataReset()
        {
            CharacterGroup.Player.Init();
            CharacterGroup.Enemies.Init();
            HasItemList.Instance.Init();
            DungeonData.Instance.Init();
        }
    }
}
