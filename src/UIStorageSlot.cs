using UnityEngine;

/// <summary>
/// Very simple way to slot items -- make it a child of UIItemSlot and connect it to an itemSlot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	/// <summary>
	/// Without storage the slot shows nothing.
	/// </summary>
	override protected InvGameItem observedItem { get { return storage != null ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Without storage the item is handed back unchanged.
	/// </summary>
	override protected InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
