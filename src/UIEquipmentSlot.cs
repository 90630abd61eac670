/*
 * Binds an item slot to one InvEquipment slot for reading and replacing items; without equipment,
 * it shows nothing and returns items unchanged.
 */
using UnityEngine;

/// <summary>
/// Equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem
	{
		get { return equipment != null ? equipment.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		return equipment != null ? equipment.Replace(slot, item) : item;
	}
}
