/// <summary>
/// What the player must have for a campaign to open past its required campaigns: Stars in total.
/// </summary>
public class LevelRequirements {
	public int Stars;

	public bool Fits(Campaign campaign) {
		return ProgressLogic.GetTotalStars() >= Stars;
	}
}
