using UnityEngine;

/// <summary>
/// The menu scene's UI and the game's start: Start starts the services, Play goes to the map or
/// the next level.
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
