using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sign-in buttons: each signs in with its partner; a sync (after a sign-in) shows the ones still possible and runs callback.
/// </summary>
public class LoginButtons : MonoBehaviour
{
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
        if (facebookLoginButton != null)
        {
            UIEventListener.Get(facebookLoginButton).onClick = go => Integration.SwitchPaymentSystem(PartnerKind.Facebook);
        }
        if (googleLoginButton != null)
        {
            UIEventListener.Get(googleLoginButton).onClick = go => Integration.SwitchPaymentSystem(PartnerKind.GooglePlus);
        }
        Sync();
    }

    void Sync()
    {
        if (facebookLoginButton != null)
        {
            NGUITools.SetActive(facebookLoginButton, Auth.CanLoginWithFacebook());
        }
        if (googleLoginButton != null)
        {
            NGUITools.SetActive(googleLoginButton, Auth.CanLoginWithGoogle());
        }
        if (callback != null)
        {
            callback();
        }
    }

    public static void SyncAllLoginButtons()
    {
        foreach (var buttons in all.ToArray())
        {
            buttons.Sync();
        }
    }
}
