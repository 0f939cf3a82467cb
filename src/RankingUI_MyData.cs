/*
 * Drives the player panel on the ranking screen. It shows the icon, name, endless high score, rank
 * and total score from save, and lets the player rename themselves. The name button remembers the
 * current name and clears the fields. checkKeyboard validates InputText: it must be 1 to 6
 * characters, with no kanji and no symbols. On failure it restores the old name and shows a
 * dialog. On success it saves the name, requests a ranking update and resets RankingUI so the
 * lists reload. The dialog scales in, and its OK button scales it out and hides it once the shrink
 * ends.
 */
using UnityEngine;

public class RankingUI_MyData : MonoBehaviour



{

	[SerializeField]
	private RankingUI rankClass;

	[SerializeField]
	private UIButton NameChangeButton;
	private UIInput inputUI;


	[SerializeField]
	private UISprite PlayerIcon;


	[SerializeField]
	private UILabel myName;
	[SerializeField]
	private UILabel InputText;


	[SerializeField]
	private number endlesNum;


	[SerializeField]
	private number MyRankNum;


	[SerializeField]
	private UILabel AllScore;


	[SerializeField]
	private GameObject DialogObj;

	[SerializeField]
	private UIButton DiaOkButton;

	[SerializeField]
	private GameObject DiaWindow;

	[SerializeField]
	private UILabel DiaLabel;

	private string oldName = string.Empty;

	// Use this for initialization
	void Start ()
	{
		DialogObj.SetActive(false);


		// The UIInput must sit on the same object as the name button; both handlers and initName
		// use it.
		inputUI = NameChangeButton.gameObject.GetComponent<UIInput>();

		NameChangeButton.onClick.Clear();
		NameChangeButton.enabled = true;
		NameChangeButton.onClick.Add(new EventDelegate(() =>  {

			Lib_MoveBase.buttonShake(NameChangeButton.gameObject);

			SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false,false);

			// Keeps the shown name so that initName can put it back if the new input is rejected.
			oldName = myName.text;

			myName.text = string.Empty;

			InputText.text = string.Empty;

			inputUI.value = string.Empty;
			
		} ));



		DiaOkButton.onClick.Clear();
		DiaOkButton.enabled = true;
		DiaOkButton.onClick.Add(new EventDelegate(() =>  {

			Lib_MoveBase.buttonShake(DiaOkButton.gameObject);

			SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false,false);

			iTween.ScaleTo(DiaWindow.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeInBack,"islocal",true));

			// 0.55 seconds is just past the 0.5 second shrink, so the dialog is deactivated after
			// the animation has finished.
			Invoke("dialogOff",0.55f);

			
			
		} ));


		// RankingUI.OpenMove also calls this, so the panel is refreshed on every opening.
		initRankingMyDate();



	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void initRankingMyDate()
	{
		PlayerIcon.spriteName = "icon_" + SaveLoad.MySystemData.getNowCharaAnime();

		myName.text = SaveLoad.MySystemData.getMyname();

		endlesNum.setNumber(SaveLoad.MySystemData.getHighScoreEndless());

		MyRankNum.setNumber(SaveLoad.MySystemData.getRanking());


		//所持スコアの更新
		AllScore.text = SaveLoad.getAllScore() + "点";

	}
	public void initName()
	{
		inputUI.value = string.Empty;
		InputText.text = string.Empty;

		// After a successful change, oldName already holds the new name, so the new name stays on
		// display.
		myName.text = oldName;
	}
	public void checkKeyboard()
	{

		// Length counts UTF-16 chars: 0 and 7 or more are rejected, so only 1 to 6 pass on to the
		// character checks.
		if(InputText.text.Length <= 0)
		{
			dialogOpen("名前は1文字以上です");
			SoundManager.main.Play(SoundManager.SOUND_TYPE.cancel, false,false);
			
			initName();
			
		}else if(InputText.text.Length >= 7 )
		{
			
			initName();
			
			dialogOpen("名前は6文字以内です");
			
			SoundManager.main.Play(SoundManager.SOUND_TYPE.cancel, false,false);
			
		}else{

			// The whole string is checked for kanji before any symbol check, and the first
			// offending character ends validation.
			for(int i = 0;i < InputText.text.Length;i++)
			{
				if(Library.IsKanji(InputText.text, i) )
				{
					initName();

					dialogOpen("漢字は設定できません！");
					
					SoundManager.main.Play(SoundManager.SOUND_TYPE.cancel, false,false);

					return ;
				}
			}


			for(int i = 0;i < InputText.text.Length;i++)
			{
				if(IsKigou(InputText.text, i))
				{

					initName();

					dialogOpen("記号は設定できません！");

					SoundManager.main.Play(SoundManager.SOUND_TYPE.cancel, false,false);

					return ;

				}
			}

			// Set before initName runs below, so the restore shows the accepted name.
			oldName = InputText.text;

			SoundManager.main.Play(SoundManager.SOUND_TYPE.decision, false,false);

			SaveLoad.MySystemData.setMyname(InputText.text);

			SaveLoad.SaveAll();

			WebApi.main.RankingUpdate();

			// Clears RankingUI's LoadFlag and scene, so its wait for data and refill of rows run
			// again after this update.
			rankClass.RankingInit();

			initName();


		}
	}

	public void dialogOpen(string str)
	{
		DialogObj.SetActive(true);

		// Starts at zero scale so the dialog grows from nothing each time it opens.
		DiaWindow.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
		DiaLabel.text = str;
		
		iTween.ScaleTo(DiaWindow.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutElastic,"islocal",true));



	}

	void dialogOff()
	{
		DialogObj.SetActive(false);
	}

	/// <summary>
	/// Any character that is not hiragana, katakana, an ASCII or full-width digit or a Latin letter
	/// counts as a symbol.
	/// </summary>
	public static bool IsKigou(string s, int index)
	{
		// The index must be within the string; both callers loop only over valid indexes.
		char c = s[index];




		if (Library.IsHiragana(c) ||//ひらがなだったら
		    Library.IsKatakana(c) ||
		    Library.IsAsciiDigit(c) ||
		    Library.IsFullwidthDigit(c) ||
		    Library.IsLatinLetter(c) )
		{
			return false;
		}
		

			//それ以外だったら
		return true;
	}
     

	
}
