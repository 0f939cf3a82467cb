/*
 * Plays a lose screen as a step machine driven by Move, with scene as the step index and timer
 * pacing the drops. First a dark overlay fades in while a line sprite fills, and the game-over
 * sound plays. Then the four pieces in LoseObjs drop one at a time with a bounce, and each one
 * rotates a second later through LMove, OMove, SMove and EMove. A click then hides the pieces,
 * fades the overlay out and closes the UI. OnStart clears the overlay and the line, and OpenMove
 * lifts the pieces back up and stops their tweens so the drop can play again.
 */
using UnityEngine;

public class LoseUI : UIBase {

	public static UIBase main;

    [SerializeField]
    private UISprite WhiteObj;

	[SerializeField]
	private UISprite LoseLine;

	[SerializeField]
    private GameObject[] LoseObjs;

	[SerializeField]
	private GameObject LoseObjBase;

	private int scene = 0;
	private float timer = 0.0f;
	private int indexLose = 0;
	private bool closeOk = false;

	public override void OnStart()
	{
        // Black at zero alpha, so the overlay starts invisible and case 0 raises only its alpha.
        WhiteObj.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		main = this;

		type = UIEnum.UI_TYPE.LOSE_UI;

		LoseLine.fillAmount = 0;

		base.OnStart();
	}

	public override void CloseMove()
	{
		base.CloseMove();
	}

	public override void OpenMove()
	{

		foreach(GameObject loseObj in LoseObjs)
		{
			Vector3 pos = loseObj.transform.localPosition;
			// Puts each piece 400 units above the local y of 0 that cases 2 to 5 tween it back to.
			pos.y = 400.0f;

			loseObj.transform.localPosition = pos;

			// Stops any running tween so a leftover move or rotation cannot pull the piece away
			// from this reset position.
			iTween.Stop(loseObj);
		}

	}

	public override void Move()
	{
		base.Move();

		switch(scene)
		{
		case 0:
            // Alpha rises by 1 per second and fill by 2 per second, so alpha reaches 0.5 after
            // about half a second, when fill is near 1; both are then clamped.
            WhiteObj.alpha += Time.deltaTime;
			LoseLine.fillAmount += Time.deltaTime * 2.0f;
            if (WhiteObj.alpha >= 0.5f)
			{
                WhiteObj.alpha = 0.5f;
                LoseLine.fillAmount = 1.0f;

			    scene++;
				timer = 0.0f;

				SoundManager.main.Play(SoundManager.SOUND_TYPE.gameover,false,false);

			}
			break;

		case 1:
            // Case 0 already clamped alpha to 0.5, so this check passes on the first frame and the
            // step advances at once.
            WhiteObj.alpha += Time.deltaTime;

            if (WhiteObj.alpha >= 0.5f)
			{
                WhiteObj.alpha = 0.5f;

				scene++;
				timer = 0.0f;

				indexLose = 0;

				// Starting at 0.3 rather than 0 makes the first drop fire on the next frame with
				// no wait.
				timer = 0.3f;

			}
			break;

		// Scenes 2 to 5 each drop one piece, indexLose 0 to 3, so LoseObjs needs at least four
		// entries.
		case 2:
		case 3:
		case 4:
		case 5:
			timer += Time.deltaTime;

			if(timer >= 0.3f)
			{
				timer = 0.0f;

				iTween.MoveTo( LoseObjs[indexLose],iTween.Hash("y",0,"time",1.0f,"easetype",iTween.EaseType.easeOutBounce,"islocal",true));

				indexLose++;

				switch(scene)
				{
				case 2:
					// The one-second delay matches the one-second drop, so the rotation starts as
					// the bounce ends.
					Invoke("LMove",1.0f);
					break;

				case 3:
					Invoke("OMove",1.0f);
					break;

				case 4:
					Invoke("SMove",1.0f);
					break;

				case 5:
					Invoke("EMove",1.0f);
					break;
				}


				scene++;

			}


			break;

		case 6:

			
			// The click only latches closeOk, so the fade goes on during later frames without the
			// button being held.
			if(Input.GetMouseButtonDown(0) )
			{
				LoseObjBase.SetActive(false);
				closeOk = true;
			}

			if(closeOk)
			{
                WhiteObj.alpha -= Time.deltaTime;

				if(WhiteObj.alpha <= 0 )
				{
					// From 0.5 at 1 per second, the fade takes about half a second before the UI
					// closes.
					this.close();
				}

			}

			break;

		}


	}

	/// <summary>
	/// Each of these four methods rotates one fixed piece. EMove turns its piece to 90 degrees
	/// while the others return to 0, and SMove uses elastic easing.
	/// </summary>
	void LMove()
	{
		iTween.RotateTo( LoseObjs[0],iTween.Hash("z",0,"time",0.4f,"easetype",iTween.EaseType.linear));
	}

	void OMove()
	{
		iTween.RotateTo( LoseObjs[1],iTween.Hash("z",0,"time",0.4f,"easetype",iTween.EaseType.linear));
	}

	void SMove()
	{
		iTween.RotateTo( LoseObjs[2],iTween.Hash("z",0,"time",0.4f,"easetype",iTween.EaseType.easeOutElastic));
	}

	void EMove()
	{
		iTween.RotateTo( LoseObjs[3],iTween.Hash("z",90,"time",0.4f,"easetype",iTween.EaseType.linear));
	}
}
