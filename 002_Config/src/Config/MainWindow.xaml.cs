/*
 * Edits the shared screenshot key. A key pressed in the text box is shown there and stored, Reset
 * restores the default, and Save writes the current value to the file.
 */
using System.Windows;
using System.Windows.Input;

namespace Moe_Dun2.Config
{
	sealed partial class MainWindow : Window
	{
		internal MainWindow()
		{
			InitializeComponent();
			SetKeyChangeTextEvent();
			SetButtonClickEvent();
		}


		private void SetKeyChangeTextEvent()
		{
			ScreenShotKeyText.PreviewKeyDown += (sender, e) =>
			{
				ScreenShotKeyTextDown(e.Key);
			};
		}
		

		private void SetButtonClickEvent()
		{
			ResetButton.Click += (sender, e) =>
			{
				ResetButtonEvent();
			};

			SaveButton.Click += (sender, e) =>
			{
				SaveButtonEvent();
			};
		}


		private void ResetButtonEvent()
		{
			var config = ConfigData.Instance;
			config.Reset();

			// Reset changes only the stored value, so the text box is refreshed here.
			ScreenShotKeyText.Text = config.ScreenShotKey.ToString();
		}

		private void SaveButtonEvent()
		{
			ConfigData.Instance.Save();
		}

		private void ScreenShotKeyTextDown(Key key)
		{
			ScreenShotKeyText.Text = key.ToString();
			ConfigData.Instance.ScreenShotKey = key;
		}
	}
}
