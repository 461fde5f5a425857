// Plain stand-in for the Unity engine: the shared random number generator.
namespace UnityEngine
{
    public static class Random
    {
        static int s = System.Environment.TickCount;
        static System.Random rng = new System.Random(s);

        // Setting the seed restarts the sequence, so a test can fix it.
        public static int seed { get { return s; } set { s = value; rng = new System.Random(value); } }

        // min inclusive, max exclusive; min when max <= min.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        // Both ends inclusive.
        public static float Range(float min, float max) { return min + (max - min) * (rng.Next(0, (1 << 24) + 1) / (float)(1 << 24)); }
    }
}
