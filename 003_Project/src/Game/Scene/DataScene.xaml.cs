/*
 * An empty scene type whose constructor does no setup.
 */
using Moe_Dun2.API;

namespace Moe_Dun2.Game
{
    public partial class DataScene : Scene
    {
        public DataScene()
        {
        }
    }
}
