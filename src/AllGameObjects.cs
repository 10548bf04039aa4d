/*
 * Lazily loads one item catalog asset from Resources and turns its Key-type definitions into
 * inventory items whose counts come from PlayerPrefs. The Objects getter caches both the asset and
 * the built Items list, so later PlayerPrefs changes are not read again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllGameObjects : ScriptableObject
{
    private static AllGameObjects _objects;
    public static AllGameObjects Objects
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

    public List<GameItem> GameItems;

    public List<IInventoryItem> Items;

    public static AllGameObjects LoadItems()
    {
        return (AllGameObjects) Resources.Load("GameItems");
    }

    public List<IInventoryItem> GetItems()
    {
        var res = new List<IInventoryItem>();

        foreach (var gameItem in GameItems)
        {
            // Only Key entries become items; each count is read from "Inventory_" plus the item
            // name and is 0 when no value is saved.
            if (gameItem.Type == ItemType.Key)
                res.Add(new KeyItem(gameItem.Name, gameItem.LocalizedName, gameItem.Icon, PlayerPrefs.GetInt("Inventory_" + gameItem.Name, 0), gameItem.Description));
        }

        return res;
    }
}
