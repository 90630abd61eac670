/*
 * At startup, equips each item whose ID resolves through InvDatabase.FindByID onto the
 * InvEquipment on this GameObject, adding that component if it is missing, and then destroys this
 * component. Each item gets a random quality and a random level from its template's range, and an
 * unresolved ID only logs a warning.
 */
using UnityEngine;

/// <summary>
/// Most games have characters equip items dynamically. This shows you how you can do this easily.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    public int[] itemIDs;

    void Start()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment eq = GetComponent<InvEquipment>();
            if (eq == null) eq = gameObject.AddComponent<InvEquipment>();
            // Random.Range with int arguments excludes the upper bound, so the quality index is 0
            // through 11.
            const int maxQuality = 12;

            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                var id = itemIDs[i];
                var template = InvDatabase.FindByID(id);

                if (template != null)
                {
                    var item = new InvGameItem(id, template);
                    item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
                    item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
                    eq.Equip(item);
                }
                else
                {
                    Debug.LogWarning("Can't resolve the item ID of " + id);
                }
            }
        }

        // This runs even when itemIDs is null or empty, so the component is gone after its first
        // Start.
        Destroy(this);
    }
}
