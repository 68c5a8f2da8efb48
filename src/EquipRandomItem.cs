using UnityEngine;

/// <summary>
/// Example script that equips a random item from the database.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
    public InvEquipment equipment;

    void OnClick()
    {
        if (equipment == null) return;

        // Get the list of inventory items
        var items = InvDatabase.list[0].items;
        // An empty list equips nothing.
        if (items.Count == 0) return;

        const int maxQuality = 12;
        // Integer Random.Range excludes its upper bound, so the index always falls inside the
        // list. Quality below is likewise 0 to 11.
        int index = Random.Range(0, items.Count);

        // Get a random item and equip it on the player
        InvBaseItem baseItem = items[index];
        InvGameItem item = new InvGameItem(index, baseItem);
        item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
        item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
        equipment.Equip(item);
    }
}
