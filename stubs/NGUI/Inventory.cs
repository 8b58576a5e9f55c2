// Small replacement for NGUI's inventory example types that the project calls (written from its callers, not
// NGUI's code): items, databases, equipment, storage and item slots.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body, Head }

    public int id;
    public string name;
    public Slot slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
    public GameObject attachment;
}

public class InvGameItem
{
    public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

    public readonly int id;
    public readonly InvBaseItem baseItem;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        this.id = id;
        this.baseItem = baseItem;
    }

    public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}

/// <summary>A list of base items; every enabled database is in the static list.</summary>
public class InvDatabase : MonoBehaviour
{
    public static readonly List<InvDatabase> list = new List<InvDatabase>();
    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable()
    {
        list.RemoveAll(d => d == null);
        list.Add(this);
    }

    public static InvBaseItem FindByID(int id)
    {
        list.RemoveAll(d => d == null);
        foreach (InvDatabase db in list)
        {
            InvBaseItem item = db.items.Find(i => i.id == id);
            if (item != null) return item;
        }
        return null;
    }
}

/// <summary>One item a slot; an item's attachment goes onto the attachment points of its slot.</summary>
public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

    /// <summary>Puts the item into the slot and returns the one it replaced; an item of another slot is handed back.</summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (item != null && item.baseItem.slot != slot) return item;
        InvGameItem previous = GetItem(slot);
        equipped[slot] = item;
        // The attachment points (the project's InvAttachmentPoint) are found by their slot field and told to Attach.
        foreach (MonoBehaviour point in GetComponentsInChildren<MonoBehaviour>())
            if (point.GetType().Name == "InvAttachmentPoint" && slot.Equals(point.GetType().GetField("slot").GetValue(point)))
                Engine.Send(point, "Attach", item == null ? null : item.baseItem.attachment);
        return previous;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        return equipped.TryGetValue(slot, out InvGameItem item) ? item : null;
    }
}

public class UIItemStorage : MonoBehaviour
{
    public List<InvGameItem> items = new List<InvGameItem>();

    public InvGameItem GetItem(int slot) { return slot < items.Count ? items[slot] : null; }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        while (items.Count <= slot) items.Add(null);
        InvGameItem previous = items[slot];
        items[slot] = item;
        return previous;
    }
}

/// <summary>A click swaps the item held by the cursor with the slot's; the label shows the slot's item.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
    public static InvGameItem held;
    public UILabel label;

    abstract protected InvGameItem observedItem { get; }

    abstract protected InvGameItem Replace(InvGameItem item);

    void OnClick()
    {
        held = Replace(held);
    }

    void Update()
    {
        if (label != null) label.text = observedItem == null ? "" : observedItem.name;
    }
}
