/*
 * Inventory entry for key-type items with a count that can be raised or spent. Use refuses to
 * spend more than is held and, when the count reaches zero, calls RemoveItem on the player's
 * inventory.
 */
using UnityEngine;

public class KeyItem : IInventoryItem
{
    public KeyItem(string name, string localizedName, string icon, int count, string description)
    {
        Name = name;
        LocalizedName = localizedName;
        Icon = icon;
        Count = count;
        Description = description;
    }

    public void AddCount(int count)
    {
        Count = Count + count;
    }

    public bool Use(GameObject target, int count)
    {
        // With a count of 2, using 3 returns false and changes nothing; using 2 leaves 0 and
        // removes the item.
        if (Count - count < 0)
        {
            return false;
        }

        Count = Count - count;

        if (Count <= 0)
        {
            PlayerInventory.Inventory.RemoveItem(this);
        }

        return true;
    }

    public void Clear()
    {
        Count = 0;
    }

    public string Name { get; private set; }

    public string LocalizedName { get; private set; }

    public string Icon { get; private set; }

    public ItemType Type
    {
        get
        {
            return ItemType.Key;
        }
    }

    public int Count { get; private set; }

    public string Description { get; private set; }
}
