using UnityEngine;

public enum ItemType
{
    Key
}

public interface IInventoryItem
{
    void AddCount(int count);

    bool Use(GameObject target, int count);

    void Clear();

    string Name { get; }

    string LocalizedName { get; }

    string Icon { get; }

    ItemType Type { get; }

    int Count { get; }

    string Description { get; }
}
