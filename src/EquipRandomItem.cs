using UnityEngine;

/// <summary>
/// Most games have characters equip items dynamically. This shows you how you can do this easily.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
    public InvEquipment equipment;

    void OnClick ()
    {
        if (equipment == null) return;
        // Draws only from the first database. An empty list does nothing.
        var list = InvDatabase.list[0].items;
        if (list.Count == 0) return;

        const int maxQuality = 12;
        // The integer range excludes list.Count, so this is always a valid index.
        var id = Random.Range(0, list.Count);
        var template = list[id];
        var item = new InvGameItem(id, template);
        // Quality is 0 to 11 because the upper bound is excluded.
        item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
        item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
        equipment.Equip(item);
    }
}
