// Stand-in for 2D Toolkit's sprites (tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite), not the real
// plug-in: nothing is drawn; each sprite keeps its colour, sprite name and clip rectangle.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public string spriteName = string.Empty;

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}
