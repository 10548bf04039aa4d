// Stand-in for Unibill (in-app billing): the store answers unpaid; currencies are kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
    public PurchasableItem(string id, string price) { Id = id; localizedPriceString = price; }
    public string Id { get; private set; }
    public string localizedPriceString { get; private set; }
}

public class PurchaseEvent
{
    public PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
    public PurchasableItem PurchasedItem { get; private set; }
}

public static class Unibiller
{
    static readonly PurchasableItem[] items =
    {
        new PurchasableItem("full_game", "$1.99"),
        new PurchasableItem("gold_100", "$0.99"),
        new PurchasableItem("gold_500", "$3.99"),
    };
    static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();

    public static bool Initialised { get; private set; }
    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

    public static void Initialise()
    {
        Initialised = true;
        if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        return Array.Find(items, i => i.Id == id);
    }

    public static void initiatePurchase(string id)
    {
        Debug.Log("Unibill: purchase of " + id + " requested; the store answered nothing (unpaid)");
    }

    public static void restoreTransactions()
    {
        Debug.Log("Unibill: restore requested; the store answered nothing (unpaid)");
    }

    public static int GetPurchaseCount(string id)
    {
        int n;
        return purchases.TryGetValue(id, out n) ? n : 0;
    }

    public static decimal GetCurrencyBalance(string currency)
    {
        return decimal.Parse(PlayerPrefs.GetString("Unibill.balance." + currency, "0"), CultureInfo.InvariantCulture);
    }

    public static void CreditBalance(string currency, decimal amount)
    {
        PlayerPrefs.SetString("Unibill.balance." + currency, (GetCurrencyBalance(currency) + amount).ToString(CultureInfo.InvariantCulture));
    }

    public static bool DebitBalance(string currency, decimal amount)
    {
        if (amount > GetCurrencyBalance(currency)) return false;
        CreditBalance(currency, -amount);
        return true;
    }

    // Tests only: the one way a purchase is ever recorded.
    public static void RecordPurchaseForTest(string id)
    {
        purchases[id] = GetPurchaseCount(id) + 1;
        if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(GetPurchasableItemById(id)));
    }

    // Tests only: forget initialisation, handlers and recorded purchases.
    public static void ResetForTest()
    {
        Initialised = false;
        onBillerReady = null;
        onPurchaseCompleteEvent = null;
        purchases.Clear();
    }
}
