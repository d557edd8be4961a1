/*
 * Keeps the signed-in account, a ready flag and login data in static fields. SignIn builds a local
 * account from the device id and stores the partner name in PlayerPrefs under one key for Facebook
 * and Google. It then sets ready even when no account was made. Every login check reads that one
 * key, so after a Facebook or Google sign-in no further login is offered.
 */
using UnityEngine;

/// <summary>
/// The signed-in account; a Facebook or Google login is remembered for the next start.
/// </summary>
public static class Auth
{
    const string PartnerKey = "loginPartner";
    public static AuthorizationInfo currentAuth;
    public static bool isReady;
    public static LoginData loginData = new LoginData();

    public static void SetReady()
    {
        isReady = true;
    }

    /// <summary>
    /// A local account whose id comes from the device id; no device id gives no account.
    /// </summary>
    public static void SignIn(PartnerKind partner)
    {
        loginData = new LoginData();
        if (!string.IsNullOrEmpty(GlobalSetup.deviceID)) {
            // The uid joins the partner and the device id: Facebook with device id "abc" gives
            // "Facebook-abc".
            currentAuth = new AuthorizationInfo(partner + "-" + GlobalSetup.deviceID, partner);
            Debug.Log("Signed in: " + currentAuth.uid);
            if (partner == PartnerKind.Facebook || partner == PartnerKind.GooglePlus) {
                PlayerPrefs.SetString(PartnerKey, partner.ToString());
                PlayerPrefs.Save();
                LoginButtons.SyncAllLoginButtons();
            }
        }
        SetReady();
    }

    public static bool IsAuthEnabled()
    {
        return true;
    }

    public static bool HasLogedInWithPartner()
    {
        return PlayerPrefs.HasKey(PartnerKey);
    }

    public static AuthorizationInfo GetAuthorizationInfo()
    {
        // The uid is left null and the partner is parsed from the stored name, so this expects
        // HasLogedInWithPartner to be true.
        return new AuthorizationInfo(null, (PartnerKind)System.Enum.Parse(typeof(PartnerKind), PlayerPrefs.GetString(PartnerKey)));
    }

    public static bool CanLoginWithFacebook()
    {
        return !HasLogedInWithPartner();
    }

    public static bool CanLoginWithGoogle()
    {
        return !HasLogedInWithPartner();
    }

    public static bool CanLogin()
    {
        return CanLoginWithFacebook() || CanLoginWithGoogle();
    }

    public static string GetClientUid()
    {
        // Without a signed-in account, the device id itself is returned.
        return currentAuth != null ? currentAuth.uid : GlobalSetup.deviceID;
    }
}
