using UnityEngine;

/// <summary>
/// Equipment slot should only allow items of the specified type.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
    public InvEquipment equipment;
    public InvBaseItem.Slot slot;

    /// <summary>
    /// Item that's currently in the slot.
    /// </summary>

    protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

    /// <summary>
    /// Equip the specified item.
    /// </summary>

    protected override InvGameItem Replace(InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
