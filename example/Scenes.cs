using UnityEngine;

/// <summary>Registers every scene the game loads by name on the engine stand-in.</summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		Host.RegisterScene("Logo", LogoScene.Build);
		Host.RegisterScene("Title", TitleScene.Build);
		Host.RegisterScene("Game", GameScene.Build);
		Host.RegisterScene("pag", PagScene.Build);
		Host.RegisterScene("Inventory", InventoryScene.Build);
	}
}
