/*
 * Clamps a comparable value into min..max; for example, NumberRange(0, 1, 999) returns 1.
 */
using System;

namespace Moe_Dun2.Game
{
    internal static class Utility
    {
        internal static T NumberRange<T>(T value, T min, T max) where T : IComparable
        {
            if (value.CompareTo(min) < 0) value = min;
            else if (value.CompareTo(max) > 0) value = max;
            return value;
        }
    }
}
