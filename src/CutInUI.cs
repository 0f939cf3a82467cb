/*
 * Plays the special-move cut-in. On open it resets the panel clip, band, flash and stars, and
 * picks the face textures and band sprite from the current character animation. Move then steps
 * through five scenes: the band scales in; the flash rises and the faces slide in; the band closes
 * and the clip opens; the faces slide out; the flash fades and endNext switches the player to the
 * special state and closes. When the cut-in setting is 1, it goes straight to endNext.
 */
using UnityEngine;
using System.Collections.Generic;
using static animeBase;

public class CutInUI : UIBase {
	public static CutInUI main;
	
	[SerializeField]
	private UISprite WhiteObj;

	private int scene = 0;

	private float timer = 0;
	
	[SerializeField]
	private UISprite Obi;
	
	[SerializeField]
	private UITexture[] Kao;
	
	[SerializeField]
	private Texture2D[] charaKaoMaterial;
	
	[SerializeField]
	private UIPanel CutInPanel;
	
	private string[] obiSpriteName = {"yumeko1","koharu1","minato1","tenka1",
		"fumika1","nanahi1","izana1"};

	/// <summary>
	/// The inspector clip region is saved once, so each opening undoes the widening done in scene
	/// 2.
	/// </summary>
	private Vector4 clipFirst;
	
	[SerializeField]
	private CutInStar OriginalStar;

	private List<CutInStar> stars; 

	private bool starCreateFlag;

	public override void OnStart ()
	{
		clipFirst = CutInPanel.baseClipRegion;

		main = this;
		type = UIEnum.UI_TYPE.CUT_IN_UI;
		base.OnStart ();
		OriginalStar.gameObject.SetActive(false);
	}
	
	public override void OpenMove ()
	{
		CutInPanel.baseClipRegion = clipFirst;
		if(SaveLoad.MySystemData.getCutIn()==1)
		{
			endNext();
			return;
		}
		starCreateFlag = false;
		// Stars from the previous showing are destroyed before a fresh list is made.
		if(stars!=null)
		{
			foreach(CutInStar star in stars)
			{
				Destroy(star.gameObject);
			}
		}
		stars = new List<CutInStar>();
		Obi.transform.localScale = new Vector3(1,0,0);
		scene = 0;
		WhiteObj.alpha = 0;
		timer = 0f;
		base.OpenMove ();
		
		CharaAnimeName charaAnime = SaveLoad.MySystemData.getNowCharaAnime();
		// The animation enum value is the index into both charaKaoMaterial and obiSpriteName, so
		// both need an entry for every value used.
		int charaIndex = (int)charaAnime;
		foreach(UITexture kao in Kao)
		{
			kao.mainTexture = charaKaoMaterial[charaIndex];
			kao.transform.localPosition = new Vector3(-550,-125,0);
		}
		Obi.spriteName = obiSpriteName[charaIndex];
	}




	public override void Move ()
	{
		base.Move ();
		// Stars are spawned once per opening, on the first Move, guarded by starCreateFlag.
		if(scene<=2)starCreate();
		switch(scene)
		{
		case 0:
			Obi.alpha = 1;
			iTween.ScaleTo(Obi.gameObject, iTween.Hash("y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutBounce,"islocal",true));
			scene ++;
			timer = 0;
			break;
		case 1:
			// Rising at 2 per second, the flash reaches its 0.5 cap after about 0.25 s.
			WhiteObj.alpha += Time.deltaTime*2;
			if(WhiteObj.alpha>=0.5f)
			{
				WhiteObj.alpha = 0.5f;

				// Each face starts 0.02 s after the previous one, so they slide in staggered.
				for(int i=0;i<Kao.Length;i++)
				iTween.MoveTo(Kao[i].gameObject, iTween.Hash("x",0,"time",0.35f,"easetype",iTween.EaseType.linear,
				                                           "delay",i*0.02f,"islocal",true));
				
				timer = 0;
				scene ++;
			}
			break;
		case 2:
			timer += Time.deltaTime;

			if(timer>=0.6f)
			{
				if(Library.getRandomInt(0,15)==0)
				{
					TwitterMove.GetInstance().scShotWait();
				}
				iTween.ScaleTo(Obi.gameObject, iTween.Hash("y",0,"time",0.5f,"islocal",true));
				Vector4 clip = CutInPanel.baseClipRegion;
				// Setting w to 10000 makes the clip region very tall, so the faces are no longer
				// cut off vertically.
				clip.w = 10000;
				CutInPanel.baseClipRegion = clip;
				iTween.ShakeScale(Kao[0].gameObject, iTween.Hash("x",0.01f,"y",0.01f));
				timer = 0;
				scene ++;
			}
			break;
		case 3:
			
			timer += Time.deltaTime;
			if(timer >=0.45f)
			{
				for(int i=0;i<Kao.Length;i++)
				iTween.MoveTo(Kao[i].gameObject, iTween.Hash("x",750,"time",0.35f,
				                                           "delay",i*0.02f,"easetype",iTween.EaseType.easeInBack,
				                                           "islocal",true));
				timer = 0;
				scene ++;
			}
			break;
		case 4:
			timer += Time.deltaTime;
			if(timer >=0.4f)
			{
				// The flash starts fading only after 0.4 s and takes about another 0.25 s to reach
				// 0.
				WhiteObj.alpha -= Time.deltaTime*2;
				if(WhiteObj.alpha<=0)
				{
					endNext();
				}
			}
			break;
		}
	}

	private void starCreate()
	{
		if(!starCreateFlag)
		{
			starCreateFlag = true;
			// 15 to 29 stars, drawn once.
			int starNum = 15+Library.getRandomInt(0,15);
			for(int i=0;i<starNum;i++)
			{
				CutInStar s =  ((GameObject)Instantiate(OriginalStar.gameObject)).GetComponent<CutInStar>();
				s.gameObject.SetActive(true);
				s.transform.parent = CutInPanel.transform;
				s.transform.localScale = new Vector3(1,1,1);
				s.transform.localPosition = new Vector3(
					Library.getRandomFloat(260,-260),
					Library.getRandomFloat(100,-100),
					0);
				
				stars.Add(s);
			}
		}
	}

	private void endNext()
	{
		CharacterManager.GetInstance().setSpecialPlaeyr ();
		close();
	}
}
