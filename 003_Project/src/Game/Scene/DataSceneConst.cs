/*
 * Font size and fixed texts for the data-slot screens; the create and load scenes each show one of
 * the two top texts.
 */
namespace Moe_Dun2.Game
{
    static class DataSceneConst
    {
        public const double FontSize = 14;
        public const string TopText = "ここに文字列が表示される";
        public const string NewGameTopText = "どのデータで始めますか？";
        public const string LoadGameTopText = "どのデータを読込ますか？";

        public const string Data1Text = "データ１";
        public const string Data2Text = "データ２";
        public const string Data3Text = "データ３";
    }
}
