// Stand-in for UnityEngine.AudioClip (Unity engine): a sound by name only; plays counts how often it was played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int plays;
    }
}
