/*
 * Renders one cell of a level layout as small UI sprites. SetConfig shows or hides the whole cell
 * by availability, then picks the block sprite from the cell kind, the item sprite from the start
 * item and color, and toggles the cage. SetPosition places it on a grid.
 */
using UnityEngine;

public class CellConfigSprite  : MonoBehaviour
{
    public UISprite block;
    public UISprite collector;
    public UISprite item;
    public UISprite cage;

    /// <summary>
    /// Grid step in local units; SetPosition multiplies it by the cell coordinates, so cell (3, 2)
    /// sits at (78, -52) with a 0.33 scale.
    /// </summary>
    public const int CellSize = 26;
    public const float CellScale = 0.33f;
    internal CellConfig cellConfig;

    private void Awake()
    {
    }

    public void SetConfig(CellConfig newcellConfig)
    {
        cellConfig = newcellConfig;
        if (cellConfig.isAvalable)
        {
            NGUITools.SetActive(gameObject, true);
            // Cell kinds not listed leave the block sprite unchanged from whatever it showed
            // before.
            switch (cellConfig.cellKind)
            {
                case CellKind.Normal:
                    block.spriteName = "Block";
                    break;
                case CellKind.Jelly:
                    block.spriteName = "Jelly";
                    break;
                case CellKind.Jelly2:
                    block.spriteName = "Jelly2";
                    break;
                case CellKind.Jelly3:
                    block.spriteName = "Jelly3";
                    break;
                case CellKind.Jelly4:
                    block.spriteName = "Jelly4";
                    break;
                case CellKind.Chocolate:
                    block.spriteName = "Chocolate";
                    break;
            }
            // The item is shown first, then hidden for no item or a plain normal-colored item,
            // leaving only special items visible.
            NGUITools.SetActive(item.gameObject, true);
            item.spriteName = GameLogic.GetSprite(cellConfig.startItem, cellConfig.startColor);
            switch (cellConfig.startItem)
            {
                case ItemKind.None:
                    NGUITools.SetActive(item.gameObject, false);
                    break;
                case ItemKind.Normal:
                    if (cellConfig.startColor == ColorKind.Normal)
                    {
                        NGUITools.SetActive(item.gameObject, false);
                    }
                    break;
            }

            NGUITools.SetActive(cage.gameObject, cellConfig.cage);
        }
        else
        {
            NGUITools.SetActive(gameObject, false);
        }
    }

    public void SetPosition(int x, int y)
    {
        // Y is negated so row numbers grow downward on screen.
        transform.localPosition = new Vector2(CellSize * x, -CellSize * y);
        transform.localScale = Vector3.one * CellScale;
    }
}
