/// <summary>
/// Stars in total that a campaign needs to open.
/// </summary>
public class LevelRequirements {
	public int Stars;

	public bool Fits(Campaign campaign) {
		return ProgressLogic.GetTotalStars() >= Stars;
	}
}
