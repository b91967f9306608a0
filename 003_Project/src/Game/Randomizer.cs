/*
 * One shared Random used for damage spread and level-up stat gains.
 */
using System;

namespace Moe_Dun2.Game
{
    static class Randomizer
    {
        internal static readonly Random Instance = new Random();
    }
}
