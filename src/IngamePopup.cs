/*
 * Popups are created through Open, which instantiates the prefab registered for the type under the
 * shared popup parent, stores the close callback and starts the fade and slide-in. Awake and Start
 * forward to virtual hooks that subclasses override. AfterStartAnimation fires when the slide
 * finishes, and BeforeClose runs just before the popup is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every popup: opens with its sound and a slide-in; Close runs onClose once.
/// </summary>
public class IngamePopup : MonoBehaviour
{
    public Action onClose;
    public List<UIPanel> panels = new List<UIPanel>();
    bool closed;

    void Awake()
    {
        ManualAwake();
    }

    void Start()
    {
        ManualStart();
    }

    protected virtual void ManualAwake() { }
    protected virtual void ManualStart() { }
    protected virtual void AfterStartAnimation() { }
    protected virtual void BeforeClose() { }

    /// <summary>
    /// Opens the popup prefab of T under the popup parent with its animation.
    /// </summary>
    internal static T Open<T>(Action onClose) where T : IngamePopup
    {
        var popup = NGUITools.AddChild(GuiBase.GetPopupParent(), PrefabLibrary.GetPopup(typeof(T)).gameObject).GetComponent<T>();
        popup.onClose = onClose;
        popup.StartAnimation();
        return popup;
    }

    public void StartAnimation()
    {
        GuiSettings.PlayOpenPopupSound();
        foreach (var panel in panels)
        {
            TweenAlpha.Begin(panel.gameObject, GuiSettings.ShowHideTime, 1).from = 0;
        }
        var tween = TweenPosition.Begin(gameObject, GuiSettings.ShowHideTime, Vector3.zero);
        // Slides up from ShowHidePosition to the parent's origin; AfterStartAnimation runs when
        // this tween finishes.
        tween.from = new Vector3(0, GuiSettings.ShowHidePosition, 0);
        tween.method = GuiSettings.OpenMethod;
        EventDelegate.Set(tween.onFinished, AfterStartAnimation);
    }

    public void Close()
    {
        if (closed)
        {
            return;
        }
        // The flag is set before any hook runs, so a Close that BeforeClose or onClose triggers
        // returns at once.
        closed = true;
        BeforeClose();
        GuiSettings.PlayClosePopupSound();
        // Unity destroys the object at the end of the frame, so onClose still runs while it
        // exists.
        Destroy(gameObject);
        if (onClose != null)
        {
            onClose();
        }
    }
}
