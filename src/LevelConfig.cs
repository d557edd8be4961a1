/*
 * Converts a level between its fields and a plain-text form. Serialize writes key=value header
 * lines, then one line per board row, using Token for each cell. Deserialize reads the same text
 * back through Parse into an existing instance. Items and ItemLetters are parallel tables that map
 * item kinds to single letters both ways, while a letter's position in LayerLetters gives the cell
 * kind. The class also gives star score thresholds, the limit checks and target matching.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level: layout, goal and limits. Text form: "key=value" lines, then a line per row, a token per
/// cell: "." off the board, else an item letter, colour digit, layer letter, "#" cage, "@" collector.
/// </summary>
public class LevelConfig : MonoBehaviour
{
    /// <summary>
    /// Letter at position i stands for Items[i]: 'B' at 3 is Bomb, 'X' at 12 is NormalX2.
    /// </summary>
    const string ItemLetters = "-NHBEPADOLKSXG";
    /// <summary>
    /// A letter's index is cast to CellKind, so 'c' at 5 gives CellKind 5.
    /// </summary>
    const string LayerLetters = " jklmc v";
    static readonly ItemKind[] Items =
    {
        ItemKind.None, ItemKind.Normal, ItemKind.Harvest, ItemKind.Bomb, ItemKind.EmptyCage, ItemKind.PetBox,
        ItemKind.Balloon, ItemKind.Diamond, ItemKind.Obstacle, ItemKind.Lock, ItemKind.Key,
        ItemKind.StaticObstacle, ItemKind.NormalX2, ItemKind.Spring
    };

    public string id = string.Empty;
    public string author = string.Empty;
    public string description = string.Empty;
    public string Name = string.Empty;
    public Campaign Campaign;
    public int Index;
    public int numberOfColumns;
    public int numberOfRows;
    public CellConfigRow[] rows = new CellConfigRow[0];
    public WinCondition WinCondition = WinCondition.Scores;
    public List<ItemCount> TargetCandies = new List<ItemCount>();
    public int TargetScore;
    public int MoveLimit;
    public int TimeLimit;
    /// <summary>
    /// How many colours the random pieces take.
    /// </summary>
    public int colors = 5;

    public int IndexTotal
    {
        get { return CampaignLevelIndex.GetLevelNumber(this); }
    }

    public int MaxSize
    {
        get { return Math.Max(numberOfColumns, numberOfRows); }
    }

    public bool IsMoveLimit
    {
        get { return MoveLimit > 0; }
    }

    public bool IsTimeLimit
    {
        get { return TimeLimit > 0; }
    }

    /// <summary>
    /// 1 star at TargetScore, 2 at 1.5 times, 3 at twice.
    /// </summary>
    public int GetNeededScoreFor(int stars)
    {
        // Integer maths: TargetScore 1000 gives 1000, 1500 and 2000 for 1, 2 and 3 stars; 1001
        // with 2 stars gives 3003 / 2 = 1501.
        return TargetScore * (stars + 1) / 2;
    }

    public Race GetRace()
    {
        return Race.None;
    }

    public int GetScene()
    {
        return 2;
    }

    public string GetShortTargetText()
    {
        var targets = TargetCandies.ConvertAll(t => t.Count + " " + GameLogic.GetSprite(t.ItemKind, t.Color));
        return string.Format(Localization.Get("Goal" + WinCondition), TargetScore, string.Join(", ", targets));
    }

    /// <summary>
    /// True when the candy fits a target (of the given list, else of this level) still open.
    /// </summary>
    public bool FitTarget(CandyObject candy, List<ItemCount> targets)
    {
        // A null list falls back to the level's own targets; entries whose Count has reached zero
        // no longer match.
        return (targets ?? TargetCandies).Exists(t => t.Count > 0 && candy.Fit(t));
    }

    public string Serialize()
    {
        // Newlines in the description become spaces because Deserialize splits on '\n'. Targets
        // are written as Kind:colourNumber:count, separated by spaces.
        var text = string.Format(
            "id={0}\nname={1}\nauthor={2}\ndescription={3}\nwin={4}\nscore={5}\nmoves={6}\ntime={7}\ncolors={8}\ntargets={9}\n",
            id, Name, author, description.Replace('\n', ' '), WinCondition, TargetScore, MoveLimit, TimeLimit, colors,
            string.Join(" ", TargetCandies.ConvertAll(t => t.ItemKind + ":" + (int)t.Color + ":" + t.Count)));
        foreach (var row in rows)
        {
            // One text line per row, with the cell tokens joined by spaces so Deserialize can
            // split them apart again.
            text += string.Join(" ", Array.ConvertAll(row.cells, Token)) + "\n";
        }
        return text;
    }

    static string Token(CellConfig c)
    {
        if (!c.isAvalable)
        {
            return ".";
        }
        // A caged Bomb of colour 3 becomes "B3#". Random colour and Normal cells add nothing, so a
        // plain normal piece is just "N".
        return ItemLetters[Array.IndexOf(Items, c.startItem)] + (c.startColor == ColorKind.Random ? "" : ((int)c.startColor).ToString()) +
            (c.cellKind == CellKind.Normal ? "" : LayerLetters[(int)c.cellKind].ToString()) + (c.cage ? "#" : "") + (c.collector ? "@" : "");
    }

    static CellConfig Parse(string token)
    {
        // "." marks a cell off the board; such a cell keeps every other field at its default.
        var c = new CellConfig { isAvalable = token != "." };
        if (c.isAvalable)
        {
            // The first character is always the item letter; the rest may come in any order.
            c.startItem = Items[ItemLetters.IndexOf(token[0])];
            foreach (var ch in token.Substring(1))
            {
                if (char.IsDigit(ch))
                {
                    // Each digit overwrites the colour, so the last digit in the token wins.
                    c.startColor = (ColorKind)(ch - '0');
                }
                else if (LayerLetters.IndexOf(ch) > 0)
                {
                    // "> 0" skips the space at index 0. '#' and '@' are not in the table, so they
                    // fall through here.
                    c.cellKind = (CellKind)LayerLetters.IndexOf(ch);
                }
            }
            c.cage = token.Contains("#");
            c.collector = token.Contains("@");
        }
        return c;
    }

    public static LevelConfig Deserialize(string text, LevelConfig into)
    {
        var rows = new List<CellConfigRow>();
        // Lines are trimmed, which also drops a trailing '\r'. Any line without '=' is a board
        // row, and blank lines are skipped.
        foreach (var raw in text.Split('\n'))
        {
            var line = raw.Trim();
            var eq = line.IndexOf('=');
            if (eq < 0)
            {
                if (line.Length > 0)
                {
                    rows.Add(new CellConfigRow { cells = Array.ConvertAll(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), Parse) });
                }
                continue;
            }
            // Only the first '=' splits, so a value such as the description may itself contain
            // '='.
            var value = line.Substring(eq + 1);
            // Unknown keys are ignored, and fields absent from the text keep the values already in
            // "into".
            switch (line.Substring(0, eq))
            {
                case "id": into.id = value; break;
                case "name": into.Name = value; break;
                case "author": into.author = value; break;
                case "description": into.description = value; break;
                // Parsed by enum name, matching Serialize's ToString output; an unknown name
                // throws.
                case "win": into.WinCondition = (WinCondition)Enum.Parse(typeof(WinCondition), value); break;
                case "score": into.TargetScore = int.Parse(value); break;
                case "moves": into.MoveLimit = int.Parse(value); break;
                case "time": into.TimeLimit = int.Parse(value); break;
                case "colors": into.colors = int.Parse(value); break;
                case "targets":
                    // "Bomb:3:10" becomes Bomb, colour 3, count 10; a token with fewer than three
                    // parts throws.
                    into.TargetCandies = new List<string>(value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ConvertAll(t =>
                    {
                        var p = t.Split(':');
                        return new ItemCount { ItemKind = (ItemKind)Enum.Parse(typeof(ItemKind), p[0]), Color = (ColorKind)int.Parse(p[1]), Count = int.Parse(p[2]) };
                    });
                    break;
            }
        }
        // The board size comes from the rows read, and the column count is taken from the first
        // row only.
        into.rows = rows.ToArray();
        into.numberOfRows = rows.Count;
        into.numberOfColumns = rows.Count > 0 ? rows[0].cells.Length : 0;
        return into;
    }
}
