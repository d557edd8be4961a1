/*
 * One goal counter in the GUI. Sync runs four steps in order: read the new count, which is the
 * item count unless overridden; compare it with the shown count to play a collect or uncollect
 * effect, then adopt it; toggle the background; write the labels. SetItemCount must run before
 * SetPosition, because SetPosition scales the panel stored there.
 */
using UnityEngine;

public class TargetItem : MonoBehaviour
{
    public UILabel count;
    public UISprite background;
    public UISprite icon;

    ItemCount itemCount;
    GameObject panel;

    internal int currentCount;
    internal int newCount;

    public TweenRotation rotationOnSuccess;

    public Color colorMany = new Color(0.2f, 0.12f, 0.09f);
    public Color colorZero = Color.white;

    public int size = 120;

    public void SetItemCount(ItemCount newitemCount, GameObject newPanel)
    {
        itemCount = newitemCount;
        panel = newPanel;
        icon.spriteName = GameLogic.GetSprite(itemCount.ItemKind, itemCount.Color);
        icon.MakePixelPerfect();
        Sync();
    }

    public void CheckCount()
    {
        // A falling count means progress toward the goal and plays the collect effect. A rising
        // count plays the uncollect effect, and an unchanged count plays nothing.
        if (newCount < currentCount)
        {
            CollectedAnimation();
        }

        if(newCount > currentCount)
        {
            UnCollectedAnimation();
        }

        currentCount = newCount;
    }

    public void SyncBackgroundIcon()
    {
        if (background != null)
        {
            // The background shows once the count has reached zero or gone below it.
            if (currentCount <= 0)
            {
                NGUITools.SetActive(background.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(background.gameObject, false);
            }
        }
    }

    public void Sync()
    {
        SetNewCount();
        CheckCount();
        SyncBackgroundIcon();
        SyncLabels();
    }

    public virtual void SetNewCount()
    {
        newCount = itemCount.Count;
    }

    public virtual void SyncLabels()
    {
        if (count != null)
        {
            if (currentCount <= 0)
            {
                // Negative counts are shown as 0.
                count.text = "0";
                count.color = colorZero;
            }
            else
            {
                count.text = currentCount.ToString();
                count.color = colorMany;
            }
        }
    }

    public void SetPosition(int i, int total)
    {
        if (total == 2)
        {
            // Example: with 2 items, size becomes 150 and the positions are -75 and 75. With 5
            // items, size becomes 100 and the positions run from -200 to 200, and the panel scales
            // to 0.8. Size changes on every call, so calling this twice on one item shifts it
            // again.
            size += 30;
        }

        if (total > 3)
        {
            size -= 20;
        }

        transform.localPosition = new Vector3(size * i - (total - 1) / 2f * size, 0);

        if (total >= 4)
        {
            // With 4 items the scale factor is 1. Beyond 4, the panel shrinks in proportion, so 8
            // items give 0.5.
            float k = 4f / total;
            panel.transform.localScale = Vector3.one * k;
        }
    }

    public void CollectedAnimation()
    {
        if (rotationOnSuccess != null)
        {
            rotationOnSuccess.ResetToBeginning();
            rotationOnSuccess.PlayForward();
            rotationOnSuccess.enabled = true;
        }

        if (icon != null)
        {
            UIUtils.AnimateGhost(icon.gameObject, 2f, 0.5f, null, null);
        }
    }

    public void UnCollectedAnimation()
    {
        if (icon != null)
        {
            UIUtils.AnimateGhost(icon.gameObject, 2f, 0.5f, null, null);
        }
    }
}
