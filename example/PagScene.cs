using UnityEngine;

/// <summary>The "pag" scene Library.PagGo loads: the point-ad home started by pagStart.</summary>
public static class PagScene
{
	public static void Build()
	{
		SceneKit.CameraObj("Main Camera");
		SceneKit.Obj("pagStart").AddComponent<pagStart>();
	}
}
