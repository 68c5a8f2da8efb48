// Stand-in for NGUI's inventory example: item databases, base and game items, a character's
// equipment and the clickable item slots, with what the example scripts of src/ call.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { Hand, Head }

	public int id;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
}

public class InvGameItem
{
	// The callers draw a quality from 0 to 11.
	public enum Quality { Lowest = 0, Highest = 11 }

	public readonly InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi) { baseItem = bi; }
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	// The first item of that id in any database, else null.
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item)
	{
		return Replace(item.baseItem.slot, item);
	}

	// Puts the item in the slot and returns what was there; an item of another slot is handed back.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem before = GetItem(slot);
		if (item == null) equipped.Remove(slot); else equipped[slot] = item;
		return before;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return equipped.TryGetValue(slot, out item) ? item : null;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	// The item picked up by the last click, carried to the next slot clicked.
	public static InvGameItem held;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		if (held != null || observedItem != null) held = Replace(held);
	}
}
