/// <summary>
/// Base for candies that answer a color test. When activated, it adds score only if scores is true,
/// then kills itself, passing true to Kill only for a Direct burn.
/// </summary>
public abstract class BaseColorCandy : CandyObject
{

    public abstract bool FitColor(ColorKind checkColor);

    protected override System.Collections.IEnumerator ActivateCoroutine(bool scores, BurnKind burnKind, int pathLength, int index, int x2count)
    {
        if (scores)
        {
            AddScore(burnKind, pathLength, index, x2count);
        }

        Kill(burnKind == BurnKind.Direct);
        yield break;
    }
    
    protected void CheckBurnPrivateWithColor(ColorKind color, bool forced)
    {

    }
}
