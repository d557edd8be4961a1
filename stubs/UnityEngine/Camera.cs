// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera (plain orthographic maths around its position with the Screen size); main is the first enabled one in the scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        public float orthographicSize = 5;
        public Camera() { all.Add(this); }

        public static Camera main => all.Find(c => c && c.enabled && c.gameObject.running);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float k = Screen.height / (2 * orthographicSize);
            return new Vector3((p.x - c.x) * k + Screen.width / 2f, (p.y - c.y) * k + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            float k = 2 * orthographicSize / Screen.height;
            return new Vector3(c.x + (s.x - Screen.width / 2f) * k, c.y + (s.y - Screen.height / 2f) * k, c.z + s.z);
        }
    }
}
