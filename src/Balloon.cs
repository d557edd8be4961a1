/// <summary>
/// A board item with a set color. When it is activated on its own through ActivateOne, it plays a
/// sound, splash-activates every visible color candy that accepts its color, and then removes
/// itself. Its coroutine and its burn check do nothing, so ActivateOne is the only path that has an
/// effect.
/// </summary>
public class Balloon : CandyObject
{

    ColorKind color;

    public void ManualStart(Cell cell, ColorKind color)
    {
        this.color = color;
        ManualStart(cell);
    }

    protected override System.Collections.IEnumerator ActivateCoroutine(bool scores, BurnKind burnKind, int pathLength, int index, int x2count)
    {
        yield break;
    }

    public override void CheckBurnPrivate(bool forced)
    {
        return;
    }

    public override ItemKind GetKind()
    {
        return ItemKind.Balloon;
    }

    public override ColorKind GetColor()
    {
        return color;
    }

    public override bool CanBeActivatedInternal(CandyObject origin)
    {
        // The balloon accepts an activation only when it is its own origin, so any other candy
        // passed as origin gets false.
        return this == origin;
    }

    public override void ActivateOne()
    {
        ActivateCandiesWithColor(GetColor());
        Kill(false);
    }

    /// <summary>
    /// Scans every cell of the grid, with both sizes taken from GetLength. It skips hidden cells
    /// and any candy that does not derive from BaseColorCandy, so balloons and bombs on the board
    /// are left untouched.
    /// </summary>
    public static void ActivateCandiesWithColor(ColorKind checkColor)
    {
        SoundUtils.PlaySound(SoundFxManager.instance.AirBallonBomb, 1f);
        Cell curCell;
        Cell[,] cells = The.gameLogic.cells;
        int n = cells.GetLength(0);
        int m = cells.GetLength(1);
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < m; j++)
            {
                curCell = cells[i, j];
                if (curCell.IsVisible())
                {
                    BaseColorCandy candy = curCell.candy as BaseColorCandy;
                    if (candy != null && candy.FitColor(checkColor))
                    {
                        // BaseColorCandy's coroutine treats a Splash burn as not Direct, so each
                        // matched candy ends with Kill(false).
                        candy.Activate(1, BurnKind.Splash, 0, 0);
                    }
                }
            }
        }
    }
    public override bool CanBeActivatedInternal()
    {
        return true;
    }
}
