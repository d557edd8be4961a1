/*
 * Picks a corner prefab for every vertex of a cell grid from which of the four cells around it are
 * available, and hands each pick to a callback. Corners holds Corner entries indexed by a 4-bit
 * mask from 0 to 15, each with prefab variants, and fillKind decides how one variant is chosen.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class Corner
{
    public GameObject[] variants;
}

[Serializable]
public class Corners
{
    public CornerFillKind fillKind;
    public Corner[] corners;

    public void FillCorners(int numberOfColumns, int numberOfRows, Func<int, int, bool> isAvailable,
        Action<int, int, GameObject> result)
    {
        // Loops run to the counts inclusive because there is one more vertex than cells along each
        // axis, so isAvailable must accept -1 and the counts themselves.
        for (var i = 0; i <= numberOfColumns; i++)
        {
            for (var j = 0; j <= numberOfRows; j++)
            {
                /*
                                    *** A --- B ***
                                    *** | 4 1 | ***
                                    *** | 8 2 | ***
                                    *** C --- D ***

                                    1 -- b
                                    2 -- d
                                    4 -- a
                                    8 -- c
                                    */

                var b = isAvailable(i, j - 1);
                var d = isAvailable(i, j);
                var a = isAvailable(i - 1, j);
                var c = isAvailable(i - 1, j - 1);

                // Example: only the cells at (i, j) and (i-1, j) available gives 2 + 4 = 6.
                var cornerIndex = (b ? 1 : 0) +
                                  (d ? 2 : 0) +
                                  (a ? 4 : 0) +
                                  (c ? 8 : 0);

                // Masks beyond the configured entries, or entries with no variants, are logged and
                // skipped, so that vertex gets no callback.
                if (cornerIndex >= corners.Length)
                {
                    Debug.LogError("Not corner with index " + cornerIndex);
                    continue;
                }

                var corner = corners[cornerIndex];
                if (corner.variants.Length == 0)
                {
                    Debug.LogError("Not corner with index " + cornerIndex);
                    continue;
                }

                var number = 0;
                switch (fillKind)
                {
                    case CornerFillKind.Default:
                    case CornerFillKind.Random:
                        number = Random.Range(0, corner.variants.Length);
                        break;
                    case CornerFillKind.Anternation:
                        // Adjacent vertices get different variants: with 2 variants, (0,0) takes
                        // 0, (1,0) takes 1 and (1,1) takes 0.
                        number = (i + j) % corner.variants.Length;
                        break;
                }

                result(i, j, corner.variants.GetArrayElement(number));
            }
        }
    }
}
