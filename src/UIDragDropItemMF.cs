using System;
using UnityEngine;
using View;

/// <summary>
/// A draggable skill icon. Dropped on a skill slot it raises onEquip (from the list) or
/// onChange (from another slot) with the slot's icon view; an equipped icon dropped anywhere
/// else raises onRemove.
/// </summary>
public class UIDragDropItemMF : UIDragDropItem
{
    public event Action<SkillIconView> onEquip;
    public event Action<SkillIconView> onChange;
    public event Action onRemove;

    public bool itemIsEquipped;

    public bool isSkillSlot;

    protected override void OnDragDropRelease(GameObject surface)
    {
        UIDragDropContainerMF container = surface != null ? surface.GetComponentInParent<UIDragDropContainerMF>() : null;
        if (container != null && container.isSkillSlot)
        {
            SkillIconView slotView = container.GetComponentInParent<SkillIconView>();
            if (isSkillSlot)
            {
                if (onChange != null) onChange(slotView);
            }
            else
            {
                if (onEquip != null) onEquip(slotView);
            }
        }
        else if (itemIsEquipped)
        {
            if (onRemove != null) onRemove();
        }

        base.OnDragDropRelease(surface);
    }
}
