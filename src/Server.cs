/*
 * Sends lobby requests through a single Server instance, which SetInstance must supply first. Each
 * request is serialized as JSON with the save options and posted in a form field. The coroutine
 * logs any transport error and still calls callback with the wrapped result. SendPostRequestBytes
 * and UpdateLastLevel route through SendPostRequest, which logs and drops requests when no
 * instance exists.
 */
using System;
using System.Collections;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The lobby client: posts each request as JSON (form field "data") to ServerSetup.LobbyServerAddress.
/// </summary>
public class Server : MonoBehaviour
{
    public static Server instance;

    public static void SetInstance(Server server)
    {
        instance = server;
    }

    public static void SendPostRequest(ServerRequest request, Action<WWWRequest> callback)
    {
        if (instance == null) {
            Debug.LogError("No server instance for " + request.action);
            return;
        }
        instance.StartCoroutine(instance.SendPostRequestCoroutine(request, callback));
    }

    public static void SendPostRequestBytes(ServerRequest request, Action<WWWRequest> callback)
    {
        SendPostRequest(request, callback);
    }

    public IEnumerator SendPostRequestCoroutine(ServerRequest request, Action<WWWRequest> callback)
    {
        var form = new WWWForm();
        // Serializes by runtime type, so subclass fields such as SaveRequest.save are included.
        form.AddField("data", JsonSerializer.Serialize(request, request.GetType(), Saves.json));
        var www = new WWW(ServerSetup.LobbyServerAddress, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error)) {
            Debug.Log("Server " + request.action + ": " + www.error);
        }
        if (callback != null) {
            callback(new WWWRequest(www));
        }
    }

    public static void UpdateLastLevel(int index, Campaign campaign, bool completed, int scores)
    {
        SendPostRequest(new LastLevelRequest { campaign = campaign, level = index, completed = completed, scores = scores }, null);
    }
}
