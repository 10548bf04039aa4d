/*
 * Serializable item definition listed in the catalog asset; Key-type entries become KeyItem
 * inventory items.
 */
using System;
using UnityEngine;

[Serializable]
public class GameItem
{
    [SerializeField]
    public string Name;

    [SerializeField]
    public string LocalizedName;

    [SerializeField]
    public string Description;

    [SerializeField]
    public string Icon;

    [SerializeField]
    public ItemType Type;
}
