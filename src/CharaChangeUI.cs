/*
 * Runs the character-select screen. Left and right buttons step a wrapped character index, and
 * each step refreshes the profile, clear badges, page dots, outfit dots and the title-scene model.
 * charaRelease per character is 0 when locked and otherwise the number of outfits. Unlocked
 * characters can cycle outfits and replay an animation, while locked ones only play a cancel
 * sound. Opening queues a delayed banner request. The return button cancels it, stores the choice
 * and opens the difficulty screen.
 */
using UnityEngine;

public class CharaChangeUI : UIBase {

	[SerializeField]
	private GameObject WearBase;
	[SerializeField]
	private UIButton WearSelectButton;
	[SerializeField]
	private GameObject WearSelectButtonIcon;
	[SerializeField]
	private UISprite[] WearUnderPop;

	[SerializeField]
	private UIButton charaAnimeButton;

	[SerializeField]
	private UIButton ReturnButton;
	
	[SerializeField]
	private ViewLabels ProfWaku;
	
	[SerializeField]
	private UISprite[] UnderPop;
	[SerializeField]
	private UIButton LeftButton;
	[SerializeField]
	private UIButton RightButton;
	
	[SerializeField]
	private textuerMove[] charaTextuer;

	[SerializeField]
	private UISprite[] ClearIcon;
	[SerializeField]
	private GameObject[] ClearIconS;

	private bool cancelButtonAngleFlag;
	private float ReturnButtonTimer = 0f;
	
	/// <summary>
	/// Character on display. It can differ from the saved current character until the return button
	/// stores it.
	/// </summary>
	private int nowIndex = 0;
	private int nowWear = 0;

	public override void  OnStart ()
	{
		// Starts on the saved character. OpenMove's updateStatus then builds every visual from it.
		nowIndex = SaveLoad.MySystemData.getNowChara();
		base.OnStart ();

		type = UIEnum.UI_TYPE.CHARA_SELECT_UI;


		// Listeners are cleared first so that running OnStart again does not stack duplicate
		// handlers.
		WearSelectButton.onClick.Clear();
		WearSelectButton.enabled = true;
		WearSelectButton.onClick.Add(new EventDelegate(() =>{	
			if(SaveLoad.getCharaRelease().charaRelease[nowIndex]>=1)
			{
				// With 3 outfits, nowWear goes 0, 1, 2, 0. Each choice is saved at once for that
				// character.
				nowWear ++;
				if(nowWear>=SaveLoad.getCharaRelease().charaRelease[nowIndex])
				{
					nowWear = 0;
				}

				SaveLoad.MySystemData.setNowWear(nowIndex,nowWear);
				TitleManager.main.setUpdateChara();
				
				TitleManager.main.charaWearChange(nowIndex,nowWear);
				
				SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,false);
				TitleManager.main.charaList[nowIndex].GetComponent<TitleCharaMove>().settingAnime(true);

				updateWearPop();
			}
			else
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.cancel,false,false);
			}
		}));
		
		charaAnimeButton.onClick.Clear();
		charaAnimeButton.enabled = true;
		charaAnimeButton.GetComponent<UISprite>().SetDimensions(0,0);
		charaAnimeButton.onClick.Add(new EventDelegate(() =>{	
			if(SaveLoad.getCharaRelease().charaRelease[nowIndex]>=1)
			{
				SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,false);
				TitleManager.main.charaList[nowIndex].GetComponent<TitleCharaMove>().settingAnime(true);
				TitleManager.main.setUpdateChara();
			}
			else{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.cancel,false,false);
			}

		}));

		
		ReturnButton.onClick.Clear();
		ReturnButton.enabled = true;
		ReturnButton.onClick.Add(new EventDelegate(() =>{	

			if(SaveLoad.getCharaRelease().charaRelease[nowIndex]>=1)
			{
				// Saves the index only if the character or outfit differs from the saved state.
				// This button never stores a locked character, so the previous selection stays.
				if( (SaveLoad.MySystemData.getNowChara()!=nowIndex)
				    ||(nowWear!=SaveLoad.MySystemData.getNowWear(nowIndex)))
				{
					SaveLoad.MySystemData.setNowChara(nowIndex);
			
					TitleManager.main.setUpdateChara();
				}
			}
			Lib_MoveBase.buttonShake(ReturnButton.gameObject);
			adClose();

			SoundManager.main.Play (SoundManager.SOUND_TYPE.decision,false,false);
			UIManager.main.UI_Open(UIEnum.UI_TYPE.DIFFICULTY_UI,true);
			
			Lib_MoveBase.buttonShake(ReturnButton.gameObject);
		}));
		
		LeftButton.onClick.Clear();

		LeftButton.enabled = true;
		LeftButton.onClick.Add(new EventDelegate(() =>{	
			SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,false);
			Lib_MoveBase.buttonShake(LeftButton.gameObject);
			nowIndex --;
			updateStatus();
		}));
		
		RightButton.onClick.Clear();
		RightButton.enabled = true;
		RightButton.onClick.Add(new EventDelegate(() =>{	
			
			Lib_MoveBase.buttonShake(RightButton.gameObject);
			SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,false);
			nowIndex ++;
			updateStatus();
		}));
	}
	
	public override void OpenMove ()
	{
		SaveLoad.setNewFlag(0);
		SaveLoad.updateCharaReleaseData();
		TitleManager.main.CharaOnOff(true);
		updateStatus();
		// The banner is requested one second after opening. adClose cancels this Invoke if the
		// screen is left sooner.
		Invoke("adCreate",1f);
		base.OpenMove();

	}

	private void adCreate()
	{
		AdfurikunUtility.openAdfuri=true;
		Library.BeandCloseOnOff(true);
	}
	private void adClose()
	{
		// Cancelling first stops a still-pending adCreate from reopening the banner after the hide
		// request.
		CancelInvoke("adCreate");
		AdfurikunUtility.closeAdfuri=true;
		Library.BeandCloseOnOff(false);
	}
	
	public override void Move ()
	{
		base.Move ();
		ButtonMove();
	}
	
	public override void CloseMove ()
	{
		// Saves everything only when a handler has marked the character as updated.
		if(TitleManager.main.getUpdatePlayer())
		{
			SaveLoad.SaveAll();
		}
		TitleManager.main.CharaOnOff(false);
		base.CloseMove();
	}
	
	private void ButtonMove()
	{
		// Spins the outfit icon around y at 80 degrees per second.
		float angleY =WearSelectButtonIcon.transform.localEulerAngles.y+(Time.deltaTime*80);
		WearSelectButtonIcon.transform.localEulerAngles = new Vector3(0,angleY ,0);
	}


	
	private void updateStatus()
	{
		// Wraps in both directions: stepping left from 0 shows the last character, and stepping
		// right from the last shows character 0.
		if(nowIndex<=-1)
		{
			nowIndex=CharaRelease.MAX_CHARA - 1;
		}
		else if(nowIndex>=CharaRelease.MAX_CHARA)
		{
			nowIndex = 0;
		}
		
		if(Library.getRandomInt(0,15)==0)
		{
			TwitterMove.GetInstance().scShotWait();
		}

		nowWear = SaveLoad.MySystemData.getNowWear(nowIndex);
		updateIcons();
		updateUnderPop();
		updateWearPop();

		imageUpdate();
		TitleManager.main.CharaChangeSet(nowIndex);
		if(SaveLoad.getCharaRelease().charaRelease[nowIndex]<=0)
		{
			TitleManager.main.charaBlack(nowIndex);	
		}
		else{
			TitleManager.main.charaNormalColor(nowIndex);
		}
		
		TitleManager.main.initCharaSelectPoint(nowIndex);
		
		backCharaColor.main.SettingBackColor(nowIndex);
	}
	
	void updateIcons()
	{
		charaTextuer[nowIndex].gameObject.SetActive(true);
		if(SaveLoad.getCharaRelease().charaRelease[nowIndex]<=0)
		{
			ProfWaku.gameObject.SetActive(false);

			// Character 0 keeps its normal tint here even when locked.
			if(nowIndex!=0)
			{
				charaTextuer[nowIndex].TextureOnOff(false);
			}
		}	
		else{
			ProfWaku.gameObject.SetActive(true);
			ProfWaku.labels[0].text = CharaRelease.CharaName[nowIndex];
			ProfWaku.labels[1].text = CharaRelease.Birthday[nowIndex];
			ProfWaku.labels[2].text = CharaRelease.Height[nowIndex];
			ProfWaku.labels[3].text = CharaRelease.Weight[nowIndex];
			ProfWaku.labels[4].text = CharaRelease.detail[nowIndex];
			charaTextuer[nowIndex].TextureOnOff(true);
		}


		// The outfit selector appears only when more than one outfit is released.
		if(SaveLoad.getCharaRelease().charaRelease[nowIndex]<=1)
		{
			WearBase.gameObject.SetActive(false);

		}
		else{
			WearBase.gameObject.SetActive(true);
		}


		ClearIconS[0].gameObject.SetActive(false);
		ClearIconS[1].gameObject.SetActive(false);
		ClearIconS[2].gameObject.SetActive(false);
		
		
		// Each badge is dim (0.1) if not cleared, half visible if cleared, and fully visible with
		// its extra icon shown if also super-cleared.
		float clearedAlpha =0.5f;
		// Clear bits NORMAL, HARD and VERY_HARD feed badges 0, 1 and 2.
		if(SaveLoad.MySystemData.getClearChara(nowIndex,SaveLoad.CLEAR_BIT_NORMAL))
		{
			ClearIcon[0].alpha = clearedAlpha;
			if(SaveLoad.MySystemData.getClearCharaSuper(nowIndex,SaveLoad.CLEAR_BIT_NORMAL))
			{
				ClearIcon[0].alpha = 1f;
				ClearIconS[0].gameObject.SetActive(true);
			}
		}
		else{
			ClearIcon[0].alpha = 0.1f;
		}
		
		if(SaveLoad.MySystemData.getClearChara(nowIndex,SaveLoad.CLEAR_BIT_HARD))
		{
			ClearIcon[1].alpha = clearedAlpha;
			if(SaveLoad.MySystemData.getClearCharaSuper(nowIndex,SaveLoad.CLEAR_BIT_HARD))
			{
				ClearIcon[1].alpha = 1f;
				ClearIconS[1].gameObject.SetActive(true);
			}
		}
		else{
			ClearIcon[1].alpha = 0.1f;
		}
		
		if(SaveLoad.MySystemData.getClearChara(nowIndex,SaveLoad.CLEAR_BIT_VERY_HARD))
		{
			ClearIcon[2].alpha = clearedAlpha;
			if(SaveLoad.MySystemData.getClearCharaSuper(nowIndex,SaveLoad.CLEAR_BIT_VERY_HARD))
			{
				ClearIcon[2].alpha = 1f;
				ClearIconS[2].gameObject.SetActive(true);
			}
		}
		else{
			ClearIcon[2].alpha = 0.1f;
		}
		
	}
	
	void updateUnderPop()
	{
		// Every page dot is reset before the current one is marked, so exactly one dot is
		// highlighted.
		foreach(UISprite underPop in UnderPop)
		{
			underPop.spriteName = "koma";
		}
		
		
		UnderPop[nowIndex].spriteName = "koma2";
	}
	
	void updateWearPop()
	{
		for(int i=0;i<WearUnderPop.Length;i++)
		{
			// Dots beyond the released outfit count are hidden. For example, with 2 outfits only
			// dots 0 and 1 show.
			if(i<SaveLoad.getCharaRelease().charaRelease[nowIndex])
			{	WearUnderPop[i].spriteName = "koma";
				WearUnderPop[i].gameObject.SetActive(true);
			}
			else{
				WearUnderPop[i].gameObject.SetActive(false);
			}
		}
		
		
		// nowWear indexes the array directly, so it has to be less than WearUnderPop.Length.
		WearUnderPop[nowWear].spriteName = "koma2";
	}
	
	void imageUpdate()
	{
		// Every portrait is hidden at alpha 0 before the current one is shown again, so it fades
		// back in from 0 through textuerMove.Update.
		foreach(textuerMove texMove in charaTextuer)
		{
			texMove.offMove();
		}
		
		charaTextuer [nowIndex].initMove ();
	}
}
