/*
 * Talks to a level server through coroutines. ServerAction builds a URL from the action, account,
 * game group and extra query pairs, optionally posts form fields, and leaves the response body in
 * lastResult and error text in error for any caller that yields on it. Publishing, fetching a
 * random checked or unchecked level, marking, banning and rating are wrappers that choose the
 * action name and parameters. InGameMenu draws immediate-mode controls and hides the server-level
 * ones while a request is in flight.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ServerLevels
{
    /// <summary>
    /// Shared by all requests, so overlapping requests clear it when the first of them finishes.
    /// </summary>
    public static bool sending;
    /// <summary>
    /// Body of the most recently completed request; PlayRandomLevelCoroutine reads it right after
    /// yielding on its own request.
    /// </summary>
    private static string lastResult;
    public static bool currentLevelIsChecked;

    /// <summary>
    /// Inside the Unity editor, marking uses the direct mark actions; elsewhere it uses the rate
    /// actions.
    /// </summary>
    internal static bool admin = Application.isEditor;

    public static void Publish(LevelConfig level)
    {
        Integration.StartCoroutine(PublishCoroutine(level));
    }

    public static string error = string.Empty;
    private static IEnumerator ServerAction(string action, DictionaryFixed<string, string> getParams, DictionaryFixed<string, string> postParams = null)
    {
      var serverParth = "http://levels.example/editor/";
        // Account id is the client uid and the partner joined by "@".
        var account = string.Format("{0}@{1}", Auth.GetClientUid(), PartnerSetup.partner);
        var ss = new StringBuilder();
        ss.AppendFormat("{0}?action={1}&account={2}&game={3}",
                        serverParth,
                        WWW.EscapeURL(action),
                        WWW.EscapeURL(account),
                        The.config.gameGroup);
        // Extra pairs follow the fixed ones, e.g. uid and rating add "&uid=<id>&rating=4".
        foreach (var param in getParams)
        {
            ss.AppendFormat("&{0}={1}", param.Key, param.Value);
        }
        var request = ss.ToString();

        WWW www;
        // Form fields turn the request into a POST; without them it is a plain GET.
        if (postParams != null)
        {
            var postData = new WWWForm();
            foreach (var postParam in postParams)
            {
                postData.AddField(postParam.Key, postParam.Value);
            }
            www = new WWW(request, postData);
        }
        else
        {
            www = new WWW(request);
        }
        sending = true;
        // Suspends the coroutine until the download completes.
        yield return www;
        sending = false;
        // If reading the body throws, error holds the exception text, lastResult becomes null and
        // the coroutine ends early.
        try
        {
            lastResult = www.text;
            Debug.Log(lastResult);
            Debug.Log(www.error);
        }
        catch (System.Exception e)
        {
            error = e.ToString();
            lastResult = null;
            yield break;
        }
        string status = string.Empty;
        www.responseHeaders.TryGetValue("STATUS", out status);

        // Overwritten after every completed request with the WWW error and the body on separate
        // lines.
        error = string.Format("{0}\n{1}", www.error, www.text);
        Debug.Log(error);
    }

    private static IEnumerator PublishCoroutine(LevelConfig level)
    {
        var action = "publish";
        var getParams = new DictionaryFixed<string, string>();
      var postParams=new DictionaryFixed<string,string>();
      postParams.Add("level", level.Serialize());
      // Yielding on the nested coroutine keeps this coroutine running until the upload finishes;
      // the level travels as the "level" form field.
      yield return Integration.StartCoroutine(ServerAction(action, getParams, postParams));
    }

    public static void PlayRandomLevel(bool checkedLevel)
    {
        Integration.StartCoroutine(PlayRandomLevelCoroutine(checkedLevel));
    }

    private static IEnumerator PlayRandomLevelCoroutine(bool checkedLevel)
    {
        yield return Integration.StartCoroutine(ServerAction( (checkedLevel ? "getRandomChecked" : "getRandomUnchecked"), new DictionaryFixed<string, string>()));
        // The level is read into a component on a fresh GameObject, which is kept across scene
        // loads on success and destroyed on any failure.
        var go = new GameObject();
        try
        {
            var level = go.AddComponent<LevelConfig>();
            LevelConfig readConfig = null;
            // Parse errors are only logged; readConfig stays null and the failure popup below is
            // shown.
            try
            {
                readConfig = LevelConfig.Deserialize(lastResult, level);
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
            // A download counts as a level only when it parses and carries a non-empty id.
            if (readConfig != null && !string.IsNullOrEmpty(readConfig.id))
            {
                // Remembered so that "next" and the reload after a ban fetch from the same
                // category.
                currentLevelIsChecked = checkedLevel;
                Object.DontDestroyOnLoad(go);
                ScenesLogic.LoadRandomServerLevel(level);
            }
            else
            {
                Debug.LogError("Error downloading level " + lastResult);
                Object.Destroy(go);
                // Both popup answers quit the game.
                ConfirmPopup.ShowPopup(Localization.Get("NoRandomLevels"), string.Empty, ScenesLogic.QuitGame, ScenesLogic.QuitGame);
            }
        }
        catch (System.Exception e)
        {
            Object.Destroy(go);
            Debug.LogError(e);
        }
    }

    public static void MarkLevelAsChecked()
    {
        var action = admin ? "markAsChecked" : "rateAsChecked";
        var getParams = new DictionaryFixed<string, string>();
        getParams.Add("uid", The.level.id);
        Integration.StartCoroutine(ServerAction(action, getParams));
    }

    public static void MarkLevelAsBanned()
    {
        var action = admin ? "markAsBanned" : "rateAsBanned";
        var getParams=new DictionaryFixed<string, string>();
        getParams.Add("uid", The.level.id);
        Integration.StartCoroutine(MarkLevelAsBannedCoroutine(action, getParams));
    }

    private static IEnumerator MarkLevelAsBannedCoroutine(string action, DictionaryFixed<string, string> getParams)
    {
        yield return Integration.StartCoroutine(ServerAction(action, getParams));
      // Once the ban request completes, the next random level from the same category loads
      // automatically.
      PlayRandomLevel(currentLevelIsChecked);
    }

    public static void RateLevel(int rating)
    {
        var action = "rate";
        var getParams=new DictionaryFixed<string, string>();
        getParams.Add("uid", The.level.id);
        getParams.Add("rating", rating.ToString());
        Integration.StartCoroutine(ServerAction(action, getParams));
    }

    /// <summary>
    /// Uses GUILayout, so it must be called from OnGUI; each button returns true only on the event
    /// that clicked it.
    /// </summary>
    public static void InGameMenu()
    {
        switch (The.gameKind)
        {
            case GameKind.Editor:
                if (GUILayout.Button(Localization.Get("BackToEditor")))
                {
                  ScenesLogic.LoadEditor();
                }
                break;
            case GameKind.RandomServerLevel:
                if (!sending)
                {
                    GUILayout.BeginVertical();
                    GUILayout.Space(120);

                    GUILayout.BeginHorizontal();
                    GUILayout.Label(The.level.author);
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal();
                    GUILayout.Label(The.level.description);
                    GUILayout.EndHorizontal();

                    GUILayout.BeginHorizontal();
                    if (GUILayout.Button(Localization.Get("MarkAsChecked")))
                    {
                        MarkLevelAsChecked();
                    }
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();

                    
                    GUILayout.BeginHorizontal();
                    if (GUILayout.Button(Localization.Get("MarkAsBanned")))
                    {
                        MarkLevelAsBanned();
                    }
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                    GUILayout.BeginHorizontal();

                    if (GUILayout.Button(Localization.Get("LoadNextChechedLevel")))
                    {
                        PlayRandomLevel(currentLevelIsChecked);
                    }
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                    
                    GUILayout.Label(Localization.Get("RateLevel"));
                    // Five buttons send ratings 1 to 5.
                    for (int i = 1; i <= 5; i++)
                    {
                        GUILayout.BeginHorizontal();
                        if (GUILayout.Button(i.ToString()))
                        {
                            RateLevel(i);
                        }
                        GUILayout.FlexibleSpace();
                        GUILayout.EndHorizontal();
                    }

                    GUILayout.FlexibleSpace();
                    GUILayout.EndVertical();
                }
                break;
        }
    }

}
