/*
 * On click, builds one item from a random entry in the first database's list, gives it random
 * quality and level, and equips it. Nothing happens if there is no target equipment or the list is
 * empty.
 */
using UnityEngine;

/// <summary>
/// Equip a random item of any type. Attach to buttons.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		const int lastLegendary = 12;

		// The upper bound is excluded, so randomIndex is always a valid list index.
		int randomIndex = UnityEngine.Random.Range(0, items.Count);
		InvBaseItem baseItem = items[randomIndex];
		InvGameItem newItem = new InvGameItem(randomIndex, baseItem);
		newItem.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, lastLegendary);
		newItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(newItem);
	}
}
