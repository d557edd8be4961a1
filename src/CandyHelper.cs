/*
 * Static checks on item kinds: which kinds carry a color, how many cells a kind covers, and
 * whether a generated item matches a requested kind and color.
 */
using System;

internal class CandyHelper
{
	public static bool HasColor(ItemKind itemKind)
	{
		return
			itemKind == ItemKind.Normal ||
			itemKind == ItemKind.Bomb ||
			itemKind == ItemKind.Harvest;
	}
	/// <summary>
	/// Every kind gets a 1x1 footprint whatever itemKind is, so IsMultiCellCandy always returns
	/// false.
	/// </summary>
	public static void GetCandyDimensions(ItemKind itemKind, out int width, out int height)
	{
		width = 1;
		height = 1;
	}
	public static bool IsMultiCellCandy(ItemKind itemKind)
	{
		int width;
		int height;
		GetCandyDimensions(itemKind, out width, out height);
		return width > 1 || height > 1;
	}
	/// <summary>
	/// A Normal request also accepts a NormalX2 start item, and a Random request color accepts any
	/// start color.
	/// </summary>
	public static bool Fit(ItemCount item, ItemKind startItem, ColorKind startColor)
	{
		return (startItem == item.ItemKind ||
			(item.ItemKind == ItemKind.Normal &&
			startItem == ItemKind.NormalX2)) &&
			(item.Color == ColorKind.Random ||
			startColor == item.Color);
	}
}
