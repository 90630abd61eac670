// Stand-in for the NGUI inventory example classes: item templates in databases, game items with
// quality and level, an equipment holder and an item slot that swaps the held item on click.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

    public int id16;
    public string name;
    public Slot slot = Slot.None;
    public int minItemLevel = 1, maxItemLevel = 50;
}

public class InvGameItem
{
    public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

    public int itemID;
    public InvBaseItem baseItem;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem bi) { itemID = id; baseItem = bi; }
    public string name => baseItem == null ? null : quality + " " + baseItem.name;
}

/// <summary>Item templates. An item's ID is its database's ID times 65536 plus its id16.</summary>
public class InvDatabase : MonoBehaviour
{
    public static InvDatabase[] list = new InvDatabase[0];
    public int databaseID;
    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable()
    {
        var all = new List<InvDatabase>(list);
        all.RemoveAll(d => !d);
        if (!all.Contains(this)) all.Add(this);
        list = all.ToArray();
    }

    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in list)
            if (db && db.databaseID == id >> 16)
                return db.items.Find(i => i.id16 == (id & 0xFFFF));
        return null;
    }
}

public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    /// <summary>Puts the item into its slot and returns the one it replaces; an item of another
    /// slot is handed back and the slot keeps what it had.</summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (item?.baseItem != null && item.baseItem.slot != slot) return item;
        InvGameItem old = GetItem(slot);
        if (item == null) items.Remove(slot);
        else items[slot] = item;
        return old;
    }

    public InvGameItem Equip(InvGameItem item) => item?.baseItem == null ? item : Replace(item.baseItem.slot, item);
    public InvGameItem GetItem(InvBaseItem.Slot slot) => items.TryGetValue(slot, out InvGameItem i) ? i : null;
}

public static class NGUITools
{
    /// <summary>A whole number from min to max, both included.</summary>
    public static int RandomRange(int min, int max) => min == max ? min : Random.Range(min, max + 1);
}

/// <summary>Shows its observed item in its label; a click swaps the held item into the slot.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
    public static InvGameItem held;
    public Text label;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    void OnClick() => held = Replace(held);

    void Update()
    {
        if (label != null) label.text = observedItem?.name ?? "";
    }
}
