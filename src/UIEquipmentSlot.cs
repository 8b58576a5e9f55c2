using UnityEngine;

/// <summary>
/// Very simple way to slot items -- make it a child of UIItemSlot and set the right equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Without equipment no item is shown.
	/// </summary>
	override protected InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Without equipment the item is returned unchanged, so the caller keeps it.
	/// </summary>
	override protected InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
