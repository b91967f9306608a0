/*
 * The title screen loads its layout and wires two menu buttons, each replacing the display's
 * current scene.
 */
using System.Windows;
using System.Windows.Controls;

using Moe_Dun2.API;

namespace Moe_Dun2.Game
{
    public sealed partial class TitleScene : Scene
    {
        internal TitleScene()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the named buttons it hooks.
            SetMouseEvent();
        }

        private void SetMouseEvent()
        {
            NewGameButton.MouseLeftButtonDown += (sender, e) => { NewGameMenuSelectEvent(); };
            LoadGameButton.MouseLeftButtonDown += (sender, e) => { LoadGameMenuSelectEvent(); };
        }
        private void NewGameMenuSelectEvent()
        {
            // The title scene is replaced, not stacked.
            Display.Instance.Scene = new DataCreateScene();
        }
        private void LoadGameMenuSelectEvent()
        {
            Display.Instance.Scene = new DataLoadScene();
        }
    }
}
