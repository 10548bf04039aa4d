/*
 * Lazily loads the journal text asset from Resources and caches it. Each JournalItem holds an Id
 * used for unlock flags, a display name, an Index and body text. Reading Objects replaces Items
 * with a copy holding the same entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Книга с содержанием
/// </summary>
public class JournalTexts : ScriptableObject
{
    private static JournalTexts _objects;
    public static JournalTexts Objects
    {
        get
        {
            if (_objects == null)
            {
                _objects = LoadItems();
                _objects.Items = _objects.GetItems();
            }

            return _objects;
        }
    }

    public List<JournalItem> Items;

    public static JournalTexts LoadItems()
    {
        return (JournalTexts)Resources.Load("JournalItems");
    }

    public List<JournalItem> GetItems()
    {
        var res = new List<JournalItem>();

        foreach (var journalItem in Items)
        {
             res.Add(journalItem);
        }

        return res;
    }
}

[Serializable]
public class JournalItem
{
    [SerializeField]
    public string Id;

    [SerializeField]
    public string Name;

    /// <summary>
    /// JournalViewer puts Index 0 to 99 on the first tab and 100 to 199 on the second, ordered by
    /// Index.
    /// </summary>
    [SerializeField]
    public int Index;

    [SerializeField]
    public string Text;
}
