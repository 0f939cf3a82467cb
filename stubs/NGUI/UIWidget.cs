// Stand-in for NGUI's widget family (UIWidget, UISprite, UILabel, UITexture), not the real plug-in:
// nothing is drawn; each widget keeps its colour, alpha, size and content so the runner can show them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
