/*
 * Runs a splash sequence while the Title scene loads in the background with its activation held
 * back. Update steps through these stages: a short pause, a fade-out of the cover sprite, sliding
 * two objects across with a sound, a wait, a fade of the cover to black, and finally release of
 * scene activation. A click shortens each pause or fade. iTween's oncomplete callbacks chain
 * MoveEnd and then ScaleEnd, which squash the logo and then spring it back.
 */
using UnityEngine;

public class UI_LogoMove : MonoBehaviour {

	[SerializeField]
	private GameObject PI_obj;
	[SerializeField]
	private GameObject LOGO_obj;

	public UISprite fead;

	private int step = 0;
	private AsyncOperation asy;

	private float timer = 0.0f;

	// Use this for initialization
	void Start ()
	{
		fead.gameObject.SetActive(true);
		asy = Application.LoadLevelAsync("Title");
		// Loading continues, but the scene switch waits until step 4 sets this to true.
		asy.allowSceneActivation = false;


		// Both objects start off to the right, at x 1030 and x 1150.
		PI_obj.transform.localPosition = new Vector3(1030.0f, 0.0f, 0.0f);
		LOGO_obj.transform.localPosition = new Vector3(1150.0f, 0.0f, 0.0f);

	}

	void Update ()
	{
		timer += Time.deltaTime;

		switch (step)	
		{
		case 0:
				//フェード後一時ストップ
				if (timer >= 0.25f || Input.GetMouseButtonDown(0) ) {
					timer = 0;
					step++;
				}
			break;

		case 1:
				{
					//フェードアウト
					Color col = this.fead.color;
					// Alpha falls by 1.5 per second, about 0.67 seconds from 1 to 0, and each
					// click takes off another 0.3.
					col.a -= Time.deltaTime * 1.5f;

					if(Input.GetMouseButtonDown(0) )
					{
						col.a -= 0.3f;
					}
				

					if(col.a <= 0.0f)
					{
						col.a = 0.0f;
						step++;

						timer = 0;


						// ここでロゴを動かす
						SoundManager.main.Play(SoundManager.SOUND_TYPE.piyo, false,true);
						iTween.MoveTo( PI_obj,iTween.Hash("x", -1030,"time",1.6f,"easetype",iTween.EaseType.linear,"islocal",true));					
						// PI_obj crosses to x -1030 in 1.6 seconds, while the logo stops at x -225
						// after 1.2 seconds and then calls MoveEnd.
						iTween.MoveTo( LOGO_obj,iTween.Hash("x",-225,"time",1.2f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete", "MoveEnd", "oncompletetarget", this.gameObject));					
					}

					this.fead.color = col;

					break;
				}

		case 2:
			//子フェード後一時ストップ
			if (timer >= 3.0f || Input.GetMouseButtonDown(0) ) {
				// Step 2 counts its 3 seconds from the moment the slides begin.
				timer = 0;
				step++;
			}

			break;

		case 3:
				{
					//フェードアウト
					Color col = this.fead.color;
					// Alpha rises by 0.7 per second, about 1.4 seconds from 0 to 1, and zeroing
					// RGB turns the cover black.
					col.a += Time.deltaTime * 0.7f;
					col.g = 0.0f;
					col.b = 0.0f;
					col.r = 0.0f;

					if(Input.GetMouseButtonDown(0) )
					{
						col.a += 0.3f;
					}

					if(col.a >= 1.0f)
					{
						col.a = 1.0f;
						step++;
						timer = 0;

					}

					this.fead.color = col;

					break;
				}


		case 4:
				// After 1.5 seconds fully black, or a click, the loaded scene is allowed to
				// activate.
				if(timer >= 1.5f || Input.GetMouseButtonDown(0) )
				{
					//読み込み再開
					asy.allowSceneActivation = true;
				}


			break;



		}

	}

	void MoveEnd()//ロゴ移動が終わったら
	{
		SoundManager.main.Play(SoundManager.SOUND_TYPE.guni, false,true);
		// Squashes the logo's x scale to 0.6 in 0.1 seconds, and ScaleEnd then springs it out to
		// 1.2.
		iTween.ScaleTo(LOGO_obj,iTween.Hash("x",0.6f,"time",0.1f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete", "ScaleEnd", "oncompletetarget", this.gameObject));					
	}

	void ScaleEnd()//ロゴ縮小が終わったら
	{
		iTween.ScaleTo(LOGO_obj,iTween.Hash("x",1.2f,"time",0.8f,"easetype",iTween.EaseType.easeInOutElastic,"islocal",true));					
	}
}
