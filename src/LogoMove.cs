/*
 * Plays the opening logo animation as a state machine on logoScene, which Update advances. Start
 * hides the parts and, 0.1 s later, startScene moves logoScene from -1 (idle) to 0. In step 0 the
 * star follows the STAR_MOVE path. Step 1 fills the logo stroke, and step 2 fades the stars and
 * waits 0.6 s while the cap drops. Step 3 waits 0.3 s. In step 4 a white flash fades in and the
 * before-logo is swapped for the after-logo, and in step 5 the flash fades out and TitleManager
 * starts the characters. logoScene then reaches 6, which has no case, so Update does nothing from
 * then on.
 */
using UnityEngine;

public class LogoMove : MonoBehaviour {

	#region SerializeField
	[SerializeField]
	private GameObject starObj;

	[SerializeField]
	private UISprite KidouObj;

	[SerializeField]
	private GameObject LogoProject;

	[SerializeField]
	private UISprite[] project_stars;

	[SerializeField]
	private GameObject capObj;
	private Vector3 goCapPoint;

	[SerializeField]
	private GameObject logoPartu;

	[SerializeField]
	private UISprite LogoWhite;

	[SerializeField]
	private GameObject logoAfter;

	#endregion

	private float timer;

	/// <summary>
	/// -1 matches no case, so Update stays idle until startScene runs.
	/// </summary>
	private int logoScene = -1;
		// Use this for initialization
	void Start () 
	{
		//initialScene
		KidouObj.fillAmount = 0;
		Invoke("startScene",0.1f);
		LogoProject.SetActive(false);
		foreach(UISprite obj in project_stars)
		{
			obj.alpha = 0;
		}

		goCapPoint = capObj.transform.localPosition;
		capObj.SetActive(false);

		logoPartu.SetActive (true);
		LogoWhite.alpha = 0.0f;
		logoAfter.SetActive (false);
		LogoWhite.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch (logoScene)
		{
		case 0:

			//rotateStars
			Vector3[] path = iTweenPath.GetPath("STAR_MOVE");
			transform.localPosition = path[0];
			iTween.MoveTo(starObj, iTween.Hash("path",path,"time",1.0f,"easetype",iTween.EaseType.linear));
			logoScene++;


			SoundManager.main.Play (SoundManager.SOUND_TYPE.opening_Star);
			break;
		case 1:
			//Drow

			KidouObj.fillAmount += (Time.deltaTime * 4) / 5;
			if(KidouObj.fillAmount >= 1)
			{
				KidouObj.fillAmount = 1;
				SoundManager.main.Play (SoundManager.SOUND_TYPE.opening_project);
				LogoProject.SetActive(true);
				iTween.ShakeScale(LogoProject,iTween.Hash("x",0.05f,"y",0.05f));
				logoScene++;
				foreach(UISprite obj in project_stars)
				{
					obj.alpha = 1;
					
				}
				// The cap starts 300 units above its resting point and slides down to the position
				// saved in Start over 0.6 s, the same time step 2 waits before the cap sound.
				Vector3 tmp = capObj.transform.localPosition;
				tmp.y += 300;
				capObj.transform.localPosition = tmp;
				iTween.MoveTo(capObj,iTween.Hash("position",goCapPoint,"time",0.6f,"islocal",true,"easetype",iTween.EaseType.linear));
				timer = 0;
				capObj.SetActive(true);

			}
			break;
		case 2:
			//capMove And HosiDeluete

			foreach(UISprite obj in project_stars)
			{
				// The stars lose 2 alpha per second, so they fade out in 0.5 s.
				obj.alpha -= (Time.deltaTime * 2);
				if(obj.alpha <= 0)
				{
					obj.alpha = 0;
				}
			}



			//Cap
			timer += Time.deltaTime;
			if(timer >= 0.6f)
			{
				timer = 0;
				logoScene++;
				SoundManager.main.Play (SoundManager.SOUND_TYPE.opening_cap);

			}
			//Cap-END
			break;
		case 3:
			timer += Time.deltaTime;
			if(timer >= 0.3f)
			{
				this.LogoWhite.gameObject.SetActive(true);
				SoundManager.main.Play (SoundManager.SOUND_TYPE.opening_Light);
				logoScene++;
				timer = 0;
			}
			break;
		case 4:
			// The flash fades at 2 alpha per second, so about 0.5 s in and 0.5 s out.
			this.LogoWhite.alpha += ( Time.deltaTime * 2);
			if(this.LogoWhite.alpha >= 1.0f)
			{
				logoScene ++;
				logoPartu.SetActive(false);
				logoAfter.SetActive(true);
			}
			break;
		case 5:
			this.LogoWhite.alpha -= ( Time.deltaTime * 2);
			if(this.LogoWhite.alpha <= 0.0f)
			{
				logoScene ++;
				this.LogoWhite.gameObject.SetActive(false);
				TitleManager.main.moveCharaAll();
			}
			break;
		}
	}

	private void startScene()
	{
		logoScene = 0;
	}
}
