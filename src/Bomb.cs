/// <summary>
/// A colorless bomb that hits all eight surrounding cells once. A neighbouring bomb is activated at
/// once, so bombs chain. Any other candy is queued through ScheduleActivation. The bomb then kills
/// itself, with a dynamite sound played in KillEffect.
/// </summary>
public class Bomb : CandyObject
{
    private bool activated;

    public override ItemKind GetKind()
    {
        return ItemKind.Bomb;
    }

    public override ColorKind GetColor()
    {
        return ColorKind.Random;
    }

    public override void ActivateOne()
    {
        // The flag stops a second blast when a chain of neighbouring bombs activates this bomb
        // again before it is gone.
        if (activated) return;
        activated = true;

        foreach (GameLogic.XY displacement in GameLogic.Neighbours8)
        {
            // Cells off the board come back null and are skipped, so bombs on edges and corners
            // hit fewer neighbours.
            Cell neighbourCell = The.gameLogic.GetCell(Cell.column + displacement.x, Cell.row + displacement.y);
            CandyObject neighbourCandy;
            if (neighbourCell != null && (neighbourCandy = neighbourCell.candy) != null)
            {
                if (neighbourCandy is Bomb)
                {
                    neighbourCandy.Activate(1, BurnKind.Splash, 0, 0);
                }
                else
                {
                    The.gameLogic.ScheduleActivation(neighbourCandy);
                }
            }
        }

        Kill(true);
    }

    public override bool CanBeActivatedInternal()
    {
        return true;
    }
    
    protected override void KillEffect()
    {
        SoundUtils.PlaySound(SoundFxManager.instance.BombDynamite, 1f);
        base.KillEffect();
    }
}
