/*
 * Animates one character on the title screen. setTitleStartMove picks a walk, skip or run
 * animation and tweens the object to an x position set by number. When that time runs out, Update
 * switches to Wait, then plays a random Wait, Intimidation or Smile every few seconds. setKawauso
 * limits the idle to Wait and turns a jump into a short smile, and setCharaSelectMove stops the
 * tween and centres the object.
 */
using UnityEngine;


public class TitleCharaMove : MonoBehaviour 
{
	private animeBase animeData = null;

	public int number = 0;

	private float moveTimer = 0.0f;

	private float animeTimer = 0.0f;

	private bool animeFlag = false;

	private bool kawauso = false;

	// Use this for initialization
	void Start ()
	{
		animeData = GetComponent<animeBase>();


	}

	public void setTitleStartMove()
	{
		animeData = GetComponent<animeBase>();
		float moveTime = 5.0f;
		int randMove = UnityEngine.Random.Range (0, 3);
		switch(randMove)
		{
		case 0:
			animeData.ChangeAnimeation (animeBase.AnimeType.Walk);
			moveTime = UnityEngine.Random.Range (2.5f,4.0f);
			break;
		case 1:
			animeData.ChangeAnimeation (animeBase.AnimeType.Skip);
			moveTime = UnityEngine.Random.Range (2.5f,5.0f);
			break;
		case 2:
			animeData.ChangeAnimeation (animeBase.AnimeType.OpningRun);
			moveTime = UnityEngine.Random.Range (2.5f,5.0f);
			break;
		}
		moveTimer = moveTime;
		// The target is local x = number*225 - 700, so number 0 lands at -700 and number 3 at -25.
		// moveTimer has the same length as the tween, so the switch to Wait comes as the move
		// ends.
		iTween.MoveTo (gameObject, iTween.Hash( "x", number*225-700 , "time", moveTime, "easetype", iTween.EaseType.linear, "islocal", true));

	}

	// Update is called once per frame
	void Update () 
	{
		// Until the entrance ends, only the move timer runs; setCharaSelectMove skips this phase
		// by setting animeFlag.
		if(!animeFlag)
		{
			moveTimer -= Time.deltaTime;
			if(moveTimer <= 0)
			{
				animeData.ChangeAnimeation (animeBase.AnimeType.Wait);
				animeFlag = true;
				animeTimer = UnityEngine.Random.Range (3.0f,6.0f);
				animeFlag = true;
			}
			return;
		}

		animeTimer -= Time.deltaTime;
		if(animeTimer <= 0)
		{
			settingAnime ();
		}
	}

	public void setKawauso()
	{
		kawauso = true;
	}

	/// <summary>
	/// Does nothing before the entrance ends. A jump request plays Jump, or plays Smile for half a
	/// second after setKawauso. Otherwise it plays a random pick of Wait, Intimidation or Smile, or
	/// only Wait after setKawauso, each lasting 2 to 6 seconds.
	/// </summary>
	public void settingAnime(bool jump = false)
	{
		if(animeFlag == false)
		{
			return;
		}
		int randAnime = UnityEngine.Random.Range (0, 3);
		animeTimer = UnityEngine.Random.Range (2.0f, 6.0f);
		if(jump)
		{
			if(kawauso)
			{
				animeData.ChangeAnimeation (animeBase.AnimeType.Smile);
				animeTimer = 0.5f;
			}else
			{
				animeData.ChangeAnimeation (animeBase.AnimeType.Jump);
			}
			return;
		}
		if(kawauso)
		{
			animeData.ChangeAnimeation (animeBase.AnimeType.Wait);
			return;
		}
		switch(randAnime)
		{
		case 0:
			animeData.ChangeAnimeation (animeBase.AnimeType.Wait);
			break;
		case 1:
			animeData.ChangeAnimeation (animeBase.AnimeType.Intimidation);
			break;
		case 2:
			animeData.ChangeAnimeation (animeBase.AnimeType.Smile);
			break;
		}
	}

	public bool getAnimeFlag()
	{
		return animeFlag;
	}

	public void setCharaSelectMove()
	{
		animeFlag = true;
		transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		iTween.Stop (gameObject);

	}
}
