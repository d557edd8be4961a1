using UnityEngine;

/// <summary>
/// Passes the NGUI touch messages of a piece (press, drag over, release) to the game logic.
/// </summary>
public class CandyObjectTouch : MonoBehaviour
{
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            The.gameLogic.OnTouchDown(GetComponent<CandyObject>());
        }
        else
        {
            The.gameLogic.OnTouchUp();
        }
    }

    void OnDragOver(GameObject dragged)
    {
        The.gameLogic.OnTouchOver(GetComponent<CandyObject>());
    }
}
