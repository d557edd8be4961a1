/// <summary>
/// Adds a stored color to the base color candy: the color is set before ManualStart runs, drives
/// the burn check, and activation by another piece needs an activatable state and the same color.
/// </summary>
public abstract class ColorCandy : BaseColorCandy
{
	internal ColorKind Color;
	public void ManualStart(Cell cell, ColorKind color)
	{
		Color = color;
		ManualStart(cell);
	}
	public override void CheckBurnPrivate(bool forced)
	{
		CheckBurnPrivateWithColor(Color, forced);
	}
	public override ColorKind GetColor()
	{
		return Color;
	}
	public override bool CanBeActivatedInternal(CandyObject origin)
	{
		return CanBeActivated() &&
			FitColor(origin.GetColor());
	}
	public override bool FitColor(ColorKind checkColor)
	{
		return
			!killed &&
			!needToKill &&
			(Color == checkColor);
	}
}
