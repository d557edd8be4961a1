/// <summary>
/// Cell content for plain candies: it can always move, ignores kill, neighbour and clear events,
/// and reports zero for both estimated scores.
/// </summary>
public class NormalContent : CellContent{
    #region Methods

	public NormalContent(){
		
	}
	
	public override void OnCandyKilled() {
    }

    public override bool CanMove() {
	    return true;
    }
	
    public override void OnNeighbourKilled() {
    }

    public override void ClearContent() {
    }

    public override int GetEstimatedScore() {
        return 0;
    }
	
    public override int GetNeighbourEstimatedScore() {
        return 0;
    }
	
    #endregion
}
