/*
 * In-game GUI controller held as a static instance. Awake sets the instance and OnDestroy clears
 * it, so static callers such as AnimateStar do nothing once it is gone. Start and every Update
 * rescale the board to the camera. SetWinCondition shows at most one goal panel and one limit
 * panel for the level, then calls Sync, which refreshes those same panels plus the score panel. It
 * also keeps a pool of at most 30 star objects that fly from a candy to a target icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GUI for game elements. Any GUI elements must be referenced from here.
/// </summary>
public class GameGuiJelly : MonoBehaviour
{
    internal static GameGuiJelly instance;

    public TargetItem targetItemPrefab;

    public UILabel score;

    public UILabel currentLevelIndex;

    /// <summary>
    /// Stored only by SetWinCondition. Sync reads it to pick which goal panel to refresh.
    /// </summary>
    WinCondition winCondition;

    public ScorePanel MyScorePanel;

    public ScoresPanel scoresPanel;

    public DestroyTargetItemsPanel destroyTargetItemsPanel;

    public DestroyAllJellyPanel destroyAllJellyPanel;

    public DestroyAllChocolatePanel destroyAllChocolatePanel;

    public DestroyAllMovingJellyPanel destroyAllMovingJellyPanel;

    public CollectTargetItemsPanel collectTargetItemsPanel;

    public ShowTargetItemsPanel showTargetItemsPanel;

    public GameObject nolimitPanel;

    public TimePanel timePanel;

    public MovesPanel movesPanel;

    public TimeMovesPanel timeMovesPanel;

    /// <summary>
    /// Added to the 720 base for the extent that ResizeScreen compares against camera height.
    /// </summary>
    public int MapVerticalOffset = 340;

    public int MapHorizontalOffset;
    
    /// <summary>
    /// The last scale ResizeScreen applied to the board. It stays 1 until a board exists.
    /// </summary>
    internal float boardScale = 1f;

    public GameObject starPrefab;

    public GameObject starTarget;

    void OnDestroy()
    {
        instance = null;
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        ScreenManager sm = GetComponent<ScreenManager>();
        // Screen size changes now trigger a rescale. The direct call that follows sizes the board
        // right away.
        sm.onScreenSizeChanged = new OnScreenSizeChange(ResizeScreen);
        ResizeScreen();
        // Time-limited levels offer the add-time booster in place of add-moves. Every other level
        // gets add-moves.
        if (The.level.IsTimeLimit)
        {
            BoosterButton.HideBoosterButton(SpellKind.AddMoves);
            BoosterButton.ShowBoosterButton(SpellKind.AddTime);
        }
        else
        {
            BoosterButton.ShowBoosterButton(SpellKind.AddMoves);
            BoosterButton.HideBoosterButton(SpellKind.AddTime);
        }

        if (currentLevelIndex != null)
        {
            currentLevelIndex.text = CampaignLevelIndex.GetLevelNumber(The.level).ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the board scale follows the camera even when no size-change
        // callback fires.
        ResizeScreen();
    }

    void OnGUI()
    {
        ServerLevels.InGameMenu();
    }


    public void ResizeScreen()
    {
        GuiBase.UpdateResizeKoef();
        // Until game logic and its Board exist, nothing is scaled and boardScale keeps its
        // previous value.
        if (The.gameLogic != null && The.gameLogic.Board != null)
        {
            float screenKoef = GuiBase.ScreenSizeKoef();
            float boardWidth = 720f + MapVerticalOffset;
            float boardHeight = 720f + MapHorizontalOffset;

            float camH = Camera.main.orthographicSize*2;
            float camW = camH*screenKoef;

            // Board extents are divided by 80 to get world units. Example: orthographicSize 5
            // gives camH 10, and offset 340 gives 1060/80 = 13.25, so scaleKoefH is about 0.755. A
            // ScreenSizeKoef of 0.5625 gives camW 5.625, and offset 0 gives 9 units, so scaleKoefW
            // is 0.625.
            float scaleKoefH = camH/(boardWidth/80);
            float scaleKoefW = camW/(boardHeight/80);

            // The smaller factor wins so the board fits both dimensions, which is 0.625 in the
            // example above.
            boardScale = Math.Min(scaleKoefW, scaleKoefH);

            The.gameLogic.Board.localScale = Vector3.one*boardScale;
        }
    }

    public void SetWinCondition(WinCondition newWinCondition)
    {
        winCondition = newWinCondition;
        // Every goal panel is hidden first, so calling again with a new condition leaves only the
        // matching one shown.
        NGUITools.SetActive(scoresPanel.gameObject, false);
        NGUITools.SetActive(destroyTargetItemsPanel.gameObject, false);
        NGUITools.SetActive(destroyAllJellyPanel.gameObject, false);
        NGUITools.SetActive(destroyAllChocolatePanel.gameObject, false);
        NGUITools.SetActive(destroyAllMovingJellyPanel.gameObject, false);
        NGUITools.SetActive(collectTargetItemsPanel.gameObject, false);
        NGUITools.SetActive(showTargetItemsPanel.gameObject, false);

        switch (winCondition)
        {
            case WinCondition.None:
                // None logs an error and leaves all goal panels hidden.
                Debug.LogError("No winCondition!");
                break;
            case WinCondition.Scores:
                NGUITools.SetActive(scoresPanel.gameObject, true);
                break;
            case WinCondition.DestroyTargetItems:
                NGUITools.SetActive(destroyTargetItemsPanel.gameObject, true);
                break;
            case WinCondition.DestroyAllJelly:
                NGUITools.SetActive(destroyAllJellyPanel.gameObject, true);
                break;
            case WinCondition.DestroyAllChocolate:
                NGUITools.SetActive(destroyAllChocolatePanel.gameObject, true);
                break;
            case WinCondition.DestroyAllMovingJelly:
                NGUITools.SetActive(destroyAllMovingJellyPanel.gameObject, true);
                break;
            case WinCondition.CollectTargetItems:
                NGUITools.SetActive(collectTargetItemsPanel.gameObject, true);
                break;
            case WinCondition.ShowTargetItems:
                NGUITools.SetActive(showTargetItemsPanel.gameObject, true);
                break;
        }
        
        NGUITools.SetActive(timeMovesPanel.gameObject, false);
        NGUITools.SetActive(movesPanel.gameObject, false);
        NGUITools.SetActive(timePanel.gameObject, false);
        if (nolimitPanel != null)
        {
            NGUITools.SetActive(nolimitPanel, false);
        }

        // A level with both limits uses the combined panel only, not the moves and time panels
        // together.
        if (The.level.IsMoveLimit && The.level.IsTimeLimit)
        {
            NGUITools.SetActive(timeMovesPanel.gameObject, true);
        }
        else if (The.level.IsMoveLimit)
        {
            NGUITools.SetActive(movesPanel.gameObject, true);
        }
        else if (The.level.IsTimeLimit)
        {
            NGUITools.SetActive(timePanel.gameObject, true);
        }
        else
        {
            // A level with neither limit shows nolimitPanel if one is assigned, and logs a warning
            // either way.
            if (nolimitPanel != null)
            {
                NGUITools.SetActive(nolimitPanel, true);
            }
            Debug.LogWarning("No limits!");
        }

        // Newly shown panels get current values at once, without waiting for the next external
        // Sync.
        Sync();
    }

    public void Sync()
    {
        // Uses the same rules as SetWinCondition, so only visible panels are refreshed. None
        // matches no case and refreshes no goal panel.
        switch (winCondition)
        {
            case WinCondition.Scores:
                scoresPanel.Sync();
                break;
            case WinCondition.DestroyTargetItems:
                destroyTargetItemsPanel.Sync();
                break;
            case WinCondition.DestroyAllJelly:
                destroyAllJellyPanel.Sync();
                break;
            case WinCondition.DestroyAllChocolate:
                destroyAllChocolatePanel.Sync();
                break;
            case WinCondition.DestroyAllMovingJelly:
                destroyAllMovingJellyPanel.Sync();
                break;
            case WinCondition.CollectTargetItems:
                collectTargetItemsPanel.Sync();
                break;
            case WinCondition.ShowTargetItems:
                showTargetItemsPanel.Sync();
                break;
        }
        
        if (The.level.IsMoveLimit && The.level.IsTimeLimit)
        {
            timeMovesPanel.Sync();
        }
        else if (The.level.IsMoveLimit)
        {
            movesPanel.Sync();
        }
        else if (The.level.IsTimeLimit)
        {
            timePanel.Sync();
        }
        
        // The score panel is refreshed on every Sync, whatever the condition or limits.
        MyScorePanel.Sync();
    }
    
    /// <summary>
    /// Show user target items that he must collect to win the game.
    /// </summary>
    public void ShowObjectives()
    {
        MissionPopup.ShowPopup(The.level, null);
    }

    /// <summary>
    /// These callbacks are empty, so none of these events changes this GUI.
    /// </summary>
    public void OnLoginFailed(string message)
    {
    }

    public void OnConnectionFailed(string errorMessage)
    {
    }

    public void OnAuthorizationSuccessSaveReady()
    {
    }

    public void OnRubiesChanged()
    {
    }

    public void OnLoadFromBackup()
    {
    }

    public void OnFriendsReceived()
    {
    }

    public void OnPaymentSystemInit()
    {
    }

    public List<GameObject> rocketStars = new List<GameObject>();

    /// <summary>
    /// Below 30 stars, a new child of the instance is created. At the cap, the oldest entry is
    /// recycled even if it is still showing, and moved to the end so the next reuse takes the next
    /// oldest.
    /// </summary>
    GameObject GetRocketStar()
    {
        int poolSize = 30;
        if (rocketStars.Count < poolSize)
        {
            GameObject star = NGUITools.AddChild(instance.gameObject, instance.starPrefab);
            rocketStars.Add(star);
            NGUITools.SetActive(star, true);
            return star;
        }
        else
        {
            GameObject star = rocketStars[0];
            rocketStars.Remove(star);
            rocketStars.Add(star);
            NGUITools.SetActive(star, true);
            return star;
        }
    }

    /// <summary>
    /// The block count is doubled, so 3 blocks send 6 stars, each flying for 0.8 seconds from the
    /// candy's screen position to starTarget. Each star on finishing hides itself, pulses the
    /// target and calls action, so action runs once per star: 6 times here. With no instance,
    /// nothing is shown and action never runs.
    /// </summary>
    public static void AnimateStar(int blocks, CandyObject candy, Action action)
    {
        blocks *= 2;
        if (instance != null)
        {
            for (int i = 0; i < blocks; i++) {
                GameObject star = instance.GetRocketStar();
                TweenRoundedFly t = TweenRoundedFly.Begin(star, 0.8f, GuiBase.GetRelativeToRootPosition(instance.starTarget.transform));
                Vector2 pos = GuiBase.GetUIPositionFromCameraWorldPosition(candy.transform.position);

                t.from = pos;
                // The flight uses scaled time, so a time scale of zero holds the stars in place.
                t.ignoreTimeScale = false;
                // Set, unlike Add, leaves a single finish handler on the tween. The lambda
                // captures this iteration's star.
                EventDelegate.Set(t.onFinished, () => {
                    NGUITools.SetActive(star, false);
                    UIUtils.AnimateGhost(instance.starTarget, 2.0f, 0.5f, null, null);
                    if (action != null)
                    {
                        action();
                    }
                });
            }
        }
    }
}
