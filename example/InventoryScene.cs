using UnityEngine;

/// <summary>
/// NGUI's example inventory: an item database, a character whose EquipItems equips its items on
/// start, and a button whose EquipRandomItem equips a random one on each click.
/// </summary>
public static class InventoryScene
{
	static readonly string[] ItemNames = { "Sword", "Shield", "Helmet", "Boots", "Ring" };

	public static void Build()
	{
		SceneKit.CameraObj("Main Camera");
		InvDatabase db = SceneKit.Obj("Item Database").AddComponent<InvDatabase>();
		for (int i = 0; i < ItemNames.Length; i++)
		{
			db.items.Add(new InvBaseItem { id = i, name = ItemNames[i], minItemLevel = 1, maxItemLevel = 20 });
		}
		GameObject chara = SceneKit.Obj("Character");
		InvEquipment equipment = chara.AddComponent<InvEquipment>();
		SceneKit.Add<EquipItems>(chara, "itemIDs", new int[] { 0, 1 });
		GameObject root = SceneKit.Obj("UI Root");
		UIButton button = SceneKit.Button(root, "EquipRandom");
		SceneKit.Add<EquipRandomItem>(button.gameObject, "equipment", equipment);
	}
}
