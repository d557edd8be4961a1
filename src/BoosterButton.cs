/*
 * Drives the on-screen booster buttons, one per spell kind. A static registry of live buttons lets
 * game code find a button by spell and refresh, show, hide, animate, fill or highlight it.
 * SetSpell picks the look from availability and count: unavailable shows the disabled icon, a
 * positive count shows the charged sprite with a one-time charge animation, and zero shows the
 * empty sprite. A click casts at once, opens the spell popup, or opens the buy popup when the
 * count is zero. Counts come from GlobalLogic and are zero while The.progress is unset.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class BoosterButton : MonoBehaviour
{
    public GameObject disabledIcon;
  public UISprite icon;
    public UILabel countLabel;
    public UIProgressBar progress;
    public GameObject chargedObject;
    public UIWidget chargedObjectOnce;
    public GameObject activeState;
    /// <summary>
    /// Starts true so that the SetState(false) call in Awake counts as a change and hides
    /// activeState on startup.
    /// </summary>
    private bool isActive = true;
    /// <summary>
    /// Set when the charge animation plays and cleared when the count falls to zero, so the
    /// animation runs once per recharge rather than on every refresh.
    /// </summary>
    private bool isCharged;
    public SpellKind spell;
    public bool instantCast;

    /// <summary>
    /// Shared by every button; GetBoosterButton returns the first match, so with two buttons for
    /// one spell only the earlier registered one is addressed.
    /// </summary>
    public static List<BoosterButton> boosterButtons=new List<BoosterButton>();

    void Awake()
    {
        // ExecuteInEditMode makes Awake run in the editor too; registering only while playing
        // keeps editor-time instances out of the static list.
        if (Application.isPlaying)
        {
            boosterButtons.Add(this);
        }
        SetState(false);
        SetSpell();
    }

    void OnDestroy()
    {
        boosterButtons.Remove(this);
    }

    internal static BoosterButton GetBoosterButton(SpellKind spell)
    {
        foreach (var boosterButton in boosterButtons)
        {
            if (boosterButton.spell == spell)
            {
                return boosterButton;
            }
        }
        return null;
    }

    internal static void UpdateBoosterButton(SpellKind spell)
    {
        var boosterButton = GetBoosterButton(spell);
        if (boosterButton != null)
        {
            boosterButton.SetSpell();
        }
    }

    internal static void HideBoosterButton(SpellKind spell)
    {
        Debug.Log("Hiding:" + spell);
        var boosterButton = GetBoosterButton(spell);
        if (boosterButton != null)
        {
            NGUITools.SetActive(boosterButton.gameObject, false);
        }
    }

    internal static void ShowBoosterButton(SpellKind spell)
    {
        var boosterButton = GetBoosterButton(spell);
        if (boosterButton != null)
        {
            NGUITools.SetActive(boosterButton.gameObject, true);
        }
    }

    /// <summary>
    /// A spell that cannot be cast right now reports zero, so OnClick treats it like an empty
    /// booster and opens the buy popup.
    /// </summary>
    int GetSpellCount()
    {
        int count = 0;
        if (The.progress == null)
        {
            return 0;
        }
        if (!GlobalLogic.CanCastNow(spell))
        {
            return count;
        }
        if (The.progress != null)
        {
            count = GlobalLogic.GetBoosterCount(spell);
        }
        return count;
    }

    /// <summary>
    /// Refreshes icon, label and charge visuals from the current availability and count;
    /// unavailable spells return early with only the disabled icon shown.
    /// </summary>
    private void SetSpell()
    {
        if (!IsSpellAvailable(spell))
        {
            NGUITools.SetActive(icon.gameObject, false);
            if (disabledIcon != null)
            {
                NGUITools.SetActive(disabledIcon, true);
            }
            if (countLabel != null)
            {
                NGUITools.SetActive(countLabel.gameObject, false);
            }
            return;
        }
        else
        {
            NGUITools.SetActive(icon.gameObject, true);
            if (disabledIcon != null)
            {
                NGUITools.SetActive(disabledIcon, false);
            }
        }
        var count = GetSpellCount();
        if (count > 0)
        {
            // Charged sprites are named "Booster" plus the enum name; the empty variant at the
            // other branch appends "0".
            icon.transform.SetSpriteName("Booster" + spell);
            icon.MakePixelPerfect();
            if (Application.isPlaying && chargedObject != null)
            {
                NGUITools.SetActive(chargedObject, true);
                if (!isCharged)
                {
                    isCharged = true;
                    // Scales the charged marker from zero to full size over one second.
                    var scaleTween = TweenScale.Begin(chargedObject, 1f, Vector3.one);
                    scaleTween.from = Vector3.zero;
                    if (chargedObjectOnce != null)
                    {
                        chargedObjectOnce.alpha = 0;
                        NGUITools.SetActive(chargedObjectOnce.gameObject, true);
                        // The flash fades in over 0.7 s, then waits 0.6 s and fades out over 0.7
                        // s; clearing onFinished first stops callbacks from piling up across
                        // recharges.
                        var onceTime = 0.7f;
                        var tween = TweenAlpha.Begin(chargedObjectOnce.gameObject, onceTime, 1);
                        tween.from = 0;
                        tween.onFinished.Clear();
                        EventDelegate.Set(tween.onFinished, delegate { TweenAlpha.Begin(chargedObjectOnce.gameObject, onceTime, 0).delay = 0.6f; }, true);
                    }
                }
            }
            if (countLabel != null)
            {
                // A count of exactly one shows only the charged icon; the number appears from two
                // upward, e.g. count 3 shows "3".
                if (count > 1)
                {
                    NGUITools.SetActive(countLabel.gameObject, true);
                    countLabel.text = count.ToString();
                }
                else
                {
                    NGUITools.SetActive(countLabel.gameObject, false);
                }
            }
        }
        else
        {
            isCharged = false;
            icon.transform.SetSpriteName ("Booster" + spell + "0");
            icon.MakePixelPerfect();
            if (countLabel != null)
            {
                NGUITools.SetActive(countLabel.gameObject, false);
            }
            if (chargedObject != null)
            {
                NGUITools.SetActive(chargedObject, false);
            }
        }
    }

    private bool IsSpellAvailable(SpellKind spellKind)
    {
        if (spellKind == SpellKind.None)
        {
            return false;
        }
        if (The.gameKind == GameKind.Editor)
        {
            return true;
        }
        if (The.progress == null)
        {
            return false;
        }
        return GlobalLogic.IsSpellAvailable(spellKind);
    }

    void OnClick()
    {
        if (!IsSpellAvailable(spell))
            return;
        AnimateButton();
        // Clears any booster already selected before this click is handled.
        The.gameLogic.UnCastBooster();
        if (GetSpellCount() > 0)
        {
            if (instantCast)
            {
                The.gameLogic.CastBooster(spell);
            }
            else
            {
                SpellPopup.ShowPopup(spell);
            }
        }
        else
        {
            BuySpellPopup.ShowPopup(spell, true);
        }
    }

    public static void AnimateBoosterButton(SpellKind spellKind)
    {
        var boosterButton = GetBoosterButton(spellKind);
        if (boosterButton != null)
        {
            boosterButton.AnimateButton();
        }
    }

    void AnimateButton()
    {
        UIUtils.AnimateGhost(icon.gameObject);
    }

    public static void SetBoosterProgress(SpellKind spellKind, float f)
    {
        var boosterButton = GetBoosterButton(spellKind);
        if (boosterButton != null)
        {
            boosterButton.SetProgress(f);
        }
    }

    public static void SetBoosterState(SpellKind spellKind, bool newIsActive)
    {
        var boosterButton = GetBoosterButton(spellKind);
        if (boosterButton != null)
        {
            boosterButton.SetState(newIsActive);
        }
    }

    /// <summary>
    /// Owning at least one charge forces the bar full. Rising values tween over 0.4 s, lower or
    /// equal values are set at once: from 0.2 to 0.5 animates, from 0.8 to 0.3 snaps.
    /// </summary>
    private void SetProgress(float f)
    {
        if (GetSpellCount() > 0)
        {
            f = 1;
        }
        if (progress != null)
        {
            if (progress.value < f)
            {
                TweenSliderValue.Begin(progress.gameObject, 0.4f, f);
            }
            else
            {
                progress.value = f;
            }
        }
    }

    private void SetState(bool newIsActive)
    {
        // Acts only on a real change and only when an activeState object is assigned.
        if (activeState != null && (isActive != newIsActive))
        {
            isActive = newIsActive;
            NGUITools.SetActive(activeState.gameObject, isActive);
        }
    }

    public static void UpdateAllButtons()
    {
        // Walks every SpellKind value, None included; kinds without a registered button are
        // skipped by UpdateBoosterButton.
        foreach (SpellKind spellKind in System.Enum.GetValues(typeof(SpellKind)))
        {
            BoosterButton.UpdateBoosterButton(spellKind);
        }
    }
}
