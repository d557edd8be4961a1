/*
 * Shows the time left on a level in a UILabel on the same object. The value is recomputed every
 * frame as the time limit, cut to whole seconds, minus the passed time. It is formatted as m:ss,
 * or as h:mm:ss once an hour or more remains.
 */
using UnityEngine;

/// <summary>
/// Countdown shows the user how much time is left until the level's time limit runs out.
/// </summary>
public class PassedTimeCountDown : MonoBehaviour {
    UILabel myLabel;
    public float myTimer = 20f;

    void Start () {
        if (transform.GetComponent<UILabel>()!=null)
        {
            myLabel = transform.GetComponent<UILabel>();
        }
        else
        {
            Debug.LogWarning("CountDown trebujet UILabel dlja raboti");
        }
    }

    void Update () {
        // Only TimeLimit is cast, so the fraction of passedTime stays in myTimer.
        myTimer = (int)The.gameLogic.TimeLimit - The.gameLogic.passedTime;

        int minutes = 0, seconds = 0, hours = 0;

        // At zero or below, all parts stay 0 and the label reads 0:00.
        if(myTimer > 0)
        {
            // Example: 3725 seconds gives 1 hour, then 62.08 - 60 gives 2 minutes, then 3725 - 120
            // - 3600 gives 5 seconds, so the label reads 1:02:05.
            hours   = Mathf.FloorToInt(myTimer / 3600f);
            minutes = Mathf.FloorToInt(myTimer / 60f - hours * 60);
            seconds = Mathf.FloorToInt(myTimer - minutes * 60 - hours * 3600);
        }

        if (hours > 0)
        {
            myLabel.text = string.Format ("{0:0}:{1}:{2}", hours, Utils.Format00(minutes), Utils.Format00(seconds));
        }
        else
        {
            myLabel.text = string.Format("{0:0}:{1}", minutes, Utils.Format00(seconds));
        }
    }
}
