using UnityEngine;

/// <summary>
/// Plays sound effects. There is no audio output here, so a clip only names its sound.
/// </summary>
public static class SoundUtils
{
    public static void PlaySound(AudioClip clip, float volume = 1f)
    {
    }

    public static void PlaySound(AudioClip[] clips)
    {
        if (clips != null && clips.Length > 0)
        {
            PlaySound(clips[Random.Range(0, clips.Length)]);
        }
    }
}
