/*
 * On Start, turns each configured item ID into a game item with random quality and level, then
 * equips it on this object's InvEquipment, adding that component if it is missing. IDs the
 * database does not know are logged and skipped. The component then removes itself, even when the
 * list is empty.
 */
using UnityEngine;

/// <summary>
/// Equip all items prior to destroying self. Attach to items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment ie = GetComponent<InvEquipment>();
			if (ie == null) ie = gameObject.AddComponent<InvEquipment>();

			const int lastLegendary = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem newItem = new InvGameItem(id, baseItem);
					// The int overload excludes 12, so quality is 0 to 11.
					newItem.quality = (InvGameItem.Quality)Random.Range(0, lastLegendary);
					newItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					ie.Equip(newItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Removes only this component. The equipment and the GameObject stay.
		Destroy(this);
	}
}
