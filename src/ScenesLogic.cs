/*
 * Switches Unity scenes for play, menu, map and editor, setting the static game state in The
 * before each load. Starting a level sets The.nextLevel, and the editor and random-server modes
 * also swap in a new default Progress. Direct scene loads run through a coroutine that holds
 * activation until loading reaches 0.9, guarded by a static flag against overlapping calls, while
 * other loads go through PreloadScreen. QuitGame, Replay and NextLevel branch on The.gameKind to
 * route the player to the editor, the campaign or a random server level.
 */
using UnityEngine;
using System.Collections;
using System;

public static class ScenesLogic
{
  /// <summary>
  /// Set while a scene coroutine runs so LoadScene logs and refuses a second load; it is cleared
  /// just before activation, or at once if no load operation is returned.
  /// </summary>
  private static bool loading = false;

  public static void LoadLevel(LevelConfig levelToLoad)
  {
    The.nextLevel = levelToLoad;
    LoadGame();
  }

  public static void LoadEditorLevel(LevelConfig levelToLoad)
  {
    The.nextLevel = levelToLoad;
    The.gameKind = GameKind.Editor;
    The.progress = Progress.CreateDefaultSave();
    LoadGame();
  }

  public static void LoadRandomServerLevel(LevelConfig levelToLoad)
  {
    The.nextLevel = levelToLoad;
    The.gameKind = GameKind.RandomServerLevel;
    The.progress = Progress.CreateDefaultSave();
    LoadGame();
  }

  /// <summary>
  /// Returns to campaign mode with no progress loaded, reinitialising online saves before the menu
  /// scene loads.
  /// </summary>
  public static void SetCampaignGameType()
  {
    The.gameKind = GameKind.Campaign;
    The.progress = null;
    OnlineSaves.Reinit();
    LoadMenu();
  }

  public static void LoadMenu()
  {
    PreloadScreen.Load(1, null, MainMenuUi.SetProgress, Integration.instance);
  }

  static void LoadGame()
  {
    PreloadScreen.Load(The.nextLevel.GetScene(), null, MainMenuUi.SetProgress, Integration.instance);
  }

  public static void LoadEditor()
  {
    LoadScene(4, MainMenuUi.SetProgress, Integration.instance);
  }

  public static void LoadMap()
  {
    PreloadScreen.Load(3, null, MainMenuUi.SetProgress, Integration.instance);
  }

  /// <summary>
  /// Progress is reported as 0 before the busy check, so the callback fires even when the load is
  /// refused; owner must be non-null to run the coroutine.
  /// </summary>
  public static void LoadScene(int scene, Action<float> setProgress, MonoBehaviour owner)
  {
    setProgress(0f);
    if (!loading)
    {
      if (owner == null)
      {
        Debug.LogError("Run Integration.Init()");
      }
      owner.StartCoroutine(LoadSceneCoroutine(scene, setProgress));
    }
    else
      Debug.LogError("Already loading level " + scene);
  }

  public static void LoadScene(string sceneString, Action<float> setProgress, MonoBehaviour owner)
  {
    setProgress(0f);
    if (!loading)
    {
      owner.StartCoroutine(LoadSceneCoroutine(sceneString, setProgress));
    }
    else
      Debug.LogError("Already loading level " + sceneString);
  }

  /// <summary>
  /// Unity keeps progress at 0.9 while scene activation is disallowed, which ends the loop;
  /// activation is then enabled and the coroutine waits for the switch.
  /// </summary>
  static IEnumerator LoadSceneCoroutine(int scene, Action<float> setProgress)
  {
     loading = true;

    bool streaming = false;

    AsyncOperation async = Application.LoadLevelAsync(scene);
    if (async == null)
    {
      loading = false;
      yield break;
    }

    async.allowSceneActivation = false;

    while (async.progress < 0.9f)
    {
      var normalizedProgress = async.progress;
      if (streaming)
      {
        normalizedProgress = Mathf.Lerp(0.75f, 1.0f, normalizedProgress);
      }
      setProgress(normalizedProgress);
      yield return null;
    }

    loading = false;
    async.allowSceneActivation = true;
    yield return async;
  }

  static IEnumerator LoadSceneCoroutine(string scene, Action<float> setProgress)
  {
    loading = true;

    bool streaming = false;
    Debug.Log("Application.CanStreamedLevelBeLoaded(scene) = " + Application.CanStreamedLevelBeLoaded(scene));
    AsyncOperation async = Application.LoadLevelAsync(scene);
    if (async == null)
    {
      loading = false;
      yield break;
    }

    async.allowSceneActivation = false;

    while (async.progress < 0.9f)
    {
      var normalizedProgress = async.progress;
      if (streaming)
      {
        normalizedProgress = Mathf.Lerp(0.75f, 1.0f, normalizedProgress);
      }
      setProgress(normalizedProgress);
      yield return null;
    }

    loading = false;
    async.allowSceneActivation = true;
    yield return async;
  }

  /// <summary>
  /// Editor games return to the editor scene, random server levels return to campaign mode through
  /// the menu, and campaign play loads the map unless scene index 1, the one LoadMenu loads, is
  /// active.
  /// </summary>
  public static void QuitGame()
  {
    switch (The.gameKind)
    {
      case GameKind.Editor:
        LoadEditor();
        break;
      case GameKind.RandomServerLevel:
        SetCampaignGameType();
        break;
      default:
        if (Application.loadedLevel != 1)
          LoadMap();
        break;
    }
  }

  /// <summary>
  /// Starts the next unlocked level directly only when CanSkipMap allows it and such a level
  /// exists; otherwise the campaign selection popup is shown.
  /// </summary>
  public static void LoadMapOrGame()
  {
    var next = ProgressLogic.GetNextUnlockedLevel();
    if (ProgressLogic.CanSkipMap(next) && next != null)
    {
      LoadLevel(next);
    }
    else
    {
      CampaignSelectionScreen.ShowPopup(false, null);
    }
  }

  /// <summary>
  /// Editor and random-server modes reload The.nextLevel at once; campaign mode shows the replay
  /// popup for the current level, whose callback runs the rate and no-ads checks.
  /// </summary>
  public static void Replay()
  {
    switch (The.gameKind)
    {
      case GameKind.Editor:
      case GameKind.RandomServerLevel:
        LoadLevel(The.nextLevel);
        break;
      default:
        GuiBase.ShowReplayThisLevelPopup(CampaignLevelIndex.ConvertLevelConfig(The.level), delegate
        { ZenmerexHelper.CheckRate();
        ZenmerexHelper.CheckNoAds();});
        break;
    }
  }

  /// <summary>
  /// Random-server mode picks another random level with the current level's checked flag; campaign
  /// mode offers the next level config in the same popup.
  /// </summary>
  public static void NextLevel()
  {
    switch (The.gameKind)
    {
      case GameKind.Editor:
        LoadEditor();
        break;
      case GameKind.RandomServerLevel:
        ServerLevels.PlayRandomLevel(ServerLevels.currentLevelIsChecked);
        break;
      default:
        GuiBase.ShowReplayThisLevelPopup(CampaignLevelIndex.GetNextLevelConfig(The.level), delegate
        {
          ZenmerexHelper.CheckRate();
          ZenmerexHelper.CheckNoAds();
        });
        break;
    }
  }

  /// <summary>
  /// An unchecked level is played only from the confirm callback; the cancel action is null.
  /// </summary>
  public static void LoadUnCheckedLevelButton()
  {
    ConfirmPopup.ShowPopup(Localization.Get("CheckLevelWarning"), Localization.Get("CheckLevelWarningButton"),
      () => ServerLevels.PlayRandomLevel(false),
      null);
  }

  public static void LoadCheckedLevelButton()
  {
    ServerLevels.PlayRandomLevel(true);
  }

  public static void LoadEditorButton()
  {
    LoadEditor();
  }

  public static void LoadIncompletedLevel()
  {
    Debug.LogError("Should be last incompleted level with les than 3 stars");
    LoadNextUnlockedLevel();
  }

  /// <summary>
  /// Shows the completed-game popup once the last campaign is done, otherwise offers the level
  /// chosen by GetMaxUnlockedLevelAndCampaign.
  /// </summary>
  public static void LoadNextUnlockedLevel()
  {
    if (ProgressLogic.IsGameCompleted())
    {
      CompletedGamePopup.ShowPopup(null);
    }
    else
    {
      var campaignAndLevel = ProgressLogic.GetMaxUnlockedLevelAndCampaign();
      GuiBase.ShowReplayThisLevelPopup(campaignAndLevel, null);
    }
  }

  /// <summary>
  /// Checks scene index 4, the one LoadEditor loads.
  /// </summary>
  public static bool CanLoadEditor()
  {
    return Application.CanStreamedLevelBeLoaded(4);
  }
}
