// Stand-in for UnityEngine.Camera (Unity engine): an orthographic camera; its point conversions are the plain orthographic
// maths around transform.position with the Screen size; main is the first enabled camera in the scene (prefab templates are not in it).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        public float orthographicSize = 5;
        public Camera() { all.Add(this); }

        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                return all.Find(c => c.enabled && c.gameObject.running);
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            float h = 2 * orthographicSize;
            return new Vector3((p.x - c.x) / (h * aspect) * Screen.width + Screen.width / 2f,
                (p.y - c.y) / h * Screen.height + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var c = transform.position;
            float h = 2 * orthographicSize;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / Screen.width * h * aspect,
                c.y + (s.y - Screen.height / 2f) / Screen.height * h, c.z + s.z);
        }
    }
}
