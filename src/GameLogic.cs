/*
 * Runs one level. Start builds the cell grid from the level config, links each column's visible
 * cells from top to bottom, places the starting pieces and counts the layers. Each Update advances
 * the clock, fires scheduled activations and lets pieces fall one step. Only on a settled board
 * with no held path does it check win, loss, the no-move timer and the hint timer. Touch handlers
 * build a path of adjacent matching pieces, and release burns it as one move. Targets count down
 * during play and get their start values back when the level ends or is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a level: the board, paths, falling, refill, score, goals and limits, boosters.
/// </summary>
public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// A column/row offset on the grid.
    /// </summary>
    public struct XY
    {
        public int x, y;

        public XY(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// All eight surrounding offsets, used by the hint search. Neighbours4 holds only the four side
    /// offsets and is used for neighbour kills.
    /// </summary>
    public static readonly XY[] Neighbours8 =
    {
        new XY(-1, -1), new XY(0, -1), new XY(1, -1), new XY(-1, 0), new XY(1, 0), new XY(-1, 1), new XY(0, 1), new XY(1, 1)
    };

    static readonly XY[] Neighbours4 = { new XY(0, -1), new XY(-1, 0), new XY(1, 0), new XY(0, 1) };

    /// <summary>
    /// AddMoves raises MoveLimit by 5, AddTime adds 30 to TimeLimit (counted in seconds of
    /// passedTime), and TimeFreeze stops the clock for 10 seconds.
    /// </summary>
    const int BoosterMoves = 5;
    const int BoosterTime = 30;
    const float FreezeTime = 10f;
    /// <summary>
    /// HintDelay and NoMovesDelay are seconds counted only on settled frames. They delay the hint
    /// and the loss for having no possible move.
    /// </summary>
    const float HintDelay = 5f;
    const float NoMovesDelay = 3f;

    public Transform Board;
    internal Cell[,] cells;
    public pint score;
    public float passedTime;
    public float TimeLimit;
    public int passedMoves;
    public int MoveLimit;
    public int totalNoOfJellies;
    public int TotalNoOfChocolate;
    public int totalNoOfMovingJellies;
    /// <summary>
    /// Stars gathered toward the next refill booster (ScoresSetup.RefillSpell).
    /// </summary>
    public int stars;
    /// <summary>
    /// Set by Win and Lose. It stops Update and touches, and it makes a second Lose call do
    /// nothing.
    /// </summary>
    internal bool ended;
    /// <summary>
    /// A booster waiting for the next touched piece; None when nothing is pending.
    /// </summary>
    internal SpellKind pendingSpell;
    float freezeTime;
    /// <summary>
    /// Stays false until Start has laid out the board, so ShowTargetItems targets count only pieces
    /// created after that.
    /// </summary>
    bool built;
    bool ready;
    /// <summary>
    /// These are counters, not flags: each Lock, LockFall or BlockInput must be matched by its
    /// release. The state clears only when every holder has let go.
    /// </summary>
    int locks;
    int fallLocks;
    int inputLocks;
    /// <summary>
    /// Grows on settled frames with no piece that can be activated. Only ResetLoseTimer clears it.
    /// </summary>
    float loseTimer;
    float hintTimer;
    List<int> startCounts = new List<int>();
    readonly List<CandyObject> candies = new List<CandyObject>();
    readonly List<CandyObject> path = new List<CandyObject>();
    readonly List<CandyObject> hint = new List<CandyObject>();
    /// <summary>
    /// Pieces to activate as a splash once the board is unlocked.
    /// </summary>
    readonly List<CandyObject> scheduled = new List<CandyObject>();
    /// <summary>
    /// Per-column queues of items that the top cell spawns, in order, before it falls back to
    /// random normal pieces.
    /// </summary>
    readonly Dictionary<int, Queue<ItemCount>> generated = new Dictionary<int, Queue<ItemCount>>();

    void Awake()
    {
        The.gameLogic = this;
        // Takes the level chosen for this scene before Start reads The.level.
        The.level = The.nextLevel;
    }

    void OnDestroy()
    {
        ResetTargets();
    }

    /// <summary>
    /// The targets count down in play; they get their start values back when the level ends.
    /// </summary>
    void ResetTargets()
    {
        for (var i = 0; i < startCounts.Count; i++)
        {
            // Index i pairs with the count captured in Start. Before Start the list is empty, so
            // nothing is reset.
            The.level.TargetCandies[i].Count = startCounts[i];
        }
    }

    void Start()
    {
        var level = The.level;
        MoveLimit = level.MoveLimit;
        TimeLimit = level.TimeLimit;
        startCounts = level.TargetCandies.ConvertAll(t => t.Count);
        int columns = level.numberOfColumns, rows = level.numberOfRows;
        cells = new Cell[columns, rows];
        for (var x = 0; x < columns; x++)
        {
            for (var y = 0; y < rows; y++)
            {
                // Centres the grid: with 5 columns, x = 0 sits at -2 and x = 4 at 2. Rows grow
                // downward, so row 0 is on top. The layout is read as rows[y].cells[x].
                var cell = cells[x, y] = new Cell(x, y, level.rows[y].cells[x], new Vector3(x - (columns - 1) / 2f, (rows - 1) / 2f - y));
                if (cell.IsVisible())
                {
                    cell.sprite = NGUITools.AddChild(Board.gameObject, GamePrefabs.instance.cell.gameObject).GetComponent<UISprite>();
                    cell.sprite.name = "Cell " + cell;
                    cell.sprite.transform.localPosition = cell.localPosition;
                    cell.UpdateSprite();
                }
            }
        }
        for (var x = 0; x < columns; x++)
        {
            // Going down each column, the first visible cell becomes the generator, and each
            // visible cell points Down to the next visible one. For example, with rows 0 and 2
            // visible and row 1 hidden, row 0 generates and its Down is row 2.
            Cell above = null;
            for (var y = 0; y < rows; y++)
            {
                if (cells[x, y].IsVisible())
                {
                    cells[x, y].generator = above == null;
                    if (above != null) { above.Down = cells[x, y]; }
                    above = cells[x, y];
                }
            }
        }
        foreach (var cell in cells)
        {
            if (cell.IsVisible() && cell.cellConfig.startItem != ItemKind.None)
            {
                // Starting pieces are placed on their cells without the drop-in offset.
                Spawn(cell, cell.cellConfig.startItem, cell.cellConfig.startColor, false);
            }
        }
        // Corners use columns/2 rather than (columns-1)/2, so corner (x, y) sits half a cell left
        // of and above the centre of cell (x, y).
        GamePrefabs.instance.corners.FillCorners(columns, rows, (x, y) => GetCell(x, y) != null && GetCell(x, y).IsVisible(),
            (x, y, corner) => NGUITools.AddChild(Board.gameObject, corner).transform.localPosition = new Vector3(x - columns / 2f, rows / 2f - y));
        built = true;
        CountLayers();
        GameGuiJelly.instance.SetWinCondition(level.WinCondition);
        BoosterButton.SetBoosterProgress(ScoresSetup.RefillSpell, 0);
        SoundUtils.PlaySound(SoundFxManager.instance.StartGame);
    }

    void Update()
    {
        if (ended) { return; }
        // A freeze pauses the clock. Otherwise time counts only on time-limit levels.
        if (freezeTime > 0) { freezeTime -= Time.deltaTime; }
        else if (The.level.IsTimeLimit) { passedTime += Time.deltaTime; }
        if (scheduled.Count > 0 && IsUnlocked())
        {
            // Copied before clearing, so activations that schedule more pieces queue them for a
            // later frame instead of changing this loop.
            var activate = scheduled.ToArray();
            scheduled.Clear();
            foreach (var candy in activate)
            {
                // Skips pieces that were destroyed or killed after being scheduled.
                if (candy != null && !candy.killed) { candy.Activate(1, BurnKind.Splash, 0, 0); }
            }
        }
        // Falling runs only while nothing is locked. A true result means pieces are still
        // settling.
        var moved = IsUnlocked() && fallLocks == 0 && Fall();
        // The board is ready only when every placed piece is idle and cannot fall any further.
        ready = !moved && IsUnlocked() && fallLocks == 0 && scheduled.Count == 0 &&
            candies.TrueForAll(c => c.Cell == null || c.IsUnlockedAndReadyOnProgress() && !c.CanPossiblyFallDown());
        GameGuiJelly.instance.Sync();
        // A held path or a moving board resets the hint timer and skips the end checks, so no win
        // or loss is decided during a cascade or a drag.
        if (!ready || path.Count > 0)
        {
            hintTimer = 0;
            return;
        }
        // The goal is checked first, so reaching it on the last move or in the last second wins.
        if (IsGoalReached()) { Win(); }
        else if (IsMovesOut()) { Lose(LostCondition.MovesOut, null); }
        else if (IsTimeOut()) { Lose(LostCondition.TimeOut, null); }
        else if (!candies.Exists(c => c.Cell != null && c.CanBeActivated()) && (loseTimer += Time.deltaTime) > NoMovesDelay)
        {
            // Reached after more than 3 settled seconds in total with no piece that can be
            // activated.
            Lose(LostCondition.NoPossibleMoves, null);
        }
        else if ((hintTimer += Time.deltaTime) > HintDelay && hint.Count == 0) { ShowHint(); }
    }

    /// <summary>
    /// One step: empty top cells get a new piece (scheduled items first), then each settled piece
    /// falls one cell or slides left.
    /// </summary>
    bool Fall()
    {
        var moved = false;
        foreach (var cell in cells)
        {
            // A generator gets a new piece only when it is empty and its content allows movement.
            if (cell.generator && cell.candy == null && cell.CanMove())
            {
                Queue<ItemCount> queue;
                // An item queued for this column comes first, in the order it was queued.
                if (generated.TryGetValue(cell.column, out queue) && queue.Count > 0)
                {
                    var item = queue.Dequeue();
                    Spawn(cell, item.ItemKind, item.Color, true);
                }
                else { Spawn(cell, ItemKind.Normal, ColorKind.Random, true); }
                moved = true;
            }
        }
        // Goes from the bottom row up, so a piece moving down lands in a row already handled and
        // moves at most one cell per step.
        for (var y = cells.GetLength(1) - 1; y >= 0; y--)
        {
            for (var x = 0; x < cells.GetLength(0); x++)
            {
                var candy = cells[x, y].candy;
                // Pieces still animating are left until they report Ready.
                if (candy == null || !candy.Ready) { continue; }
                if (candy.CanFallDown()) { candy.CheckFallDown(); }
                else if (candy.CanMoveLeft(true)) { candy.MoveLeft(); }
                else { continue; }
                // The name is updated after each move, so its cell prefix stays current.
                Rename(candy);
                moved = true;
            }
        }
        return moved;
    }

    void Spawn(Cell cell, ItemKind kind, ColorKind color, bool fromAbove)
    {
        var candy = NGUITools.AddChild(Board.gameObject, GamePrefabs.instance.GetPiece(kind).gameObject).GetComponent<CandyObject>();
        // A piece from above starts one unit (one cell) higher and drops into its cell.
        candy.transform.localPosition = cell.localPosition + (fromAbove ? Vector3.up : Vector3.zero);
        if (color == ColorKind.Random && (candy is ColorCandy || candy is Balloon || candy.GetType() == typeof(HarvestCandy)))
        {
            // Rolls a colour from 1 to colors: with colors = 4, Random.Range(1, 5) gives 1 to 4,
            // since the int upper bound is exclusive. Only ColorCandy, Balloon and exact
            // HarvestCandy get a colour rolled.
            color = (ColorKind)Random.Range(1, The.level.colors + 1);
        }
        // Each piece type has its own ManualStart; the checks run in this order and the first
        // match is used.
        if (candy is ColorCandy) { ((ColorCandy)candy).ManualStart(cell, color); }
        else if (candy is HarvestCandy) { ((HarvestCandy)candy).ManualStart(cell, color); }
        else if (candy is Balloon) { ((Balloon)candy).ManualStart(cell, color); }
        else if (candy is Obstacle) { ((Obstacle)candy).ManualStart(cell, color); }
        else if (candy is StaticObstacle) { ((StaticObstacle)candy).ManualStart(cell, color); }
        else { candy.ManualStart(cell); }
        // NormalX2 gets its x2 mark after it has started.
        if (kind == ItemKind.NormalX2) { candy.AddX2(); }
    }

    /// <summary>
    /// Keeps the "CxR" start of a piece's name on the cell it is in now.
    /// </summary>
    static void Rename(CandyObject candy) { candy.name = candy.Cell + candy.name.Substring(candy.name.IndexOf(' ')); }

    internal void CountLayers()
    {
        // All three counts are recomputed from scratch each time.
        totalNoOfJellies = TotalNoOfChocolate = totalNoOfMovingJellies = 0;
        foreach (var cell in cells)
        {
            var kind = cell.cellConfig.cellKind;
            if (!cell.IsVisible() || kind == CellKind.Normal) { continue; }
            // Chocolate and moving jelly have their own counts. Every other kind that is not
            // Normal counts as jelly.
            if (kind == CellKind.Chocolate) { TotalNoOfChocolate++; }
            else if (kind == CellKind.MovingJelly) { totalNoOfMovingJellies++; }
            else { totalNoOfJellies++; }
        }
    }

    public Cell GetCell(int x, int y)
    {
        // Returns null off the board, so callers check for null instead of bounds.
        if (x < 0 || y < 0 || x >= cells.GetLength(0) || y >= cells.GetLength(1)) { return null; }
        return cells[x, y];
    }

    public Cell GetDownCell(int x, int y)
    {
        var cell = GetCell(x, y);
        return cell == null ? null : cell.Down;
    }

    public List<CandyObject> GetVisibleCandies() { return candies.FindAll(c => c.Cell != null && c.Cell.IsVisible()); }
    public long GetLeaderboardScores() { return score; }
    public void Lock() { locks++; }
    public void Unlock() { locks--; }
    public void LockFall() { fallLocks++; }
    public void UnlockFall() { fallLocks--; }
    public void BlockInput() { inputLocks++; }
    public void UnblockInput() { inputLocks--; }
    public bool IsUnlocked() { return locks == 0; }

    /// <summary>
    /// True while the board is settled: nothing locked, falling, scheduled or moving.
    /// </summary>
    public bool IsReady() { return ready; }
    public void ResetLoseTimer() { loseTimer = 0; }

    public void OnCreateCandy(CandyObject candy)
    {
        candies.Add(candy);
        // ShowTargetItems counts pieces as they are created, DestroyTargetItems as they are
        // destroyed (below), and CollectTargetItems when harvested.
        if (built && The.level.WinCondition == WinCondition.ShowTargetItems) { CountDown(candy); }
    }

    public void OnDestroyCandy(CandyObject candy)
    {
        candies.Remove(candy);
        // The "-" prefix moves the name off the "CxR " pattern used to find pieces by cell.
        candy.name = "-" + candy.name;
        hint.Remove(candy);
        if (The.level.WinCondition == WinCondition.DestroyTargetItems) { CountDown(candy); }
    }

    public void OnHarvestCollected(CandyObject candy)
    {
        SoundUtils.PlaySound(SoundFxManager.instance.HarvestCollected);
        if (The.level.WinCondition == WinCondition.CollectTargetItems) { CountDown(candy); }
    }

    void CountDown(CandyObject candy)
    {
        // Only the first open target the piece fits goes down by one, so a piece counts toward at
        // most one target.
        var target = The.level.TargetCandies.Find(t => t.Count > 0 && candy.Fit(t));
        if (target != null) { target.Count--; }
    }

    public void AddScoreNoMult(int points, GameObject from, ColorKind color)
    {
        // Zero or negative points add nothing and show no text.
        if (points <= 0) { return; }
        score = score + points;
        var text = NGUITools.AddChild(GameGuiJelly.instance.gameObject, GamePrefabs.instance.textAnimation.gameObject).GetComponent<TextAnimation>();
        text.SetPosition(from.transform.position);
        text.SetColor((int)color);
        text.SetText(points.ToString(), true);
        text.StartAnimation();
        // The floating text removes itself when its animation ends.
        text.onFinished = () => Destroy(text.gameObject);
    }

    /// <summary>
    /// A burned piece sends stars to the booster bar; each star charges the refill booster.
    /// </summary>
    public void AddToBurned(Cell cell) { GameGuiJelly.AnimateStar(1, cell.candy, AddStar); }

    void AddStar()
    {
        // For example, with StarPerRefillSpell = 10, the tenth star grants one refill and resets
        // to 0. The bar shows the rest as a fraction, so 7 stars show 0.7.
        if (++stars >= ScoresSetup.StarPerRefillSpell)
        {
            stars = 0;
            GlobalLogic.AddBoosters(ScoresSetup.RefillSpell, 1);
            SoundUtils.PlaySound(SoundFxManager.instance.BoosterReady);
        }
        BoosterButton.SetBoosterProgress(ScoresSetup.RefillSpell, stars / (float)ScoresSetup.StarPerRefillSpell);
    }

    public void OnNeighbourKilled4(int x, int y)
    {
        foreach (var d in Neighbours4)
        {
            var cell = GetCell(x + d.x, y + d.y);
            if (cell != null)
            {
                // The cell's content reacts even when the cell has no piece.
                cell.content.OnNeighbourKilled();
                if (cell.candy != null) { cell.candy.OnNeighbourKilled(); }
            }
        }
    }

    public void ScheduleActivation(CandyObject candy) { scheduled.Add(candy); }

    public void ScheduleGenerator(int column, ItemCount item)
    {
        // A column's queue is created the first time something is scheduled for it.
        if (!generated.ContainsKey(column)) { generated[column] = new Queue<ItemCount>(); }
        generated[column].Enqueue(item);
    }

    /// <summary>
    /// Each limit applies only on levels that have that kind of limit.
    /// </summary>
    bool IsMovesOut() { return The.level.IsMoveLimit && passedMoves >= MoveLimit; }
    bool IsTimeOut() { return The.level.IsTimeLimit && passedTime >= TimeLimit; }

    bool IsGoalReached()
    {
        switch (The.level.WinCondition)
        {
            case WinCondition.Scores:
                return score >= The.level.TargetScore;
            case WinCondition.DestroyAllJelly:
                return totalNoOfJellies == 0;
            case WinCondition.DestroyAllChocolate:
                return TotalNoOfChocolate == 0;
            case WinCondition.DestroyAllMovingJelly:
                return totalNoOfMovingJellies == 0;
            default:
                // Every target-item condition is met once all target counts are at or below zero.
                return The.level.TargetCandies.TrueForAll(t => t.Count <= 0);
        }
    }

    /// <summary>
    /// Input stops after the end, while input is blocked, and once a limit is hit.
    /// </summary>
    bool CanTouch() { return !ended && inputLocks == 0 && !IsMovesOut() && !IsTimeOut(); }

    internal void OnTouchDown(CandyObject candy)
    {
        // Any touch clears the hint, even a rejected one.
        StopHint();
        if (!CanTouch() || candy.Cell == null) { return; }
        // A pending booster takes the touch instead of starting a path.
        if (pendingSpell != SpellKind.None) { CastOn(candy); }
        else if (!candy.CanBeActivatedOne() && !candy.CanBeActivated(candy)) { SoundUtils.PlaySound(SoundFxManager.instance.FailToMatch); }
        else if (candy.CanBeActivated() && candy.IsUnlockedAndReadyOnProgress())
        {
            path.Clear();
            Select(candy);
        }
    }

    internal void OnTouchOver(CandyObject candy)
    {
        if (path.Count == 0 || candy.Cell == null) { return; }
        var last = path[path.Count - 1];
        // Dragging back onto the previous piece undoes the last step of the path.
        if (path.Count > 1 && candy == path[path.Count - 2])
        {
            last.Selected = false;
            path.Remove(last);
        }
        else if (!path.Contains(candy) && Mathf.Abs(candy.Cell.column - last.Cell.column) <= 1 &&
            Mathf.Abs(candy.Cell.row - last.Cell.row) <= 1 && candy.CanBeActivated(path[0]) && candy.IsUnlockedAndReadyOnProgress())
        {
            Select(candy);
        }
    }

    void Select(CandyObject candy)
    {
        candy.Selected = true;
        path.Add(candy);
        // The clip index is capped: a path longer than the clip list uses the last clip.
        SoundFxManager.instance.PlayLineBurn(System.Math.Min(path.Count, SoundFxManager.instance.lineBurn.Count) - 1);
    }

    /// <summary>
    /// Release burns the path: one move, each piece activated with the path's length and x2 count.
    /// </summary>
    internal void OnTouchUp()
    {
        // Drops pieces that were killed or left the board during the drag.
        var burn = path.FindAll(c => c.Cell != null && !c.killed);
        path.Clear();
        if (burn.Count == 0) { return; }
        var x2count = 0;
        foreach (var candy in burn)
        {
            candy.Selected = false;
            x2count += candy.IsX2() ? 1 : 0;
        }
        // One move per release, whatever the path length.
        passedMoves++;
        for (var i = 0; i < burn.Count; i++)
        {
            // For example, a 4-piece path holding one x2 piece activates pieces 0 to 3 with count
            // 4, kind Direct and x2 count 1.
            burn[i].Activate(burn.Count, BurnKind.Direct, i, x2count);
        }
        // Iterates over a copy because AfterMove may add or remove pieces.
        foreach (var candy in candies.ToArray())
        {
            candy.AfterMove();
        }
        ResetLoseTimer();
    }

    /// <summary>
    /// Pulses the pieces of the group worth the most: what the player could join next.
    /// </summary>
    void ShowHint()
    {
        // From each piece that can be activated, the group grows over its eight neighbours that
        // match it. The value sums each member's own estimate, its cell content's estimate, and
        // the neighbour estimate of each cell joined. A strictly higher value wins, so ties keep
        // the earlier group, and an all-zero board shows no hint.
        var best = 0;
        foreach (var candy in candies)
        {
            if (candy.Cell == null || !candy.CanBeActivated()) { continue; }
            var group = new List<CandyObject> { candy };
            var value = 0;
            for (var i = 0; i < group.Count; i++)
            {
                var cell = group[i].Cell;
                value += group[i].GetObjectEstimatedScore() + cell.content.GetEstimatedScore();
                foreach (var d in Neighbours8)
                {
                    var next = GetCell(cell.column + d.x, cell.row + d.y);
                    if (next != null && next.candy != null && !group.Contains(next.candy) && next.candy.CanBeActivated(candy))
                    {
                        value += next.content.GetNeighbourEstimatedScore();
                        group.Add(next.candy);
                    }
                }
            }
            if (value > best)
            {
                best = value;
                hint.Clear();
                hint.AddRange(group);
            }
        }
        for (var i = 0; i < hint.Count; i++)
        {
            // Pieces pulse one after another, 0.1 seconds apart.
            hint[i].AnimateIn(0.1f * i);
        }
    }

    void StopHint()
    {
        foreach (var candy in hint)
        {
            candy.StopAnimating();
        }
        hint.Clear();
        hintTimer = 0;
    }

    /// <summary>
    /// Spends one booster and applies it; Killer and the rockets wait for the next touched piece.
    /// </summary>
    public void CastBooster(SpellKind spell)
    {
        switch (spell)
        {
            // Targeted boosters only wait here; the booster is spent in CastOn once a piece is
            // touched.
            case SpellKind.Killer:
            case SpellKind.Rocket:
            case SpellKind.CrossRocket:
                pendingSpell = spell;
                BoosterButton.SetBoosterState(spell, true);
                return;
            case SpellKind.AddMoves:
                MoveLimit += BoosterMoves;
                break;
            case SpellKind.AddTime:
                TimeLimit += BoosterTime;
                break;
            case SpellKind.TimeFreeze:
                freezeTime = FreezeTime;
                break;
            case SpellKind.AirBalloon:
                // Picks the colour of a random coloured piece. With none on the board nothing
                // happens, but the booster is still spent.
                var colored = candies.FindAll(c => c.Cell != null && c is ColorCandy);
                if (colored.Count > 0) { Balloon.ActivateCandiesWithColor(colored[Random.Range(0, colored.Count)].GetColor()); }
                break;
            case SpellKind.Key:
                Key.UnlockAllLocks();
                break;
            case SpellKind.MeshMaster:
                Shuffle();
                break;
        }
        // One booster is taken away after its effect is applied.
        Spend(spell);
    }

    public void UnCastBooster()
    {
        BoosterButton.SetBoosterState(pendingSpell, false);
        pendingSpell = SpellKind.None;
    }

    void Spend(SpellKind spell)
    {
        GlobalLogic.AddBoosters(spell, -1);
        SoundUtils.PlaySound(SoundFxManager.instance.UseBooster1);
    }

    void CastOn(CandyObject candy)
    {
        var spell = pendingSpell;
        // A Killer touched onto a piece it cannot kill stays pending for another touch.
        if (spell == SpellKind.Killer && !candy.CanBeKilledWithKiller()) { return; }
        // The pending state is cleared before the kills, so touches during them start no new cast.
        UnCastBooster();
        if (spell == SpellKind.Killer) { candy.Kill(true); }
        else
        {
            var rocket = NGUITools.AddChild(Board.gameObject, GamePrefabs.instance.rocket.gameObject);
            rocket.transform.localPosition = candy.Cell.localPosition;
            // The rocket effect removes itself after one second.
            Destroy(rocket, 1f);
            SoundUtils.PlaySound(SoundFxManager.instance.RocketLaunch);
            int x = candy.Cell.column, y = candy.Cell.row;
            foreach (var cell in cells)
            {
                // Because && binds tighter than ||, both rockets kill the touched row, and only
                // CrossRocket also kills the column.
                if (cell.candy != null && cell.candy.CanBeKilledWithKiller() &&
                    (cell.row == y || spell == SpellKind.CrossRocket && cell.column == x))
                {
                    cell.candy.Kill(true);
                }
            }
        }
        Spend(spell);
    }

    /// <summary>
    /// MeshMaster: the settled pieces that can move swap places at random.
    /// </summary>
    void Shuffle()
    {
        // Only settled, movable pieces whose progress is unlocked take part; every other piece
        // keeps its cell.
        var mixed = candies.FindAll(c => c.Cell != null && c.CanMove() && c.IsUnlockedAndReadyOnProgress());
        var places = mixed.ConvertAll(c => c.Cell);
        // All chosen pieces leave their cells first, so no two pieces end on one cell.
        mixed.ForEach(c => c.ClearCell());
        for (var i = 0; i < mixed.Count; i++)
        {
            // A Fisher–Yates pass: piece i takes a random place from the unused ones, and the
            // unused place in slot j moves into slot i.
            var j = Random.Range(i, places.Count);
            var place = places[j];
            places[j] = places[i];
            mixed[i].SetCell(place, null, false, true);
            Rename(mixed[i]);
        }
    }

    void Win()
    {
        // Set first, so Update and touches stop at once.
        ended = true;
        ResetTargets();
        SoundUtils.PlaySound(SoundFxManager.instance.WinGame);
        // Each unused move adds SugarChashMove points: with a limit of 20 and 15 moves used, five
        // bonuses are added. With no moves left, none are added.
        for (var left = MoveLimit - passedMoves; left > 0; left--)
        {
            AddScoreNoMult(ScoresSetup.SugarChashMove, gameObject, ColorKind.Random);
            SoundUtils.PlaySound(SoundFxManager.instance.MovesBonus);
        }
        // Levels outside a campaign record no progress and publish no score.
        if (The.level.Campaign != Campaign.None)
        {
            ProgressLogic.SetLevelCompleted(The.level.Campaign, The.level.Index, score);
            if (Integration.EnabledLeaderboards())
            {
                LeaderboardAchievementService.PublishScore(The.level.Campaign.ToString(), The.level.Index, ProgressLogic.GetLeaderboardScore());
                if (ProgressLogic.IsCampaignCompleted(The.level.Campaign)) { Integration.ReportCampaignCompleted(The.level.Campaign); }
            }
        }
        ScenesLogic.NextLevel();
    }

    public void Lose(LostCondition reason, CandyObject cause)
    {
        // Only the first end counts: a win or an earlier loss makes this return.
        if (ended) { return; }
        ended = true;
        ResetTargets();
        Debug.Log("Level lost: " + reason);
        SoundUtils.PlaySound(SoundFxManager.instance.LoseGame);
        if (The.level.Campaign != Campaign.None)
        {
            // The failure is counted and saved only for campaign levels.
            ProgressLogic.GetLevelProgress(The.level.Campaign, The.level.Index).TimesFailed++;
            Saves.SaveProgress();
        }
        ScenesLogic.Replay();
    }

    /// <summary>
    /// The HUD's quit button.
    /// </summary>
    public void Quit() { QuitMissionPopup.ShowPopup(The.level); }
    /// <summary>
    /// Sprite names: the kind, then the colour unless it is Random, e.g. "NormalRed1", "Bomb".
    /// </summary>
    public static string GetSprite(ItemKind item, ColorKind color) { return SpriteName(item, color); }
    public static string GetSpriteCell(CellKind cellKind, ColorKind color) { return SpriteName(cellKind, color); }
    /// <summary>
    /// Shared by items and cells, since any kind is formatted with ToString.
    /// </summary>
    static string SpriteName(object kind, ColorKind color) { return kind + (color == ColorKind.Random ? "" : color.ToString()); }
}
