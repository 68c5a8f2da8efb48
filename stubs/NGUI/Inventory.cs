// Stand-in for NGUI's inventory example: item databases, base and game items, a character's
// equipment and the clickable item slots.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	public int id16;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi) { baseItem = bi; }
}

// A full item ID is the database ID in the high 16 bits and the item's id16 in the low ones.
public class InvDatabase : MonoBehaviour
{
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	public static InvBaseItem FindByID(int id32)
	{
		foreach (InvDatabase db in list)
			if (db.databaseID == id32 >> 16)
				foreach (InvBaseItem item in db.items)
					if (item.id16 == (id32 & 0xFFFF)) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item)
	{
		return item == null ? null : Replace(item.baseItem.slot, item);
	}

	// Puts the item in the slot and returns what was there; an item of another slot, or the
	// None slot, is refused and handed back.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || (item != null && item.baseItem.slot != slot)) return item;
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
