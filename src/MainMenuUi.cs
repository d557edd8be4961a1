using UnityEngine;

/// <summary>
/// The menu scene's UI and the game's start: Start starts the services.
/// </summary>
public class MainMenuUi : MonoBehaviour
{
    static MainMenuUi instance;
    public UILabel progressLabel;
    public Transform analyticsStartup;

    void Awake()
    {
        instance = this;
        // AnalyticsStartup keeps its object across scenes: it must be a root of its own.
        analyticsStartup.parent = null;
    }

    void Start()
    {
        HideProgress();
        if (The.gameKind == GameKind.Dev) The.gameKind = GameKind.Campaign;
        IntegrationCallbacks.OnPaymentSystemInit = () => Debug.Log("Payment service ready: " + The.paymentService.GetType());
        IntegrationCallbacks.OnProgressReady = () => Debug.Log("Saves ready: " + The.progress.GetDescription());
        Integration.Init();
    }

    public void Play()
    {
        ScenesLogic.LoadMapOrGame();
    }

    public static void SetProgress(float progress)
    {
        if (instance)
        {
            NGUITools.SetActive(instance.progressLabel.gameObject, true);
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
