// Stand-in for Blur (Unity Standard Assets image effects): holds its shader and size; nothing is drawn.
using UnityEngine;

public class Blur : MonoBehaviour
{
    public Shader blurShader;
    public float blurSize;
}
