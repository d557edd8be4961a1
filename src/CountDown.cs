/*
 * Counts down on a UILabel using the real-time delta from its base class and runs a callback once
 * when it reaches zero. SetTimer picks one of three modes: a visible timer shown as H:MM:SS, H:MM
 * or M:SS, an invisible timeout that keeps the label at zero and shows an optional error button,
 * or no timer. Update advances whichever mode is active and clears action after calling it, so it
 * never fires twice.
 */
using System;
using UnityEngine;

public class CountDown : IgnoreTimeScale
{
    public float myTimer = 20;
    private UILabel myLabel;

    private bool timerEnabled;
    private bool invisibleTimerEnabled;

    private bool hideSeconds;
    private UIButton errorButton;
    public Action action;

    private void Awake()
    {
        if (GetComponent<UILabel>() != null)
        {
            myLabel = GetComponent<UILabel>();
        }
        else
        {
            Debug.LogWarning("CountDown trebujet UILabel dlja raboti");
        }

        if (timerEnabled && myLabel != null && myTimer > 0)
        {
            DisableInvisibleTimer();
        }
    }

    private void EnableInvisibleTimer()
    {
        Debug.Log("EnableInvisibleTimer:" + myTimer);
        invisibleTimerEnabled = true;
        if (errorButton != null)
            NGUITools.SetActive(errorButton.gameObject, true);
    }

    private void DisableInvisibleTimer()
    {
        Debug.Log("DisableInvisibleTimer:" + myTimer);
        invisibleTimerEnabled = false;
        if (errorButton != null)
            NGUITools.SetActive(errorButton.gameObject, false);
    }

    private void Update()
    {
        if (timerEnabled)
        {
            var delta = UpdateRealTimeDelta();
            myTimer -= delta;
                
            var H = 0;
            var M = 0;
            var S = 0;

            if (myTimer > 0)
            {
                // Example: myTimer 3725 gives H = 1, M = 2, S = 5, shown as 1:02:05.
                H = (int) (myTimer / 3600);
                M = (int) (myTimer / 60 - H * 60);
                S = (int) (myTimer - M * 60 - H * 3600);
            } else {
                // At or below zero H, M and S stay 0, so the final frame falls through to the M:SS
                // branch with zeros.
                timerEnabled = false;

                if (action != null)
                {
                    action();
                    action = null;
                }
            }

            if (H > 0)
                if (hideSeconds)
                    myLabel.text = string.Format("{0:0}:{1}", H, Utils.Format00(M));
                else
                    myLabel.text = string.Format("{0:0}:{1}:{2}", H, Utils.Format00(M), Utils.Format00(S));
            else
                myLabel.text = string.Format("{0:0}:{1}", M, Utils.Format00(S));
        }
        else if (invisibleTimerEnabled)
        {
            var delta = UpdateRealTimeDelta();
            myTimer -= delta;
            if (myTimer <= 0)
            {
                invisibleTimerEnabled = false;
                if (action != null)
                {
                    action();
                    action = null;
                }
            }
            // The label is rewritten with zeros every frame while the invisible timeout runs.
            myLabel.text = string.Format("{0:0}:{1}", 0, Utils.Format00(0));
        }
        else
        {
            // When neither timer is running, a non-null action runs once.
            if (action != null)
            {
                Debug.Log("Timer finished - running action!");
                action();
                action = null;
            }
        }
    }

    /// <summary>
    /// A positive timer wins and invisibleTimeout is used only when timer is 0 or negative; with
    /// both non-positive, an action already assigned runs on the next Update.
    /// </summary>
    public void SetTimer(float timer, int invisibleTimeout = 0, bool hideSeconds = false,
        UIButton errorButton = null)
    {
        this.errorButton = errorButton;
        this.hideSeconds = hideSeconds;
        myTimer = timer;
        if (timer > 0)
        {
            timerEnabled = true;
            DisableInvisibleTimer();
        }
        else if (invisibleTimeout > 0)
        {
            Debug.Log("Enable invisible timer:" + invisibleTimeout);
            myTimer = invisibleTimeout;
            timerEnabled = false;
            EnableInvisibleTimer();
        }
        else
        {
            Debug.Log("Disable timer:" + timer);
            myTimer = 0;
            timerEnabled = false;
            DisableInvisibleTimer();
        }
    }
}
