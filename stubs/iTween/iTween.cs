// Stand-in for iTween (iTween animation library): ScaleTo moves localScale linearly in game time, then the tween removes itself.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float time, passed;

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        var t = target.GetComponent<iTween>();
        if (!t) t = target.AddComponent<iTween>();
        t.from = target.transform.localScale;
        t.to = scale;
        t.time = time;
        t.passed = 0;
    }

    public static void Stop(GameObject target)
    {
        var t = target.GetComponent<iTween>();
        if (t) { t.enabled = false; Destroy(t); }
    }

    void Update()
    {
        passed += Time.deltaTime;
        transform.localScale = Vector3.Lerp(from, to, time > 0 ? passed / time : 1);
        if (passed >= time) Destroy(this);
    }
}
