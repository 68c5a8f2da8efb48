using UnityEngine;

/// <summary>
/// Example script that equips the specified items on the player on startup.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    public int[] itemIDs;

    void Start()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment equip = GetComponent<InvEquipment>();
            // An InvEquipment component is added when this object has none, so the items always
            // have somewhere to go.
            if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

            const int maxQuality = 12;

            // Equip each listed item on the player with a random quality and level
            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int id = itemIDs[i];
                InvBaseItem baseItem = InvDatabase.FindByID(id);

                if (baseItem != null)
                {
                    InvGameItem item = new InvGameItem(id, baseItem);
                    // Integer Random.Range excludes its upper bound, so quality is 0 to 11.
                    item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
                    item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
                    equip.Equip(item);
                }
                else Debug.LogWarning("Can't resolve the item ID of " + id);
            }
        }
        // Only this component is removed, and this happens even when the list is empty or null.
        // The equipping runs once.
        Destroy(this);
    }
}
