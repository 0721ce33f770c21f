/*
 * Adds a Clamp extension that pins any comparable value into the range min to max, e.g. 5.Clamp(0,
 * 3) returns 3.
 */
using System;

namespace ALLATIX.PelsaRix.Controls
{
    public static class ClampExtension
    {
        public static T Clamp<T>(this T val, T min, T max) where T : System.IComparable<T>
        {
            if (val.CompareTo(min) < 0)
            {
                return min;
            }
            else if (val.CompareTo(max) > 0)
            {
                return max;
            }
            else
            {
                return val;
            }
        }
    }
}
