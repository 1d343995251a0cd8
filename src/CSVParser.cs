using System.Collections.Generic;
using UnityEngine;

public static class CSVParser
{
    // Loads the TextAsset of that resource name and returns its rows of fields.
    // No header row; blank lines are dropped, empty fields are kept
    public static List<List<string>> parseCSV(string resourceName, char separator)
    {
        List<List<string>> rows = new List<List<string>>();

        TextAsset textAsset = Resources.Load(resourceName) as TextAsset;
        // A missing resource, or one that is not text, logs an error and gives an empty list.
        if (textAsset == null)
        {
            Debug.LogError("CSVParser :: resource " + resourceName + " was not found");
            return rows;
        }

        // Windows line ends become "\n" first, so no '\r' is left on a row's last field.
        string[] lines = textAsset.text.Replace("\r\n", "\n").Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }

            rows.Add(new List<string>(lines[i].Split(separator)));
        }

        return rows;
    }
}
