// Stand-in for UnityEngine.AudioSource (Unity engine): only PlayClipAtPoint; nothing is heard, the play is logged and counted on the clip.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null) { Debug.LogWarning("PlayClipAtPoint: no clip"); return; }
            clip.plays++;
            Debug.Log("Sound: " + clip.name);
        }
    }
}
