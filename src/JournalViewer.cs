/*
 * Builds the journal screen: JournalViewer creates 100 row views once, and each tab press or Show
 * reloads them from JournalManager. JournalManager pairs every JournalItem with an unlocked flag
 * stored in PlayerPrefs. Clicking an unlocked row copies its text into a shared content area, and
 * that area's scroll length is resized a frame later. TimeExtension keeps a pause counter, so
 * every panel that paused must close before time runs again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class JournalItemView : MonoBehaviour
{
    public tk2dTextMesh Content;


    public tk2dTextMesh Text;

    public tk2dUIItem Item;

    public Journal ItemModel;

    public tk2dUIScrollableArea contentArea;

	// Use this for initialization
	void Start () {
        // Added once; it reads ItemModel at click time, and a hidden row has none.
        Item.OnClick += () =>
        {
            if (ItemModel != null && ItemModel.Unlocked)
            {
                Content.text = ItemModel.Item.Text;
            }
            else
            {
                Content.text = string.Empty;
            }
            Content.Commit();
            StartCoroutine(CalculateLength());
        };
	}

    public void Refresh()
    {
        if (ItemModel.Unlocked)
        {
            Text.text = ItemModel.Item.Name;
        }
        else
        {
            // Locked entries show only a placeholder name.
            Text.text = "???";
        }
    }

    IEnumerator CalculateLength()
    {
        // Waits one frame so the committed text mesh has updated bounds before they are measured.
        yield return null;
        var bounds = Assets.Scripts.Base.Helper.GetRendererBoundsInChildren(contentArea.contentContainer.transform, contentArea.contentContainer.transform);
        float contentSize = (contentArea.scrollAxes == tk2dUIScrollableArea.Axes.XAxis) ? bounds.size.x : bounds.size.y;
        // Adds a 2% margin to the measured size; for example, a height of 10 gives a scroll length
        // of 10.2.
        contentArea.ContentLength = contentSize*1.02f;
        contentArea.Value = 0;
    }

    public void Hide()
    {
        Text.text = string.Empty;
        ItemModel = null;
    }
}

public class JournalManager : MonoBehaviour
{
    private static JournalManager _journal;
    public static JournalManager Journal
    {
        get
        {
            if ((object)_journal == null)
            {
                // Created with new rather than AddComponent, so it is not attached to any
                // GameObject and compares equal to null; only its plain methods are used.
                _journal = new JournalManager();
            }
            return _journal;
        }
    }

    public void UnlockItem(string id)
    {
        var journalItem = JournalTexts.Objects.Items.FirstOrDefault(p => p.Id == id);
        // Unknown ids write nothing; a known id sets "Journal_" plus the id to 1, and PlayerPrefs
        // is saved at once.
        if (journalItem != null)
        {
            PlayerPrefs.SetInt("Journal_" + id, 1);
            PlayerPrefs.Save();
        }
    }

    public IEnumerable<Journal> GetItems()
    {
        // Built lazily: every enumeration re-reads PlayerPrefs and creates new Journal objects.
        return JournalTexts.Objects.Items.Select(i => new Journal
        {
            Item = i,
            Unlocked = PlayerPrefs.GetInt("Journal_" + i.Id, 0) == 1
        });
    }
}

public class Journal
{
    public bool Unlocked;

    public JournalItem Item;
}

public class JournalViewer : MonoBehaviour
{
    public tk2dUIItem[] Tabs;

    public JournalItemView[] Items;

    public tk2dTextMesh Content;

    public GameObject ItemViewPrefab;

    public Transform parent;

    public tk2dUIScrollableArea area;

    public tk2dUIScrollableArea contentArea;

    public tk2dUIToggleButton ToggleButton;

    public tk2dUIItem redTab;

    public tk2dUIItem blueTab;
    
    // Use this for initialization
	void Start ()
	{
        ToggleButton.OnToggle += obj =>
        {
            if (obj.IsOn)
            {
                Show();
            }
            else
            {
                Hide();
            }
        };

        redTab.OnClick += () =>
                              {
                                  LoadTab(0);
                              };

        blueTab.OnClick += () =>
        {
            LoadTab(1);
        };

	    var views = new List<JournalItemView>();

        // Rows are 1.2 units apart, matching the 1.2 per row that LoadTab uses for the list's
        // scroll length.
        for (int i = 0; i < 100; i++)
        {
            var instance = Instantiate(ItemViewPrefab, new Vector3(0, -1.2f * i), new Quaternion());
            (instance as GameObject).transform.parent = parent;
            (instance as GameObject).transform.localPosition = new Vector3(0, -1.2f * i, -1);

            var viewItem = (instance as GameObject).GetComponent<JournalItemView>();
            // Every row shares the one Content text mesh and content area.
            viewItem.Content = Content;
            viewItem.contentArea = contentArea;
            views.Add(viewItem);
        }
	    foreach (var tab in Tabs)
	    {
	        // Copied into a local so each closure logs its own tab's name and not the shared loop
	        // variable's.
	        tk2dUIItem tab1 = tab;
	        tab.OnClick += () =>
	                           {
	                               Debug.Log(tab1.name);

	                           };
	    }

        Items = views.ToArray();
	}

    void LoadTab(int id)
    {
        var items = JournalManager.Journal.GetItems();
        // Tab id selects a block of 100 Index values: id 1 keeps Index 100 to 199.
        var tabItems = items.Where(i => i.Item.Index >= 100*id && i.Item.Index < (100*(id + 1)));
        tabItems = tabItems.OrderBy(i => i.Item.Index);

        // tabItems is re-evaluated by every Count and ElementAt call, rebuilding and re-sorting the
        // list each time.
        for (int j = 0; j < tabItems.Count(); j++)
        {
            Items[j].ItemModel = tabItems.ElementAt(j);
            Items[j].Refresh();
        }

        for (int j = tabItems.Count(); j < 100; j++)
        {
            // Unused rows drop their model, so clicking them clears the content text.
            Items[j].Hide();
        }
        // For example, 7 entries give a scroll length of 8.4.
        area.ContentLength = 1.2f * tabItems.Count();
        area.Value = 0;
        contentArea.Value = 0;
    }

    public void Show()
    {
        LoadTab(0);
        transform.localPosition = new Vector3(0, 0, -2f);
        TimeExtension.Pause();
    }

    public void Hide()
    {
        transform.localPosition = new Vector3(10000, 10000, -2f);
        TimeExtension.Resume();
    }
}

public static class TimeExtension
{
    public static int PauseCount;
    public static void Pause()
    {
        PauseCount ++;
        // Time stays stopped while any Pause call has no matching Resume.
        if (PauseCount > 0)
        {
            Time.timeScale = 0;    
        }
    }

    public static void Resume()
    {
        // Two Pause calls followed by one Resume leave the count at 1, and time stays stopped.
        PauseCount--;
        if (PauseCount < 1)
        {
            Time.timeScale = 1;
        }
    }

    public static void ForceResume()
    {
        // Drops every outstanding pause at once.
        PauseCount = 0;
        Time.timeScale = 1;
    }
}
