// Stand-in for UnityEngine.Random (Unity engine): seeded pseudo-random numbers (System.Random), repeatable runs.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);
        static int s;
        public static int seed { get => s; set => InitState(value); }
        public static void InitState(int seed) { s = seed; rng = new System.Random(seed); }
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
    }
}
