// Replacement for NGUI's EventDelegate (NGUI UI library): a callback, or a method named on a target component (called by reflection).
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    public bool oneShot;
    Callback callback;

    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (callback != null) callback();
        else if (target != null) MonoBehaviour.FindMethod(target.GetType(), methodName).Invoke(target, null);
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        list.Clear();
        var d = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(d);
        return d;
    }

    // Runs each delegate once; one-shot ones are removed. A callback may change the list meanwhile.
    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count;)
        {
            var d = list[i];
            d.Execute();
            if (i >= list.Count) break;
            if (list[i] != d) continue;
            if (d.oneShot) list.RemoveAt(i); else i++;
        }
    }
}
