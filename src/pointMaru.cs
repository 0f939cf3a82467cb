/*
 * Page dots: every sprite is set to "koma", then the one at nowIndex to "koma2". Start marks index
 * 0.
 */
using UnityEngine;

public class pointMaru : MonoBehaviour
{
	[SerializeField]
	UISprite[] sprites;


	// Use this for initialization
	void Start ()
	{
		updateNowPoint (0);
	}

	public void updateNowPoint(int nowIndex){
		
		for( int i = 0 ; i < sprites.Length ; i++ ){
			UISprite sprite = sprites [i];
			sprite.spriteName = "koma";
		}

		// nowIndex must be between 0 and sprites.Length - 1.
		sprites [nowIndex].spriteName = "koma2";

	}




}
