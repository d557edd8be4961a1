/*
 * Drives the main menu scene. On Start it hides the load percentage, shows the editor buttons only
 * when the setup enables the editor, turns a Dev game kind into Campaign, installs logging
 * callbacks and calls Integration.Init. Button handlers open popups or hand off to ScenesLogic,
 * and Play waits until Saves.isReady before loading. The static instance lets other code report
 * load progress through SetProgress and HideProgress, which do nothing when no menu exists.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The menu scene's UI and the game's start: Start starts the services.
/// </summary>
public class MainMenuUi : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static progress methods test it, so their calls are ignored while no menu
    /// object is alive.
    /// </summary>
    static MainMenuUi instance;
    public UILabel progressLabel;
    public Transform analyticsStartup;
    public GameObject checkedLevelButton;
    public GameObject uncheckedLevelButton;
    public GameObject editorButton;

    void Awake()
    {
        instance = this;
        // AnalyticsStartup keeps its object across scenes: it must be a root of its own.
        analyticsStartup.parent = null;
    }

    void Start()
    {
        HideProgress();
        NGUITools.SetActive(checkedLevelButton, The.setup.editorEnabled);
        NGUITools.SetActive(uncheckedLevelButton, The.setup.editorEnabled);
        // The editor button also needs ScenesLogic.CanLoadEditor().
        NGUITools.SetActive(editorButton, The.setup.editorEnabled && ScenesLogic.CanLoadEditor());
        if (The.gameKind == GameKind.Dev) The.gameKind = GameKind.Campaign;
        IntegrationCallbacks.OnPaymentSystemInit = () => Debug.Log("Payment service ready: " + The.paymentService.GetType());
        IntegrationCallbacks.OnProgressReady = () => Debug.Log("Saves ready: " + The.progress.GetDescription());
        Integration.Init();
    }

    public void Play()
    {
        StartCoroutine(PlayWhenSavesReady());
    }

    // A press before the saves are ready (IntegrationCallbacks.OnProgressReady) waits for them.
    IEnumerator PlayWhenSavesReady()
    {
        while (!Saves.isReady) yield return null;
        ScenesLogic.LoadMapOrGame();
    }

    public void SignIn()
    {
        LoginPopup.ShowPopup();
    }

    public void BuyGold()
    {
        BuyGoldScreenNew.ShowPopup();
    }

    public void BuyStars()
    {
        BuyStarsScreenPopup.ShowPopup();
    }

    public void LoadUnCheckedLevel()
    {
        ScenesLogic.LoadUnCheckedLevelButton();
    }

    public void LoadCheckedLevel()
    {
        ScenesLogic.LoadCheckedLevelButton();
    }

    public void LoadEditor()
    {
        ScenesLogic.LoadEditorButton();
    }

    public static void SetProgress(float progress)
    {
        if (instance)
        {
            NGUITools.SetActive(instance.progressLabel.gameObject, true);
            // progress is a fraction, so 0.456 rounds to 46%.
            instance.progressLabel.text = Mathf.RoundToInt(progress * 100) + "%";
        }
    }

    public static void HideProgress()
    {
        if (instance)
        {
            NGUITools.SetActive(instance.progressLabel.gameObject, false);
        }
    }
}
