/*
 * Turns text holding one "key,value" pair per line into a dictionary, trimming both parts. Lines
 * without exactly one comma are logged and skipped, and null text gives null.
 */
using System.Collections.Generic;
using UnityEngine;

internal class DictionaryParser : MonoBehaviour
{
    internal static Dictionary<string, string> Parse(string text)
    {
        if (text == null) {
            Debug.Log("Text is null");
            return null;
        }

        string[] lines = text.Split('\n');
        if (lines.Length == 0) {
            return null;
        }

        var dict = new Dictionary<string, string>();
        foreach (var line in lines) {
            var keyAndValue = line.Split(',');
            if (keyAndValue.Length == 2) {
                // Add throws if a key already appeared earlier in the text.
                dict.Add(keyAndValue[0].Trim(), keyAndValue[1].Trim());
            } else {
                Debug.LogError("Bad line:" + line);
            }

        }
        Debug.Log("Parsed dictionary: " + dict.Count);
        return dict;
    }
}
