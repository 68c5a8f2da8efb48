using UnityEngine;
using Xunit;

// The NGUI inventory examples, run through their own code on an item database made here.
public class InventoryTests
{
	static InvBaseItem Item(GameObject db, int id16, InvBaseItem.Slot slot, int level)
	{
		var item = new InvBaseItem { id16 = id16, slot = slot, minItemLevel = level, maxItemLevel = level };
		db.GetComponent<InvDatabase>().items.Add(item);
		return item;
	}

	static GameObject Database(int id)
	{
		var go = new GameObject("Db" + id);
		go.AddComponent<InvDatabase>().databaseID = id;
		return go;
	}

	[Fact]
	public void EquipItemsEquipsTheListedIdsOnceAndGoes()
	{
		Engine.Reset();
		Item(Database(0), 3, InvBaseItem.Slot.Body, 1);
		var sword = Item(Database(1), 3, InvBaseItem.Slot.Weapon, 7);
		var player = new GameObject("Player");
		// The high 16 bits pick database 1; 99 is in no database and is skipped.
		player.AddComponent<EquipItems>().itemIDs = new[] { (1 << 16) | 3, 99 };
		Engine.Frame();
		var equip = player.GetComponent<InvEquipment>();
		Assert.Same(sword, equip.GetItem(InvBaseItem.Slot.Weapon).baseItem);
		Assert.Equal(7, equip.GetItem(InvBaseItem.Slot.Weapon).itemLevel);
		Assert.Null(equip.GetItem(InvBaseItem.Slot.Body));
		Assert.True(player.GetComponent<EquipItems>() == null);
	}

	[Fact]
	public void EquipRandomItemEquipsFromTheFirstDatabaseOnTap()
	{
		Engine.Reset();
		var shield = Item(Database(0), 1, InvBaseItem.Slot.Shield, 4);
		var equip = new GameObject("Player").AddComponent<InvEquipment>();
		var button = new GameObject("Button");
		button.AddComponent<EquipRandomItem>().equipment = equip;
		UICamera.Tap(button);
		Assert.Same(shield, equip.GetItem(InvBaseItem.Slot.Shield).baseItem);
		Assert.Equal(4, equip.GetItem(InvBaseItem.Slot.Shield).itemLevel);
	}

	[Fact]
	public void EquipmentSlotTakesAndGivesBackOnlyItsKindOfItem()
	{
		Engine.Reset();
		var db = Database(0);
		var sword = new InvGameItem(0, Item(db, 0, InvBaseItem.Slot.Weapon, 1));
		var shield = new InvGameItem(1, Item(db, 1, InvBaseItem.Slot.Shield, 1));
		var equip = new GameObject("Player").AddComponent<InvEquipment>();
		equip.Equip(sword);
		var go = new GameObject("WeaponSlot");
		var slot = go.AddComponent<UIEquipmentSlot>();
		slot.equipment = equip;
		slot.slot = InvBaseItem.Slot.Weapon;
		UIItemSlot.held = null;
		UICamera.Tap(go);
		Assert.Same(sword, UIItemSlot.held);
		Assert.Null(equip.GetItem(InvBaseItem.Slot.Weapon));
		UIItemSlot.held = shield;
		UICamera.Tap(go);
		Assert.Same(shield, UIItemSlot.held);
		UIItemSlot.held = sword;
		UICamera.Tap(go);
		Assert.Null(UIItemSlot.held);
		Assert.Same(sword, equip.GetItem(InvBaseItem.Slot.Weapon));
	}
}
