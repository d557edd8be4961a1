/*
 * Draws a minimap of a level layout. SetLevelConfig stores the config and draws it once, creating
 * one sprite per available cell under the map panel, keyed by column and row. Because the mapDrawn
 * flag blocks any redraw, later SetLevelConfig calls only replace the stored config. Before
 * drawing, every tracked sprite and every child of the panel is destroyed, and the panel is
 * shifted so boards smaller than 9 by 9 sit centered.
 */
using UnityEngine;

public class Minimap : MonoBehaviour {

    DictionaryFixed<string, CellConfigSprite> cells = new DictionaryFixed<string, CellConfigSprite>();

    LevelConfig levelConfig;

    public CellConfigSprite spritePrefab;

    public GameObject mapPanel;

    bool mapDrawn;

    internal void SetLevelConfig(LevelConfig newlevelConfig)
    {
        levelConfig = newlevelConfig;
        DrawMap();
    }

    void DrawMap()
    {
        if (!mapDrawn)
        {
            // With no prefab, mapDrawn stays false, so the next SetLevelConfig tries again.
            if (spritePrefab == null)
            {
                Debug.LogError("No prefab found for minimap!");
                return;
            }

            ClearCells();
            int sizeX = levelConfig.numberOfColumns;
            int sizeY = levelConfig.numberOfRows;
            // Example: 7 columns and 9 rows move the panel right by (9 - 7) * CellSize / 2 =
            // CellSize, and not at all vertically. The shift adds to the current position and
            // happens only on the single successful draw.
            GetMapPanel().transform.localPosition += new Vector3((9 - sizeX)*CellConfigSprite.CellSize/2f, -(9 - sizeY)*CellConfigSprite.CellSize/2f);
            for (int x = 0; x < sizeX; x++)
            {
                for (int y = 0; y < sizeY; y++)
                {
                    // The config is stored row-first, so y picks the row and x the cell within it.
                    CellConfig cc = levelConfig.rows[y].cells[x];
                    if (cc.isAvalable)
                    {
                        // GetCell adds a null entry for an unseen key, so a missing sprite comes
                        // back as null and a new one is created.
                        CellConfigSprite ccs = GetCell(x, y);
                    
                        if (ccs == null)
                        {
                            ccs = NGUITools.AddChild(GetMapPanel(), spritePrefab.gameObject).GetComponent<CellConfigSprite>();
                            AddCell(x, y, ccs);
                        }

                        ccs.SetConfig(cc);
                        ccs.SetPosition(x, y);
                    }
                    
                }
            }

            mapDrawn = true;
        }
    }

    GameObject GetMapPanel()
    {
        if (mapPanel != null)
        {
            return mapPanel;
        }
        return gameObject;
    }

    CellConfigSprite GetCell(int x, int y)
    {
        // Keys are column then row, joined by an underscore, so column 3, row 5 becomes "3_5".
        string key = x + "_" + y;
        if (!cells.ContainsKey(key))
        {
            cells.Add(key, null);
        }
        return cells[key];
    }

    void AddCell(int x, int y, CellConfigSprite cell)
    {
        string key = x + "_" + y;
        if (!cells.ContainsKey(key))
        {
            cells.Add(key, null);
        }
        cells[key] = cell;
    }

    void ClearCells()
    {
        foreach (var pair in cells)
        {
            CellConfigSprite ccs = pair.Value;
            if (ccs != null)
            {
                NGUITools.DestroyImmediate(ccs.gameObject);
            }
        }

        cells.Clear();
        // Walking backwards keeps each index valid while children are removed. This pass also
        // clears children the dictionary never tracked.
        for (int i = GetMapPanel().transform.childCount - 1; i >= 0; i--)
        {
            NGUITools.DestroyImmediate(GetMapPanel().transform.GetChild(i).gameObject);
        }
    }
}
