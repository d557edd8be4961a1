using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// The campaign save: JSON in PlayerPrefs and on the server; editor and server levels save nothing.
/// </summary>
public static class Saves
{
    const string Key = "Progress";
    internal static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, Converters = { new PintConverter(), new JsonStringEnumConverter() } };

    public static bool isReady;

    /// <summary>
    /// The local save; when there is none, a default save or null.
    /// </summary>
    public static Progress LoadSave(bool createIfMissing)
    {
        var text = PlayerPrefs.GetString(Key, string.Empty);
        if (text == string.Empty) {
            return createIfMissing ? Progress.CreateDefaultSave() : null;
        }
        return JsonSerializer.Deserialize<Progress>(text, json);
    }

    public static void SaveProgress()
    {
        SaveProgress(The.progress, false, true, true);
    }

    public static void SaveProgressToServer()
    {
        SaveProgress(The.progress, true, true, true);
    }

    public static void SaveProgress(Progress progress, bool toServer, bool local, bool flush)
    {
        if (The.gameKind == GameKind.Editor || The.gameKind == GameKind.RandomServerLevel) {
            return;
        }
        var text = JsonSerializer.Serialize(progress, json);
        if (local) {
            PlayerPrefs.SetString(Key, text);
            if (flush) {
                PlayerPrefs.Save();
            }
        }
        if (toServer) {
            Server.SendPostRequest(new SaveRequest { save = text, levels = ProgressLogic.GetAllLevelScores() }, null);
        }
    }

    public static string GetSaveTextAndHash(Progress progress, out string hash)
    {
        var text = JsonSerializer.Serialize(progress, json);
        hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        return text;
    }

    /// <summary>
    /// The server's copy of the save; null when the server holds none.
    /// </summary>
    public static Progress LoadProgressFromBytes(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0) {
            return null;
        }
        return JsonSerializer.Deserialize<Progress>(Encoding.UTF8.GetString(bytes), json);
    }
}
