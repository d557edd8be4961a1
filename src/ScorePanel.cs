/*
 * Writes The.gameLogic.score to its label. SetScore formats any score into any label, for example
 * "{0} pts".
 */
using UnityEngine;

/// <summary>
/// The level's score.
/// </summary>
public class ScorePanel : MonoBehaviour
{
    public UILabel score;

    public void Sync()
    {
        SetScore(score, The.gameLogic.score, "{0}");
    }

    public static void SetScore(UILabel label, int score, string format)
    {
        label.text = string.Format(format, score);
    }
}
