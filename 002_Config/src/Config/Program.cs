/*
 * Shows the settings window modally and reports any exception in an error box.
 */
using System;
using System.Windows;

namespace Moe_Dun2.Config
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			try
			{
				var mainWindow = new MainWindow();
				mainWindow.ShowDialog();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "エラー", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}
	}
}
