using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the store and sign-in services; here sign-in gives a local account, purchases are unpaid.
/// </summary>
public abstract class AbstractPaymentService : MonoBehaviour
{
    AbstractPaymentService store;

    /// <summary>
    /// Starts the sign-in, through the leaderboard service for a service with leaderboards.
    /// </summary>
    public void Init(string key)
    {
        if (EnabledLeaderboards()) {
            LeaderboardAchievementService.Init(ok => {
                if (ok) {
                    Auth.SignIn(GetPartnerKind());
                } else {
                    Auth.SetReady();
                }
            });
        } else {
            StartCoroutine(SignIn());
        }
    }

    IEnumerator SignIn()
    {
        yield return null;
        Auth.SignIn(GetPartnerKind());
    }

    public virtual PartnerKind GetPartnerKind()
    {
        return PartnerSetup.partner;
    }

    public string GetPartnerName()
    {
        return GetPartnerKind().ToString();
    }

    public float GetAuthTimeout()
    {
        return 5f;
    }

    public virtual bool EnabledLeaderboards()
    {
        return false;
    }

    /// <summary>
    /// Purchases go to the service this one took over from.
    /// </summary>
    public void SetPaymentService(AbstractPaymentService old)
    {
        store = old;
    }

    public virtual string GetItemPrice(PurchaseKind kind)
    {
        return string.Empty;
    }

    public void Purchase(PurchaseKind kind, Action<bool> onDone)
    {
        if (store) {
            store.Purchase(kind, onDone);
            return;
        }
        Debug.Log(GetType() + ": no store here, " + kind + " unpaid");
        onDone(false);
    }

    public virtual void ShowLeaderboard(Campaign campaign, int levelIndex)
    {
        Debug.Log(GetType() + " has no leaderboards");
    }

    public virtual void ReportCampaignCompleted(Campaign campaign)
    {
        Debug.Log(GetType() + " has no achievements");
    }

    public void NotifyWhenLivesFull(bool onlyWhenEmpty)
    {
        Debug.Log("The game keeps no lives: no notification");
    }

    public void ProcessGift(Gift gift)
    {
        Debug.Log("Gift: " + gift);
    }
}
