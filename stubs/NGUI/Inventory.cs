// Stand-in for NGUI's example inventory (InvBaseItem, InvGameItem, InvDatabase, InvEquipment), not
// the real plug-in: item kinds with a level range, rolled items, databases in the scene, equipment.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public int id;
	public string name = string.Empty;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	// Twelve grades; EquipItems and EquipRandomItem roll 0 to 11.
	public enum Quality
	{
		Poor,
		Common,
		Uncommon,
		Fine,
		Good,
		Great,
		Superior,
		Rare,
		Exceptional,
		Epic,
		Mythic,
		Legendary,
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// Every database in the scene.
	public static InvDatabase[] list
	{
		get { return FindObjectsOfType<InvDatabase>(); }
	}

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
		{
			foreach (InvBaseItem item in db.items)
			{
				if (item.id == id) return item;
			}
		}
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	public List<InvGameItem> equippedItems = new List<InvGameItem>();

	// One item per base item: equipping a second of the same kind replaces the first, which is returned.
	public InvGameItem Equip(InvGameItem item)
	{
		for (int i = 0; i < equippedItems.Count; i++)
		{
			if (equippedItems[i].baseItem == item.baseItem)
			{
				InvGameItem old = equippedItems[i];
				equippedItems[i] = item;
				return old;
			}
		}
		equippedItems.Add(item);
		return null;
	}
}
