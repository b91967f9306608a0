/*
 * Selects whether a CharacterState starts as the player or as an enemy.
 */
namespace Moe_Dun2.Game.State
{
    public enum CharacterStateType
    {
        Player,
        Enemy,
    }
}
