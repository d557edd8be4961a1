/// <summary>
/// Used for inheritence for Ferr2DT_PathTerrain and Ferr2DT_PathCollider.
/// Doesn't really need to be it's own thing, right now the path object only has one script (a method master script per se)
/// but it will eventually needs more.
/// </summary>
public interface Ferr2D_IPath
{
	/// <summary>
	/// If false, it will instead recreate the one it has,
	/// if true then it'll regenerate the entire thing
	/// (what it is saves you from having to recreate the path)
	/// </summary>
	void RecreatePath( bool aFullRebuild );
}
