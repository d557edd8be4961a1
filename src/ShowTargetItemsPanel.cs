/*
 * Shows the level's target candies as TargetItem children. The first Sync builds one item per
 * target and places it by its index and the total count. Later Syncs only refresh the items
 * already built.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowTargetItemsPanel : MonoBehaviour
{
    List<TargetItem> items;

    public void Sync()
    {
        if (items == null)
        {
            items = new List<TargetItem>();
            List<ItemCount> targets = The.level.TargetCandies;
            int total = targets.Count;

            int index = 0;
            foreach (ItemCount itemCount in targets)
            {
                TargetItem ti = NGUITools.AddChild(gameObject, GameGuiJelly.instance.targetItemPrefab.gameObject).GetComponent<TargetItem>();
                // SetItemCount already runs Sync on the new item, so the first pass needs no
                // separate refresh.
                ti.SetItemCount(itemCount, gameObject);
                ti.SetPosition(index, total);
                items.Add(ti);
                index++;
            }
        }
        else
        {
            foreach (TargetItem ti in items)
            {
                ti.Sync();
            }
        }
    }
}
