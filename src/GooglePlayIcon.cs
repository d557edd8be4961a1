/*
 * Hides its own object on wake; a click opens the stored url.
 */
using UnityEngine;

public class GooglePlayIcon : MonoBehaviour
{
    public string url;

    private void Awake()
    {
        NGUITools.SetActive(gameObject, false);
    }

    private void OnClick()
    {
        Utils.OpenURL(url);
    }
}
