/*
 * Displays the player's inventory in a fixed grid of cells and shows the icon and description of a
 * clicked item. InventoryView fills cells from PlayerInventory items with a nonzero count, and
 * each InventoryItemView raises OnClick with its current item. The toggle button shows the panel
 * and pauses time, or moves it off-screen and resumes.
 */
using System;
using UnityEngine;
using System.Linq;

public class InventoryItemView : MonoBehaviour
{
    public tk2dSprite Sprite;

    public tk2dTextMesh Count;

    public int Index;

    private tk2dUIItem _uiItem;

    private IInventoryItem _item;

    public event Action<IInventoryItem> OnClick;
    

    public void Start()
    {
        _uiItem = GetComponent<tk2dUIItem>();

        if (_uiItem != null)
        {
            // Forwards the tk2d click only while the cell holds an item, so empty cells raise
            // nothing.
            _uiItem.OnClick += () =>
            {
                Debug.Log("OnClick");
                if (OnClick != null && _item != null)
                {
                    OnClick(_item);
                }
            };
        }
    }

    public void SetContent(IInventoryItem item)
    {

        Sprite.color = new Color(1, 1, 1, 1);
        _item = item;
        Sprite.SetSprite(item.Icon);
        Count.text = item.Count.ToString();
    }

    public void Clear()
    {
        // A fully transparent color hides the sprite without swapping it.
        Sprite.color = new Color(0, 0, 0, 0);
        Count.text = string.Empty;
        _item = null;
    }
}

public class InventoryView : MonoBehaviour
{
    public InventoryItemView[] Cells;

    public tk2dTextMesh Description;

    public tk2dSprite SelectedItem;

    public tk2dUIToggleButton ToggleButton;
    
    private void Start()
    {
        // Clear is called on the shared inventory before the first Load fills the cells.
        PlayerInventory.Inventory.Clear();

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

        Load();

        foreach (var cell in Cells)
        {
            cell.OnClick += obj =>
            {
                Debug.Log("Clicked");
                SelectedItem.SetSprite(obj.Icon);
                Description.text = obj.Description;
            };
        }
    }

    private void Load()
    {
        foreach (var inventoryItemView in Cells)
        {
            inventoryItemView.Clear();
        }

        // index counts every item, zero-count ones included, so each item keeps a fixed cell:
        // counts [0, 3, 1] fill the cells whose Index is 1 and 2 and leave cell 0 empty.
        int index = 0;
        foreach (IInventoryItem item in PlayerInventory.Inventory.Items)
        {
            if (item.Count != 0)
            {
                var cell = Cells.FirstOrDefault(it => it.Index == index);
                if (cell != null)
                {
                    cell.SetContent(item);
                }
                else
                {
                    // Items with no cell of matching Index are only logged.
                    Debug.Log("Too many items");
                }
            }
            index++;
        }
    }
    
    public void Show()
    {
        Load();

        transform.localPosition = new Vector3(0,0,-2f);
        Description.text = string.Empty;
        SelectedItem.SetSprite("black-point-1px");
        // Each Show pauses once and each Hide resumes once through the shared TimeExtension
        // counter.
        TimeExtension.Pause();
    }

    public void Hide()
    {
        transform.localPosition = new Vector3(10000,10000,-2f);
        TimeExtension.Resume();
    }
}
