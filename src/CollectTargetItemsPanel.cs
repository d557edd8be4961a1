/*
 * On the first Sync, creates one TargetItem child per level target from the shared prefab,
 * positioned by its index among the total. Later calls only refresh the existing items, so the
 * list is built once and never rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectTargetItemsPanel: MonoBehaviour
{
	private List<TargetItem> items;

	public CollectTargetItemsPanel ()
	{
	}

	public void Sync ()
	{
		if(items == null){
			items = new List<TargetItem> ();
			var list = The.level.TargetCandies;
			var count = list.Count;
			var i = 0;
			foreach (var itemCount in list) {
				
                var targetItem = NGUITools.AddChild(gameObject, GameGuiJelly.instance.targetItemPrefab.gameObject).GetComponent<TargetItem>();
				targetItem.SetItemCount(itemCount, gameObject);
				targetItem.SetPosition (i, count);
				items.Add (targetItem);
				i++;
			}
		}else {
			foreach (var  targetItem in items) {
				targetItem.Sync ();
			}
		}
	}
}
