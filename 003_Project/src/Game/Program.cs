/*
 * Starts the game by setting the title and the first scene on the shared display singleton and
 * then running it. Any exception that escapes the game is caught and shown in an error message box
 * instead of ending the process unhandled.
 */
namespace Moe_Dun2.Game
{
    static class Program
    {
        /// <summary>
        /// デバック描画のオンオフ切り替え
        /// </summary>
        internal const bool IsDebugMode = false;

        //GameName
        public const string Name = "萌えっとダンジョン2";

        /// <summary>
        /// 著作権表示。
        /// </summary>
        public const string Copyright = "(C) サンプルサークル 2015";

        /// <summary>
        /// バージョン番号。
        /// </summary>
        public const string Version = "Ver 1.0";

        /// <summary>
        /// アプリケーションのエントリー。
        /// </summary>
        [System.STAThread]
        private static void Main()
        {
            //ゲーム処理
            try
            {
                // Everything the game does runs inside this call, so the catch below covers all of
                // it.
                RunGame();
            }
            //エラー
            catch (System.Exception exp)
            {
                // Only the exception message is shown, with the Hand icon and an OK button.
                System.Windows.MessageBox.Show(exp.Message, "エラー",
                   System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// ゲーム処理を行う。
        /// </summary>
        private static void RunGame()
        {
            var display = Moe_Dun2.API.Display.Instance;
            display.Title = Name;
            // The title scene is assigned before Run, so the display already has a scene when it
            // starts.
            display.Scene = new TitleScene();

            display.Run();
        }
    }
}
