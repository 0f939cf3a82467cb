/*
 * Runs the title screen. OpenMove sets the background colour from the selected character, calls
 * initUI, shows the ad icons and turns the characters on. initUI wires the start button, which
 * opens the difficulty UI, and one button per character, each of which plays that character's
 * animation. It also resets titleTimer and the time scale. Each Move makes the start button blink
 * and runs speedChange, which lets clicks speed up time while the first character isn't animating.
 * CloseMove hides the characters and restores normal time.
 */
using UnityEngine;

/// <summary>
/// TitleのUI.
/// </summary>
public class TitleUI : UIBase {

	/// <summary>
	/// Set in OnStart, so it points to the most recent TitleUI to start.
	/// </summary>
	public static TitleUI main;

	#region SerializeField
	[SerializeField]
	private UIButton StartButton;
	private UISprite buttonSprite;
	private int colorAlphaStep = 0;
	private float colWaitTimer = 0;

	[SerializeField]
	private UIButton[] buttons;
	private float titleTimer;

	private bool speedChangerFlag;

	private TitleCharaMove chackeChara;
	private float timerScale = 1.0f;
	#endregion

	public enum TITLE_SCENE
	{
		START = 0,
		SEL_WAIT = 1,
		SLASH_ACT = 2,
		GO_GAME_FEAD = 3,
		GO_GAME = 4
	};



	public enum TITLE_ANIME_POINT
	{
		GAME_START = 0,
		RANKING = 1,
		DEAD_VOICE = 2,
		OSUSUME = 3,
		NUM = 4
	};


	public override void OnStart ()
	{
		base.OnStart ();
		//form Init
		type = UIEnum.UI_TYPE.TITLE_UI;

		main = this;
	}

	public override void OpenMove ()
	{
		// Title に入ったら必ず選択されているキャラを背景にする
		backCharaColor.main.SettingBackColor(SaveLoad.MySystemData.getNowChara());


		base.OpenMove ();
		//FormInit

		initUI ();	
		adCreate ();
		TitleManager.main.CharaOnOff (true);
	}


	private void adCreate()
	{
		Library.OpenGameFeatIcon();
		Library.BeandCloseOnOff (true);
	}

	private void adClose()
	{
		GameFeatObserver.CloseTopIcon = true;
		AdfurikunUtility.closeAdfuri = true;
		Library.BeandCloseOnOff (false);
	}

	private void pushSound()
	{

	}



	private void initUI()
	{


		StartButton.onClick.Clear ();



		// Move changes this sprite's alpha, so full opacity is restored every time the screen
		// opens.
		StartButton.GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
		StartButton.enabled = true;
		//startButton
		StartButton.onClick.Add (new EventDelegate (
			() =>{
				// Start taps are ignored while a cut-in is showing.
				if(appCPlayer.isOpenCutIn){
					return;
				}
				UIManager.main.UI_Open(UIEnum.UI_TYPE.DIFFICULTY_UI);
				SoundManager.main.Play (SoundManager.SOUND_TYPE.decision,true);
				adClose();

		}));
		// Move reads this sprite, so initUI has to run before the first Move.
		buttonSprite = StartButton.GetComponent<UISprite>();

		for(int i = 0; i < buttons.Length;++i)
		{
			UIButton bt = buttons[i];
			bt.onClick.Clear();
			bt.GetComponent<UISprite>().SetDimensions(0,0);
			bt.enabled = true;
			bt.onClick.Add(new EventDelegate(
				() =>{

					// Character taps are ignored for the first 5 seconds after initUI.
					if(titleTimer < 5)
					{
						return;
					}

					SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				// The button's name is used as the index into charaList, so it must be a valid
				// integer index.
				int chara = int.Parse(bt.name);
				
				
				TitleManager.main.charaList[chara].GetComponent<TitleCharaMove>().settingAnime(true);
				// 1 chance in 15: the upper bound is excluded.
				if(Library.getRandomInt(0,15) == 0){
					TwitterMove.GetInstance().scShotWait();
				}

			}));
		}


		titleTimer = 0;

		Library.timeScaleChange (1.0f);
		Library.settargetFrameRate ();
	}


	public override void Move ()
	{
		base.Move ();
		speedChange ();
		titleTimer+= Time.deltaTime;
		Color col = buttonSprite.color;
		// Blink cycle: the alpha fades from 1 to 0 over 0.5 s, rises back to 1 over 0.5 s, and
		// holds for 1 s before repeating.
		if(colorAlphaStep == 0)
		{
			col.a -= Time.deltaTime * 2;
			if(col.a <= 0)
			{
				col.a = 0;
				colorAlphaStep = 1;
			}
		}
		else if(colorAlphaStep == 1)
		{
			col.a += Time.deltaTime * 2;
			if(col.a >= 1)
			{
				col.a = 1;
				colorAlphaStep = 2;
			}
		}
		else
		{
			colWaitTimer += Time.deltaTime;
			if(colWaitTimer >= 1)
			{
				colorAlphaStep = 0;
				colWaitTimer = 0;
			}
		}
		buttonSprite.color = col;
	}


	/// <summary>
	/// Updates the speed.
	/// </summary>
	void speedChange()
	{
		if(speedChangerFlag == true){
			return;


		}else{
			// The first character's mover is cached once and then used to decide whether speed-up
			// is allowed.
			if(chackeChara == null && TitleManager.main.charaList.Count >= 1){
				chackeChara = TitleManager.main.charaList[0].GetComponent<TitleCharaMove>();
			}
			if(chackeChara != null)
			{
				if(chackeChara.getAnimeFlag())
				{
					Library.timeScaleChange(1.0f);

				}else{
					if(Input.GetMouseButtonDown(0)){
						
						// timerScale keeps its value between clicks, so successive clicks give
						// 1.5, 2.0, 2.5 and so on. The speed goes back to 1 while that character's
						// animation flag is set.
						timerScale += 0.5f;
						Library.timeScaleChange(timerScale);
					}
				}
			}

		}
	}


	public override void CloseMove ()
	{

		TitleManager.main.CharaOnOff (false);
		Library.timeScaleChange (1.0f);
		base.CloseMove ();
	}








}
