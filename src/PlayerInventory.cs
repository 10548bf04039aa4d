using System.Collections.Generic;

/// <summary>
/// The player's items: the list AllGameObjects builds from GameItems.
/// </summary>
public class PlayerInventory
{
    private static PlayerInventory _inventory;

    public static PlayerInventory Inventory
    {
        get
        {
            if (_inventory == null)
            {
                _inventory = new PlayerInventory();
            }
            return _inventory;
        }
    }

    public List<IInventoryItem> Items
    {
        get { return AllGameObjects.Objects.Items; }
    }

    public void Clear()
    {
        // Counts go to zero but the items stay, so each keeps its cell.
        foreach (var item in Items)
        {
            item.Clear();
        }
    }

    public void RemoveItem(IInventoryItem item)
    {
        Items.Remove(item);
    }
}
