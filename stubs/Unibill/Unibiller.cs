// Stand-in for Unibill (the in-app purchase plug-in for Unity): the store front of the game. It lists the items of
// the unibillInventory.json text asset that Resources holds, keeps a real in-memory ledger of virtual currencies
// ("Candy"), answers every paid purchase as failed (no billing here) and counts no purchases.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>The store: items, purchases and the virtual currency ledger.</summary>
public static class Unibiller
{
    const string InventoryPath = "unibillInventory.json";

    static PurchasableItem[] s_items = new PurchasableItem[0];
    static readonly Dictionary<string, decimal> s_balances = new Dictionary<string, decimal>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseDeferred;
    public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;
    public static event Action<Unibill.PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchasableItem> onPurchaseRefunded;

    /// <summary>Every item of the inventory (empty before Initialise).</summary>
    public static PurchasableItem[] AllPurchasableItems { get { return (PurchasableItem[])s_items.Clone(); } }

    /// <summary>The items bought once and kept (such as "Remove Ads").</summary>
    public static PurchasableItem[] AllNonConsumablePurchasableItems
    {
        get { return Array.FindAll(s_items, i => !i.m_consumable); }
    }

    /// <summary>Reads the inventory from Resources and raises onBillerReady.</summary>
    public static void Initialise()
    {
        TextAsset inventory = Resources.Load(InventoryPath) as TextAsset;
        UnibillState state = UnibillState.SUCCESS;
        try
        {
            s_items = inventory == null ? new PurchasableItem[0] : ReadInventory(inventory.text);
        }
        catch (JsonException e)
        {
            Debug.LogError("Unibill: " + InventoryPath + " is not valid: " + e.Message);
            s_items = new PurchasableItem[0];
        }
        if (s_items.Length == 0) state = UnibillState.CRITICAL_ERROR;
        if (onBillerReady != null) onBillerReady(state);
    }

    static PurchasableItem[] ReadInventory(string json)
    {
        List<PurchasableItem> items = new List<PurchasableItem>();
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            JsonElement root = doc.RootElement;
            string currency = root.GetProperty("isoCurrencySymbol").GetString();
            foreach (JsonElement e in root.GetProperty("items").EnumerateArray())
            {
                PurchasableItem item = new PurchasableItem(e.GetProperty("id").GetString(), e.GetProperty("name").GetString(),
                    e.GetProperty("type").GetString() == "consumable", e.GetProperty("price").GetDecimal(), currency);
                items.Add(item);
            }
        }
        return items.ToArray();
    }

    /// <summary>Asks the store to charge for the item: with no billing here it always fails (onPurchaseFailed).</summary>
    public static void initiatePurchase(PurchasableItem item)
    {
        if (onPurchaseFailed != null)
            onPurchaseFailed(new Unibill.PurchaseFailedEvent(item, Unibill.PurchaseFailureReason.BILLING_UNAVAILABLE, "Billing is not available on this device."));
    }

    /// <summary>Purchase by item id; an id not in the inventory is logged and nothing is raised.</summary>
    public static void initiatePurchase(string purchasableId)
    {
        PurchasableItem item = Find(purchasableId);
        if (item == null) Debug.LogError("Unibill: unknown purchasable item id '" + purchasableId + "'");
        else initiatePurchase(item);
    }

    /// <summary>How many times the item was bought: never, with no billing here.</summary>
    public static int GetPurchaseCount(PurchasableItem item)
    {
        return 0;
    }

    /// <summary>Raises onTransactionsRestored(true); the items owned are those GetPurchaseCount already counts.</summary>
    public static void restoreTransactions()
    {
        if (onTransactionsRestored != null) onTransactionsRestored(true);
    }

    /// <summary>Adds to the currency's balance.</summary>
    public static void CreditBalance(string currencyId, decimal amount)
    {
        s_balances[currencyId] = GetCurrencyBalance(currencyId) + amount;
    }

    /// <summary>Takes from the currency's balance when it holds enough; false (and no change) otherwise.</summary>
    public static bool DebitBalance(string currencyId, decimal amount)
    {
        decimal balance = GetCurrencyBalance(currencyId);
        if (balance < amount) return false;
        s_balances[currencyId] = balance - amount;
        return true;
    }

    public static decimal GetCurrencyBalance(string currencyId)
    {
        decimal balance;
        return s_balances.TryGetValue(currencyId, out balance) ? balance : 0m;
    }

    static PurchasableItem Find(string id)
    {
        return Array.Find(s_items, i => i.Id == id);
    }

    /// <summary>Empties the inventory, the ledger, the purchases and the listeners (the engine reset calls it).</summary>
    internal static void Reset()
    {
        s_items = new PurchasableItem[0];
        s_balances.Clear();
        onBillerReady = null;
        onTransactionsRestored = null;
        onPurchaseDeferred = null;
        onPurchaseFailed = null;
        onPurchaseCompleteEvent = null;
        onPurchaseRefunded = null;
    }
}

/// <summary>How initialisation went.</summary>
public enum UnibillState
{
    SUCCESS,
    CRITICAL_ERROR
}

/// <summary>An item of the store inventory.</summary>
public class PurchasableItem
{
    internal readonly bool m_consumable;

    internal PurchasableItem(string id, string name, bool consumable, decimal price, string currency)
    {
        Id = id;
        this.name = name;
        m_consumable = consumable;
        localizedPrice = price;
        isoCurrencySymbol = currency;
    }

    public string Id { get; private set; }
    public string name { get; private set; }
    public decimal localizedPrice { get; private set; }
    public string isoCurrencySymbol { get; private set; }
}
