/*
 * Sums added amounts into one floating label driven by a sibling TextAnimation, growing its font
 * with the running total and restarting a one-second expiry on each add.
 */
using UnityEngine;

public class AccumulatedNumber : MonoBehaviour
{
    private float number;
    private TextAnimation textAnimation;
    public string format = "-{0:0.}";

    private void Awake()
    {
        textAnimation = GetComponent<TextAnimation>();
        format = Localization.Get(format);
    }

    public bool IsExpired()
    {
        return textAnimation.destroyTimer.IsEnded();
    }

    public void Add(float add)
    {
        number += add;
        if (number > float.Epsilon)
        {
            // Font grows by 5 points per doubling past 5: a total of 20 gives 20 + 5 * log2(4) =
            // 30.
            textAnimation.SetFontSize(20 + 5 * Mathf.Log( number / 5f, 2));    
        }
        
        textAnimation.destroyTimer = new Timer(1f);
        textAnimation.SetText(string.Format(format, number), true);
    }

    public void UpdatePosition(Vector3 position)
    {
        textAnimation.UpdateInitialPosition(position);
    }
}
