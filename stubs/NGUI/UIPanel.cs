// Stand-in for NGUI's UIPanel, UIScrollView and UIAnchor (not the real plug-in): they keep what the
// scripts set; nothing is clipped, scrolled or anchored.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 baseClipRegion;
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
	}
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}
