/*
 * Font sizes and the two menu texts for the title screen.
 */
namespace Moe_Dun2.Game
{
    static class TitleSceneConst
    {
        public const double TitleFontSize = 40;
        public const double FontSize = 14;
        public const string NewGameText = "はじめから";
        public const string LoadGameText = "つづきから";
    }
}
