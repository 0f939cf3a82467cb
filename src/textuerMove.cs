/*
 * Fades a portrait in. offMove hides it at alpha 0 and initMove shows it again. Update then raises
 * alpha by 2 per second and clamps it at 1, which takes about half a second. TextureOnOff tints it
 * white or black.
 */
using UnityEngine;

public class textuerMove : MonoBehaviour {
	[SerializeField]
	private UITexture TextureObj;

	public void initMove()
	{
		offMove();
		this.TextureObj.gameObject.SetActive(true);
	}
	
	void Update() {
		if(TextureObj.alpha<1)
		{
			TextureObj.alpha += Time.deltaTime*2;
			if(TextureObj.alpha>=1)
			{
				TextureObj.alpha=1;
			}
		}
	
	}
	
	public void setTextuer(Texture2D tex)
	{
		TextureObj.mainTexture = tex;
	}
	
	public void offMove()
	{
		this.TextureObj.gameObject.SetActive(false);
		this.TextureObj.alpha=0;
	}
	
	public void TextureOnOff(bool onoff)
	{
		if(onoff)
		{
			TextureObj.color = new Color(1,1,1);
		}
		else{
			TextureObj.color = new Color(0,0,0);
		}
	}
}
