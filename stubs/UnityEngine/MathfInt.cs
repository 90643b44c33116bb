// Stand-in for Unity's Mathf (UnityEngine.Mathf): the int rounding, Min and Max that the list uses.
using System;

namespace UnityEngine
{
    public static partial class Mathf
    {
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
        public static int Max(int a, int b) => a > b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
    }
}
