/*
 * Models one board cell: its place, the piece on it, its own copy of the layout config, and its
 * content. When its piece is killed, the content reacts. A layer that is not Normal adds score,
 * steps down, updates its sprite and makes GameLogic recount the layers.
 */
using UnityEngine;

/// <summary>
/// A place on the board; its layer (jelly, chocolate) loses a step when a piece on it is killed.
/// </summary>
public class Cell
{
    public int column;
    public int row;
    public Vector3 localPosition;
    public CandyObject candy;
    public CellConfig cellConfig;
    public bool collector;
    public CellContent content = new NormalContent();
    /// <summary>
    /// The next cell below (holes skipped).
    /// </summary>
    public Cell Down;
    internal bool generator;
    internal UISprite sprite;

    public Cell(int x, int y, CellConfig config, Vector3 position)
    {
        column = x;
        row = y;
        // Cloned so that stepping the layer down leaves the level's own layout unchanged for later
        // plays.
        cellConfig = config.Clone();
        collector = config.collector;
        localPosition = position;
    }

    public bool CanMove()
    {
        return cellConfig.isAvalable && content.CanMove();
    }

    public bool IsVisible()
    {
        return cellConfig.isAvalable;
    }

    public bool CanGenerate()
    {
        return generator;
    }

    public void OnCandyKilled()
    {
        content.OnCandyKilled();
        var kind = cellConfig.cellKind;
        if (kind == CellKind.Normal)
        {
            return;
        }
        // Scored by the layer's kind before it changes, at the killed piece's position, so candy
        // must still be set here.
        The.gameLogic.AddScoreNoMult(ScoresSetup.GetContentScores(kind), candy.gameObject, ColorKind.Random);
        // Jelly2 to Jelly4 drop to the kind just below them in enum order. Every other kind
        // becomes Normal in one step.
        cellConfig.cellKind = kind >= CellKind.Jelly2 && kind <= CellKind.Jelly4 ? kind - 1 : CellKind.Normal;
        UpdateSprite();
        The.gameLogic.CountLayers();
    }

    internal void UpdateSprite()
    {
        // Collector cells add the suffix "Collector" to the layer's sprite name.
        sprite.spriteName = GameLogic.GetSpriteCell(cellConfig.cellKind, ColorKind.Random) + (collector ? "Collector" : "");
    }

    public override string ToString()
    {
        return column + "x" + row;
    }
}
