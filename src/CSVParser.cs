using System.Collections.Generic;
using UnityEngine;

public static class CSVParser
{
    // Loads the TextAsset of that resource name and returns its rows of fields.
    // No header row; blank lines are dropped, empty fields are kept, fields are trimmed (which also takes off the \r of CRLF files)
    public static List<List<string>> parseCSV(string resourceName, char separator)
    {
        List<List<string>> rows = new List<List<string>>();

        TextAsset textAsset = Resources.Load(resourceName) as TextAsset;
        if (textAsset == null)
        {
            Debug.LogError("CSVParser :: resource " + resourceName + " was not found");
            return rows;
        }

        string[] lines = textAsset.text.TrimStart('\uFEFF').Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                continue;
            }

            List<string> fields = new List<string>();
            foreach (string field in lines[i].Split(separator))
            {
                fields.Add(field.Trim());
            }
            rows.Add(fields);
        }

        return rows;
    }
}
