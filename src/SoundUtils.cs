using UnityEngine;

/// <summary>
/// Plays sound effects as one-shot sounds.
/// </summary>
public static class SoundUtils
{
    public static void PlaySound(AudioClip clip, float volume = 1f)
    {
        AudioSource.PlayClipAtPoint(clip, Vector3.zero, volume);
    }

    public static void PlaySound(AudioClip[] clips)
    {
        PlaySound(clips[Random.Range(0, clips.Length)]);
    }
}
