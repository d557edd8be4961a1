/*
 * Keeps a static registry of live LoginButtons components so that SyncAllLoginButtons can refresh
 * every one. Each instance shows its Facebook and Google buttons only while Auth allows that
 * sign-in, then invokes callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sign-in buttons, one per partner; a sync shows the ones still possible and runs callback.
/// </summary>
public class LoginButtons : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake and emptied in OnDestroy, so it holds only live instances.
    /// </summary>
    static readonly List<LoginButtons> all = new List<LoginButtons>();
    public GameObject facebookLoginButton;
    public GameObject googleLoginButton;
    public Action callback;

    void Awake()
    {
        all.Add(this);
    }

    void OnDestroy()
    {
        all.Remove(this);
    }

    void Start()
    {
        UIEventListener.Get(facebookLoginButton).onClick = go => Integration.SwitchPaymentSystem(PartnerKind.Facebook);
        UIEventListener.Get(googleLoginButton).onClick = go => Integration.SwitchPaymentSystem(PartnerKind.GooglePlus);
        Sync();
    }

    void Sync()
    {
        NGUITools.SetActive(facebookLoginButton, Auth.CanLoginWithFacebook());
        NGUITools.SetActive(googleLoginButton, Auth.CanLoginWithGoogle());
        // callback is invoked without a null check, so it must be assigned before Start runs.
        callback();
    }

    public static void SyncAllLoginButtons()
    {
        // Iterates a copy, so a callback that adds or removes instances does not disturb the loop.
        foreach (var buttons in all.ToArray())
        {
            buttons.Sync();
        }
    }
}
