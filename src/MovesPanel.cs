using UnityEngine;

/// <summary>
/// The moves left.
/// </summary>
public class MovesPanel : MonoBehaviour
{
    public UILabel moves;

    public void Sync()
    {
        moves.text = Mathf.Max(0, The.gameLogic.MoveLimit - The.gameLogic.passedMoves).ToString();
    }
}
