using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shared helpers. Data tables are the Resources text files: tab-separated, the field names on the
/// first line and the key in the first column.
/// </summary>
[Serializable]
public class JFunc
{
    static Hashtable pTables = new Hashtable();

    public static string GetData(string table, string key, string field)
    {
        Hashtable row = (Hashtable) GetTable(table)[key];
        if (row == null || !row.ContainsKey(field))
            throw new ArgumentException("no " + field + " for " + key + " in the " + table + " table");
        return (string) row[field];
    }

    /// <summary>The table's rows by key, each row a Hashtable of its fields by name.</summary>
    public static Hashtable GetTable(string table)
    {
        if (pTables.ContainsKey(table))
            return (Hashtable) pTables[table];
        TextAsset asset = (TextAsset) Resources.Load(table);
        if (asset == null)
            throw new ArgumentException("no " + table + " table");
        Hashtable rows = new Hashtable();
        string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
        string[] fields = lines[0].Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i] == string.Empty)
                continue;
            string[] cells = lines[i].Split('\t');
            Hashtable row = new Hashtable();
            for (int field = 0; field < fields.Length && field < cells.Length; field++)
                row[fields[field]] = cells[field];
            rows[cells[0]] = row;
        }
        pTables[table] = rows;
        return rows;
    }

    public static string GetString(string key)
    {
        return GetData("strings", key, "text");
    }

    /// <summary>Activates the object and everything below it.</summary>
    public static void ActivateAll(GameObject activeObject)
    {
        activeObject.SetActive(true);
        foreach (Transform child in activeObject.transform)
            ActivateAll(child.gameObject);
    }

    /// <summary>Only the active window's timers and tasks run. The camera is the one that takes the window's clicks.</summary>
    public static void ChangeActiveWindow(int window, string cameraName)
    {
        JVars.pActiveWindow = window;
    }
}
