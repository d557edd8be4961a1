// Stand-in for UnityEngine.AndroidJNIHelper (Unity engine): only its debug flag; there is no Java here.
namespace UnityEngine
{
    public static class AndroidJNIHelper
    {
        public static bool debug;
    }
}
