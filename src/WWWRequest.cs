using UnityEngine;

/// <summary>
/// A finished lobby request, handed to the callback.
/// </summary>
public class WWWRequest
{
    public WWW www;

    public WWWRequest(WWW www)
    {
        this.www = www;
    }
}
