/*
 * Dungeon identifiers; No marks that no dungeon is currently selected.
 */
namespace Moe_Dun2.Game
{
    public enum DungeonID
    {
        No,
        Dungeon1,
        Dungeon2,
        Dungeon3,
        Dungeon4,
        Dungeon5,
        Dungeon6,
    }
}
