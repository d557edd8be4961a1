// Stand-in for UnityEngine.Random (Unity engine): pseudo-random numbers (System.Random) of a fixed seed, so runs are repeatable.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(0);
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
    }
}
