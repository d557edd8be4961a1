using System.Collections;
using UnityEngine;

/// <summary>
/// Puts the better of the local and the server save into The.progress, then reports progress ready.
/// </summary>
public class OnlineSaves : MonoBehaviour
{
    static OnlineSaves instance;

    public static void SetInstance(OnlineSaves onlineSaves)
    {
        instance = onlineSaves;
    }

    public static void Init()
    {
        instance.StartCoroutine(instance.LoadCoroutine());
    }

    public static void Reinit()
    {
        Saves.isReady = false;
        Init();
    }

    IEnumerator LoadCoroutine()
    {
        // The progress in memory (e.g. the legacy merge's) is the newest local one.
        var local = The.progress ?? Saves.LoadSave(false);
        Progress server = null;
        yield return StartCoroutine(Server.instance.SendPostRequestCoroutine(LoadSaveRequest.CreateLoadSaveRequest(), delegate(WWWRequest request)
        {
            try {
                server = Saves.LoadProgressFromBytes(request.www.ResponseBytes());
            } catch (System.Exception e) {
                Debug.LogError("SAVE: error while loading progress from server: " + e);
            }
        }));
        bool takeServer = server != null && (local == null || server.IsBetterThan(local));
        The.progress = takeServer ? server : local ?? Progress.CreateDefaultSave();
        Debug.Log("SAVE: " + (takeServer ? "server" : "local") + " save " + The.progress.GetDescription());
        Saves.SaveProgress(The.progress, !takeServer, true, true);
        Saves.isReady = true;
        IntegrationCallbacks.OnProgressReady();
        Integration.OnAuthorizationSuccessSaveReady();
        Integration.ShowGiftsAndBonusesPopup();
    }
}
