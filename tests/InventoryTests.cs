/*
 * Builds item databases by hand and runs the NGUI inventory example components on them through
 * Engine frames and UICamera taps. Each test starts with Engine.Reset, then creates one or two
 * databases with Database and fills them with Item.
 */
using UnityEngine;
using Xunit;

// The NGUI inventory examples, run through their own code on an item database made here.
public class InventoryTests
{
	static InvBaseItem Item(GameObject db, int id, InvBaseItem.Slot slot, int level)
	{
		// The minimum and maximum level are equal, so the tests can expect that exact level on the
		// equipped item.
		var item = new InvBaseItem { id = id, slot = slot, minItemLevel = level, maxItemLevel = level };
		db.GetComponent<InvDatabase>().items.Add(item);
		return item;
	}

	static GameObject Database(string name)
	{
		var go = new GameObject(name);
		go.AddComponent<InvDatabase>();
		return go;
	}

	[Fact]
	public void EquipItemsEquipsTheListedIdsOnceAndGoes()
	{
		Engine.Reset();
		Item(Database("Db0"), 3, InvBaseItem.Slot.Head, 1);
		var sword = Item(Database("Db1"), 4, InvBaseItem.Slot.Hand, 7);
		var player = new GameObject("Player");
		// 99 is in no database and is skipped.
		player.AddComponent<EquipItems>().itemIDs = new[] { 4, 99 };
		// One frame is enough: by then EquipItems has equipped the sword at level 7 and removed
		// itself.
		Engine.Frame();
		var equip = player.GetComponent<InvEquipment>();
		Assert.Same(sword, equip.GetItem(InvBaseItem.Slot.Hand).baseItem);
		Assert.Equal(7, equip.GetItem(InvBaseItem.Slot.Hand).itemLevel);
		Assert.Null(equip.GetItem(InvBaseItem.Slot.Head));
		// Compared with == because a destroyed Unity component equals null only through Unity's
		// overloaded operator.
		Assert.True(player.GetComponent<EquipItems>() == null);
	}

	[Fact]
	public void EquipRandomItemEquipsFromTheFirstDatabaseOnTap()
	{
		Engine.Reset();
		var hat = Item(Database("Db0"), 1, InvBaseItem.Slot.Head, 4);
		var equip = new GameObject("Player").AddComponent<InvEquipment>();
		var button = new GameObject("Button");
		button.AddComponent<EquipRandomItem>().equipment = equip;
		// Only one item exists, so the random choice is fixed.
		UICamera.Tap(button);
		Assert.Same(hat, equip.GetItem(InvBaseItem.Slot.Head).baseItem);
		Assert.Equal(4, equip.GetItem(InvBaseItem.Slot.Head).itemLevel);
	}

	[Fact]
	public void EquipmentSlotTapTakesItsItemOut()
	{
		Engine.Reset();
		var sword = new InvGameItem(0, Item(Database("Db0"), 0, InvBaseItem.Slot.Hand, 1));
		var equip = new GameObject("Player").AddComponent<InvEquipment>();
		equip.Equip(sword);
		var go = new GameObject("HandSlot");
		var slot = go.AddComponent<UIEquipmentSlot>();
		slot.equipment = equip;
		// held is static and shared across tests, so it is cleared before the tap.
		UIItemSlot.held = null;
		UICamera.Tap(go);
		Assert.Same(sword, UIItemSlot.held);
		Assert.Null(equip.GetItem(InvBaseItem.Slot.Hand));
	}
}
