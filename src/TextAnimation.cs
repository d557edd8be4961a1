/*
 * Animates one floating NGUI label that rises, bounces in and fades, and reports its end through
 * onFinished. Start creates destroyTimer for animDuration, and Update calls Close once it ends,
 * which fires and clears onFinished. SetText with resetAlpha restarts fade tweens timed to finish
 * at animDuration, and Reset reruns Start to restart the timer and revive the label. A static
 * counter shared by all instances staggers their vertical start offsets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class TextAnimation : MonoBehaviour
{
    internal float animDuration = 1;
    public List<Color> colors;
    public UILabel textNgui;
    public UIWidget back;
    
    internal Vector3 initialPos;
    private bool followTarget;
    private bool alive;
    internal Timer destroyTimer;
    private int colorKind;

    public Action onFinished;

    /// <summary>
    /// Shared by all instances and never reset, so offsets cycle through four slots across every
    /// label.
    /// </summary>
    private static int count;

    private void Start()
    {
        destroyTimer = new Timer(animDuration);
        alive = true;
    }


    private void ResetAlpha()
    {
        // With alphaAnimations off no tweens start and the label keeps its current alpha.
        if (GlobalSetup.alphaAnimations)
        {
            var startColor = new Color(0, 0, 0, 0.3f);
            var endColor = new Color(0, 0, 0, 0f);
            var startAlpha = 1f;
            var endAlpha = 0f;
            textNgui.alpha = startAlpha;

            var time = 0.4f;
            TweenAlpha alpha = TweenAlpha.Begin(textNgui.gameObject, time, endAlpha);
            alpha.from = startAlpha;
            // The delay makes the 0.4 s fade end at animDuration: with 1 s, it starts at 0.6 s.
            alpha.delay = animDuration - time;
            if (back != null)
            {
                TweenAlpha backAlpha = TweenAlpha.Begin(back.gameObject, time, endAlpha);
                backAlpha.delay = animDuration - time;
            }
            
            TweenLabelEffectColor effect = TweenLabelEffectColor.Begin(textNgui.gameObject, time, endColor);
            effect.from = startColor;
            effect.delay = animDuration - time;

            // onFinished can fire here or in Close, whichever comes first; both clear it, so it
            // runs once.
            EventDelegate.Set(effect.onFinished, () =>
            {
                if (onFinished != null)
                {
                    onFinished();
                    onFinished = null;
                }
    
            });

            textNgui.alpha = startAlpha;
            textNgui.effectColor = startColor;
        }
    }

    void Update()
    {
        if (alive)
        {
            if (destroyTimer.IsEnded())
            {
                Close();
            }
        }
    }

    internal void Close()
    {
        alive = false;
        if (onFinished != null)
        {
            onFinished();
            onFinished = null;
        }
    }

    public void SetText(string newText, bool resetAlpha = false)
    {
        if (resetAlpha)
        {
            ResetAlpha();
        }
        textNgui.text = newText;
    }

    public void SetFontSize(float f)
    {
        textNgui.fontSize = (int)f;
        // Each size change replays a 1 s bounce from 130% scale back to normal.
        var tweenScale = TweenScale.Begin(textNgui.gameObject, 1, Vector3.one);
        tweenScale.from = Vector3.one * 1.3f;
        tweenScale.method = UITweener.Method.BounceIn;
    }

    public void SetPosition(Vector3 position)
    {
        // Projects a world point through the main camera to the screen, then back through the GUI
        // camera so the label sits over the 3D object; local z is then set to 0.
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(position);
        
        transform.position = GuiBase.GuiCamera.ScreenToWorldPoint(screenPoint);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
    }

    public void StartAnimation(bool follow = true)
    {
        followTarget = follow;
        var offset = GetPositionOffset();
        // Rises 70 units over animDuration from the offset start while scaling up from zero in 0.4
        // s.
        var pos = TweenPosition.Begin(textNgui.gameObject, animDuration, new Vector3(0, 70, 0) + offset);
        pos.from = Vector3.zero + offset;
        var scale = TweenScale.Begin(textNgui.gameObject, 0.4f, Vector3.one);
        scale.method = UITweener.Method.BounceIn;
        scale.from = Vector3.zero;
    }

    private Vector3 GetPositionOffset()
    {
        count++;
        var radius = 4;
        var randomer = 8;
        var deepRandom = 12;
        // count % 4 * 8 - 12 yields -12, -4, 4, 12 in turn, and colorKind adds 12 per kind; count
        // 6 with colorKind 1 gives 16 - 12 + 12 = 16.
        var offset = new Vector3(0, count % radius * randomer - (radius - 1) * randomer / 2f, 0);
        var offsetDeep = new Vector3(0, colorKind * deepRandom, 0);
        return offset + offsetDeep;
    }

    public void SetColor(int newColor)
    {
        colorKind = newColor;
        // The index wraps, so with 3 colors newColor 4 uses colors[1]; colors must not be empty.
        textNgui.gradientBottom = colors[colorKind%colors.Count];
    }

    public void UpdateInitialPosition(Vector3 position)
    {
        SetPosition(position);
    }

    /// <summary>
    /// Gives a fresh destroyTimer of animDuration and sets alive again, so a closed label can be
    /// reused.
    /// </summary>
    public void Reset()
    {
        Start();
    }
}
