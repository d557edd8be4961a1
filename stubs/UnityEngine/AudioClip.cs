// Stand-in for UnityEngine.AudioClip (Unity engine): a sound by name only.
namespace UnityEngine
{
    public class AudioClip : Object { }
}
