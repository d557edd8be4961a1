// Replacement for NGUI's Localization (NGUI UI library): English texts by key from the `Localization` text resource ("KEY,Text" lines).
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> texts;

    // The text for key; a missing key gives the key back.
    public static string Get(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (var line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                int i = line.IndexOf(',');
                if (i > 0) texts[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r');
            }
        }
        return texts.TryGetValue(key, out string text) ? text : key;
    }
}
