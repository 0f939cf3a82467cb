using UnityEngine;

/// <summary>
/// The Logo scene (splash): the camera, the two logo pieces, the cover sprite and UI_LogoMove,
/// plus the sound objects that live on through every later scene.
/// </summary>
public static class LogoScene
{
	public static void Build()
	{
		Camera cam = SceneKit.CameraObj("Main Camera");
		GameObject root = SceneKit.Obj("UI Root");
		GameObject pi = SceneKit.Sprite(root, "PI_obj", "logo_pi").gameObject;
		GameObject logo = SceneKit.Sprite(root, "LOGO_obj", "logo").gameObject;
		UISprite fead = SceneKit.Sprite(root, "Fead", "white");
		SceneKit.Add<UI_LogoMove>(SceneKit.Obj("UI_LogoMove", root),
			"PI_obj", pi,
			"LOGO_obj", logo,
			"fead", fead);
		SceneKit.SoundObjects();
	}
}
