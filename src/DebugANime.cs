/*
 * Draws debug buttons with Unity's immediate-mode GUI, only while Library.DEBUG is true. The
 * buttons raise the player's special gauge by 10%, set the player's or the enemy's life to 1, or
 * reload the Game scene.
 */
using UnityEngine;

public class DebugANime : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI () 
	{
		if(Library.DEBUG == false)
		{
			return;
		}
		float topY = 90;
		float rowY = 0f;
		animeBase.AnimeType toName = animeBase.AnimeType.Wait;
		if(GUI.Button(new Rect(10, topY+rowY, 210, 20),"ゲージチャージ10%"))
		{
			CharacterManager.GetInstance().playerSpUp(0.1f);
		}
		if(GUI.Button(new Rect(210, topY+rowY, 210, 20),"プレイヤー体力1"))
		{
			CharacterManager.GetInstance().setPlayerLife(1);
		}
		if(GUI.Button(new Rect(410, topY+rowY, 210, 20),"てき体力1"))
		{
			CharacterManager.GetInstance().setEnemyLife(1);
		}
		rowY += 60f;
		if(GUI.Button(new Rect(10, topY+rowY, 110, 20),"リセット"))
		{
			Application.LoadLevel("Game");
		}
	}

}
