/*
 * Scene component holding the game's sound clips and playing them through SoundUtils. Awake
 * publishes it as the static instance, so callers can reach it only after it wakes, and a later
 * instance replaces an earlier one.
 */
using System.Collections.Generic;

using UnityEngine;

public class SoundFxManager : MonoBehaviour {
    #region properties

    internal static SoundFxManager instance;

    public AudioClip HarvestCollected;
    public AudioClip StartGame;
    public AudioClip WinGame;
    public AudioClip LoseGame;
    public AudioClip BuyBooster;
    public AudioClip BoosterSelected;
    public AudioClip UseBooster1;
    public AudioClip UseBooster2;
    public AudioClip UseBooster3;
    public AudioClip UseBooster4;
    public AudioClip DestroySteelCage;
    public AudioClip DestroyWoodCage;
    public AudioClip DestroyObstacle;
    public AudioClip ClearPetBox;
    public AudioClip FreeKey;
    public AudioClip UseKey;
    public AudioClip FailToMatch;
    public AudioClip SingleStone;
    public AudioClip Spring;
    public AudioClip BombDynamite;
    public AudioClip BoosterReady;
    public AudioClip RocketLaunch;
    public AudioClip RocketExplosion;
    public AudioClip AirBallonBomb;
    public AudioClip[] KillChainSounds;
    public AudioClip[] objectFall;
    public List<AudioClip> lineBurn;
    public AudioClip MovesBonus;

    #endregion

    #region methods

    void Awake() {
        instance = this;
    }

    public void PlayLineBurn(int i) {
        // An index at or past the end of lineBurn, or an empty slot, logs a warning and plays
        // nothing.
        if (lineBurn.Count <= i || lineBurn[i] == null) {
            Debug.LogWarning("No line burn sound for step " + i);
            return;
        }
        SoundUtils.PlaySound(lineBurn[i]);
    }
    
    public void PlayCandyDropSound() {
		// Passes all fall clips at once to the array overload of SoundUtils.PlaySound.
		SoundUtils.PlaySound(objectFall);	
    }

    public void PlaySpawn() {
    }

    public void KillChain() {
        // An empty KillChainSounds array is skipped.
        if (KillChainSounds.Length > 0)
            SoundUtils.PlaySound(KillChainSounds);
    }
    #endregion
}
