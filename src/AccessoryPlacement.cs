/*
 * Reads accessory placement rows from CSVParser.parseCSV("AccessoryData", ';') and turns each
 * valid row into an AccessoryDataInfo holding a character type, an accessory type, a position, a
 * rotation, a scale and a bone path to parent under. Each entry is filed into one list per
 * character type, keeping the order of the rows. GetAccessoryInfo walks the list for the requested
 * character and returns the first entry with the requested accessory type. If there is no match,
 * it returns the single built-in default entry. Awake sets up that default before loading the
 * data, so lookups should happen only after this component's Awake has run.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// for each character, select what attachment points can have what accessories and where
public class AccessoryPlacement : MonoBehaviour
{
    [SerializeField]
    CharacterManager characterManager;
    [SerializeField]
    Character character;

    // default if no accessory info could be found
    public AccessoryDataInfo[] defaultAccessoryInfo;

    // character info
    List<AccessoryDataInfo> accessoryInfo_KFuMale01 = new List<AccessoryDataInfo>();
    /// <summary>
    /// These lists, together with the KFuMale01 list above, hold one list per supported character
    /// type. LoadAccessoryData fills them in row order. GetAccessoryInfo picks a list with a
    /// matching chain of type checks. Adding a character type therefore needs a new list here, a
    /// Clear in LoadAccessoryData, a branch in its sort and a branch in GetAccessoryInfo. Without
    /// all of these, that type's rows are logged and dropped, or its lookups fall through to the
    /// default.
    /// </summary>
    List<AccessoryDataInfo> accessoryInfo_KFuFemale01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_WrestlerMale01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_MuiTaiFemale01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_MuiTaiFemale02 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_WrestlerMale02 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_PunkMale01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_Robot01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_WrestlerMale03 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_KFuFemale02 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_MonkMale01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_WushuFemale01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_MonkMale02 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_KarateMale01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_Skeleton01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_Troll01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_Alien01 = new List<AccessoryDataInfo>();
    List<AccessoryDataInfo> accessoryInfo_CFu01 = new List<AccessoryDataInfo>();

    void Awake()
    {
        // Awake replaces any array assigned in the inspector with this one-element array. By the
        // constructor's argument order, the default has type None for both enums, position (1, 1,
        // 1), zero rotation, unit scale and the Neck2 bone as parent.
        defaultAccessoryInfo = new AccessoryDataInfo[1] { 
            new AccessoryDataInfo(CharacterManager.CharacterType.None, CharacterManager.AcccessoryType.None, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0, 0, 0), new Vector3(1.0f, 1.0f, 1.0f), "Root/Pelvis/Spine1/Spine2/Neck1/Neck2") };

        // Loading comes after the default is built, so GetAccessoryInfo always has
        // defaultAccessoryInfo[0] to fall back on once Awake has finished.
        LoadAccessoryData();
    }

    void Start()
    {
    }

    /// <summary>
    /// Public so the data can be reloaded at runtime. Each call rebuilds every list from the rows
    /// that CSVParser.parseCSV returns at that moment.
    /// </summary>
    public void LoadAccessoryData()
    {
        // Each inner list is one row, already split on ';'. The row's cells are read by position
        // further down.
        List<List<string>> accessoryValues = CSVParser.parseCSV("AccessoryData", ';');

        // clear lists
        accessoryInfo_KFuMale01.Clear();
        // Every list is emptied before parsing, so a second call replaces the data instead of
        // appending to it. Without the clears, reloaded rows would land after the old ones, and
        // GetAccessoryInfo, which returns the first match, would keep returning the stale entries.
        accessoryInfo_KFuFemale01.Clear();
        accessoryInfo_WrestlerMale01.Clear();
        accessoryInfo_MuiTaiFemale01.Clear();
        accessoryInfo_MuiTaiFemale02.Clear();
        accessoryInfo_WrestlerMale02.Clear();
        accessoryInfo_PunkMale01.Clear();
        accessoryInfo_Robot01.Clear();
        accessoryInfo_WrestlerMale03.Clear();
        accessoryInfo_KFuFemale02.Clear();
        accessoryInfo_MonkMale01.Clear();
        accessoryInfo_WushuFemale01.Clear();
        accessoryInfo_MonkMale02.Clear();
        accessoryInfo_KarateMale01.Clear();
        accessoryInfo_Skeleton01.Clear();
        accessoryInfo_Troll01.Clear();
        accessoryInfo_Alien01.Clear();
        accessoryInfo_CFu01.Clear();

        // Rows are processed in order, and that order decides which entry wins when the same
        // character and accessory pair appears twice.
        for (int rowIndex = 0; rowIndex < accessoryValues.Count; ++rowIndex)
        {
            List<string> currentStringList = accessoryValues[rowIndex];

            // A row must have exactly five cells: character type, accessory type, position,
            // rotation and scale. Any other count, for example four or six, skips the row.
            if (currentStringList.Count - 1 != 4)
            {
                Debug.Log("AccessoryPlacement :: AccessoryData list for character " + currentStringList[0] + " is too long or too short");
                // Only this row is dropped. Parsing continues with the next row.
                continue;
            }

            // get character type from name with a string to enum conversion
            CharacterManager.CharacterType parsedCharType = (CharacterManager.CharacterType)System.Enum.Parse(typeof(CharacterManager.CharacterType), currentStringList[0]);

            // get accessory type from name with a string to enum conversion
            CharacterManager.AcccessoryType parsedAccType = (CharacterManager.AcccessoryType)System.Enum.Parse(typeof(CharacterManager.AcccessoryType), currentStringList[1]);

            // Position and rotation fall back to zero when their cell cannot be read, leaving the
            // accessory at its parent bone's origin with no extra rotation.
            Vector3 parsedPositionVec = Vector3FromString(currentStringList[2], Vector3.zero);
            Vector3 parsedRotationVec = Vector3FromString(currentStringList[3], Vector3.zero);
            // Scale falls back to one rather than zero, so an unreadable scale cell leaves the
            // accessory at normal size instead of shrinking it to nothing.
            Vector3 parsedScaleVec = Vector3FromString(currentStringList[4], Vector3.one);

            // The parent bone path is not taken from the row. It is chosen here from the accessory
            // type alone.
            string parentPath = "";
            // MonitorHead accessories attach to the Neck2 bone. Every other accessory type
            // attaches one level deeper, to the Head bone under Neck2.
            if (parsedAccType == CharacterManager.AcccessoryType.MonitorHead)
            {
                parentPath = "Root/Pelvis/Spine1/Spine2/Neck1/Neck2";
            }
            else
            {
                parentPath = "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head";
            }

            // The argument order is character type, accessory type, position, rotation, scale,
            // then parent path. The same order is used for the default entry built in Awake.
            AccessoryDataInfo dataToAdd = new AccessoryDataInfo(parsedCharType, parsedAccType, parsedPositionVec, parsedRotationVec, parsedScaleVec, parentPath);


            // sort by character type
            if (dataToAdd.CharType == CharacterManager.CharacterType.KFuMale01)
            {
                // Appending keeps row order inside each character's list. If two rows give
                // KFuMale01 the same accessory type, only the earlier one is ever returned by
                // GetAccessoryInfo.
                accessoryInfo_KFuMale01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.KFuFemale01)
            {
                accessoryInfo_KFuFemale01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.WrestlerMale01)
            {
                accessoryInfo_WrestlerMale01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.MuiTaiFemale01)
            {
                accessoryInfo_MuiTaiFemale01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.MuiTaiFemale02)
            {
                accessoryInfo_MuiTaiFemale02.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.WrestlerMale02)
            {
                accessoryInfo_WrestlerMale02.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.PunkMale01)
            {
                accessoryInfo_PunkMale01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.Robot01)
            {
                accessoryInfo_Robot01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.WrestlerMale03)
            {
                accessoryInfo_WrestlerMale03.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.KFuFemale02)
            {
                accessoryInfo_KFuFemale02.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.MonkMale01)
            {
                accessoryInfo_MonkMale01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.WushuFemale01)
            {
                accessoryInfo_WushuFemale01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.MonkMale02)
            {
                accessoryInfo_MonkMale02.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.KarateMale01)
            {
                accessoryInfo_KarateMale01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.Skeleton01)
            {
                accessoryInfo_Skeleton01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.Troll01)
            {
                accessoryInfo_Troll01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.Alien01)
            {
                accessoryInfo_Alien01.Add(dataToAdd);
            }
            else if (dataToAdd.CharType == CharacterManager.CharacterType.CFu01)
            {
                // CFu01 is the last of the eighteen character types that have their own list.
                accessoryInfo_CFu01.Add(dataToAdd);
            }
            else
            {
                // Any other character type, including None, is logged and not stored. Lookups for
                // it therefore always return the default entry.
                Debug.Log("AccessoryPlacement :: character type " + parsedCharType + " is not listed.");
            }
        }
    }

    // convert string representing a vec3 to an actual 3d vector (assumes '(x, y, z)' format)
    Vector3 Vector3FromString(string Text, Vector3 Default)
    {
        // Outer whitespace and any leading or trailing parentheses are stripped before splitting
        // on commas. For example, " (0.5, -2, 1e1) " becomes the cells "0.5", "-2" and "1e1" once
        // each cell is trimmed below.
        string[] segments = Text.Trim().Trim('(', ')').Split(',');
        for (int i = 0; i < segments.Length; i++)
        {
            // Trimming each cell removes the space after each comma, for example in "(1, 2, 3)".
            segments[i] = segments[i].Trim();
        }

        float x, y, z;
        // The length check comes first, so the parse calls never index past the array. Extra cells
        // are ignored: "(1,2,3,4)" yields (1, 2, 3). InvariantCulture makes '.' the decimal
        // separator on every machine, and NumberStyles.Float accepts a sign, a decimal point and
        // an exponent, so "1e1" reads as 10.
        if (segments.Length >= 3 && float.TryParse(segments[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(segments[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y) && float.TryParse(segments[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
        {
            // All three components parsed, so the values from the text are used and Default is
            // ignored.
            return new Vector3(x, y, z);
        }
        else
        {
            // Fewer than three cells, or any of the first three not a number (for example
            // "(1;2;3)" or an empty cell), logs the original text and returns the caller's
            // Default.
            Debug.Log("AccessoryPlacement :: returning default vector3 from string: " + Text);
            return Default;
        }
    }

    // for a given character and accessory, return the dataInfo listed
    public AccessoryDataInfo GetAccessoryInfo(CharacterManager.CharacterType charType, CharacterManager.AcccessoryType accType)
    {
        // The character type chooses which list to search. Each branch has the same shape: scan,
        // return the first match, otherwise log and return the default.
        if (charType == CharacterManager.CharacterType.KFuMale01)
        {
            // This is a linear scan in row order. The first entry whose accessory type equals
            // accType is returned, and later duplicates are never reached.
            for (int i = 0; i < accessoryInfo_KFuMale01.Count; ++i)
            {
                if (accessoryInfo_KFuMale01[i].AccType == accType)
                {
                    return accessoryInfo_KFuMale01[i];
                }
            }

            // The character is known but has no row for this accessory, either because the file
            // lacks one or because the row was skipped during loading.
            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            // Every miss returns the same element of defaultAccessoryInfo, so callers get the
            // Neck2-parented default rather than null.
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.KFuFemale01)
        {
            for (int i = 0; i < accessoryInfo_KFuFemale01.Count; ++i)
            {
                if (accessoryInfo_KFuFemale01[i].AccType == accType)
                {
                    return accessoryInfo_KFuFemale01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.WrestlerMale01)
        {
            for (int i = 0; i < accessoryInfo_WrestlerMale01.Count; ++i)
            {
                if (accessoryInfo_WrestlerMale01[i].AccType == accType)
                {
                    return accessoryInfo_WrestlerMale01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.MuiTaiFemale01)
        {
            for (int i = 0; i < accessoryInfo_MuiTaiFemale01.Count; ++i)
            {
                if (accessoryInfo_MuiTaiFemale01[i].AccType == accType)
                {
                    return accessoryInfo_MuiTaiFemale01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.MuiTaiFemale02)
        {
            for (int i = 0; i < accessoryInfo_MuiTaiFemale02.Count; ++i)
            {
                if (accessoryInfo_MuiTaiFemale02[i].AccType == accType)
                {
                    return accessoryInfo_MuiTaiFemale02[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.WrestlerMale02)
        {
            for (int i = 0; i < accessoryInfo_WrestlerMale02.Count; ++i)
            {
                if (accessoryInfo_WrestlerMale02[i].AccType == accType)
                {
                    return accessoryInfo_WrestlerMale02[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.PunkMale01)
        {
            for (int i = 0; i < accessoryInfo_PunkMale01.Count; ++i)
            {
                if (accessoryInfo_PunkMale01[i].AccType == accType)
                {
                    return accessoryInfo_PunkMale01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.Robot01)
        {
            // Robot01 entries are searched the same way, and a MonitorHead row for it would come
            // back parented to Neck2 because of the rule applied at load time.
            for (int i = 0; i < accessoryInfo_Robot01.Count; ++i)
            {
                if (accessoryInfo_Robot01[i].AccType == accType)
                {
                    return accessoryInfo_Robot01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.WrestlerMale03)
        {
            for (int i = 0; i < accessoryInfo_WrestlerMale03.Count; ++i)
            {
                if (accessoryInfo_WrestlerMale03[i].AccType == accType)
                {
                    return accessoryInfo_WrestlerMale03[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.KFuFemale02)
        {
            for (int i = 0; i < accessoryInfo_KFuFemale02.Count; ++i)
            {
                if (accessoryInfo_KFuFemale02[i].AccType == accType)
                {
                    return accessoryInfo_KFuFemale02[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.MonkMale01)
        {
            for (int i = 0; i < accessoryInfo_MonkMale01.Count; ++i)
            {
                if (accessoryInfo_MonkMale01[i].AccType == accType)
                {
                    return accessoryInfo_MonkMale01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.WushuFemale01)
        {
            for (int i = 0; i < accessoryInfo_WushuFemale01.Count; ++i)
            {
                if (accessoryInfo_WushuFemale01[i].AccType == accType)
                {
                    return accessoryInfo_WushuFemale01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.MonkMale02)
        {
            for (int i = 0; i < accessoryInfo_MonkMale02.Count; ++i)
            {
                if (accessoryInfo_MonkMale02[i].AccType == accType)
                {
                    return accessoryInfo_MonkMale02[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.KarateMale01)
        {
            for (int i = 0; i < accessoryInfo_KarateMale01.Count; ++i)
            {
                if (accessoryInfo_KarateMale01[i].AccType == accType)
                {
                    return accessoryInfo_KarateMale01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.Skeleton01)
        {
            for (int i = 0; i < accessoryInfo_Skeleton01.Count; ++i)
            {
                if (accessoryInfo_Skeleton01[i].AccType == accType)
                {
                    return accessoryInfo_Skeleton01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.Troll01)
        {
            for (int i = 0; i < accessoryInfo_Troll01.Count; ++i)
            {
                if (accessoryInfo_Troll01[i].AccType == accType)
                {
                    return accessoryInfo_Troll01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.Alien01)
        {
            for (int i = 0; i < accessoryInfo_Alien01.Count; ++i)
            {
                if (accessoryInfo_Alien01[i].AccType == accType)
                {
                    return accessoryInfo_Alien01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else if (charType == CharacterManager.CharacterType.CFu01)
        {
            // This is the last character-specific branch. A CFu01 request with no matching row
            // falls back to the default just like the others.
            for (int i = 0; i < accessoryInfo_CFu01.Count; ++i)
            {
                if (accessoryInfo_CFu01[i].AccType == accType)
                {
                    return accessoryInfo_CFu01[i];
                }
            }

            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            return defaultAccessoryInfo[0];
        }
        else
        {
            // This branch is reached for character types that have no list, including None. It
            // logs the same message as a miss within a known character's list.
            Debug.Log("AccessoryPlacement:: Returning default accessory info! Could not find " + charType + " character with accessory " + accType);
            // As in the other branches, defaultAccessoryInfo must hold at least one element, which
            // Awake ensures.
            return defaultAccessoryInfo[0];
        }
    }

    
}
