/*
 * Runs the title screen's difficulty menu on top of UIBase. OnStart creates the option panel once
 * and attaches a click handler to each button. OpenMove sets button visibility, restores the saved
 * difficulty and sets up the title characters and the ad. Move runs every frame, and CloseMove
 * hides the characters and the ad. nowSelDifficulty holds 0 normal, 1 hard, 2 endless or 3 very
 * hard. selectDifficulty saves it and highlights its button. GameStart maps it onto StageManager,
 * fades out and moves on after one second. A hidden very-hard button slides in after ten taps on
 * KawausoButton, but only if the current character has its hard clear bit. Share callbacks grant a
 * timed reward through shareOk.
 */
using UnityEngine;

public class DifficultyUI : UIBase
{
	/// <summary>
	/// Counts taps on KawausoButton. initVeryHard sets it back to zero.
	/// </summary>
	int kawausoTouch;

	//	static function
	public static DifficultyUI main;

	[SerializeField]
	UIButton HelpButton;
	[SerializeField]
	UIButton RankingButton;
	UISprite RankingSprite;
	[SerializeField]
	UIButton OsusumeButton;
	UISprite OsusumeSprite;
	[SerializeField]
	UIButton OptionButton;

	[SerializeField]
	UIButton normalButton;
	[SerializeField]
	UIButton hardButton;
	[SerializeField]
	UIButton endlessButton;
	[SerializeField]
	UIButton very_hardButton;
	[SerializeField]
	UIButton startButton;
	[SerializeField]
	UIButton startHelpButton;
	[SerializeField]
	UIButton startEndelessButton;

	[SerializeField]
	UIButton HomeButton;
	[SerializeField]
	UIButton charaButton;
	[SerializeField]
	UIButton TwitterButton;
	[SerializeField]
	UIButton FaceBockButton;
	[SerializeField]
	UIButton LineButton;

	[SerializeField]
	UIButton CharaSelectButton;
	[SerializeField]
	GameObject CharaSelectButtonIcon;

	[SerializeField]
	UIButton KawausoButton;

	//	setUp
	[SerializeField]
	DifficuktyOption optionObjOriginal;

	/// <summary>
	/// Created from optionObjOriginal on the first OnStart and reused on later calls.
	/// </summary>
	DifficuktyOption optionObj;


	[SerializeField]
	GameObject topAnchor;

	[SerializeField]
	DifficuktyHelp helpObj;

	[SerializeField]
	DifficuktyEndless endlessObj;

	[SerializeField]
	GameObject NewIcon;

	// star
	[SerializeField]
	UILabel ShareLabel;
	[SerializeField]
	UILabel ShareLabelEnd;

	/// <summary>
	/// Either 0 or 1, chosen once per OnStart. Every tap on OsusumeButton then opens the same
	/// entrance until OnStart runs again.
	/// </summary>
	int wallRand;


	/// <summary>
	/// Parks the very-hard button off screen at local x=-848 and shows KawausoButton. OpenMove
	/// calls this each time the menu opens, so the button has to be unlocked again on every visit.
	/// </summary>
	void initVeryHard(){
		Vector3 vec = very_hardButton.transform.localPosition;
		vec.x = -848f;
		very_hardButton.transform.localPosition = vec;

		KawausoButton.gameObject.SetActive (true);
		TitleManager.main.kawausoInit ();

		kawausoTouch = 0;
	}
	void countKawausoTouch(){
		kawausoTouch++;
		// The check uses >=, so if the clear bit is missing at tap ten, every later tap checks
		// again. Once it passes, KawausoButton is hidden and takes no more taps.
		if (kawausoTouch >= 10) {
			//	開放条件をクリアしていたら実行
			if (SaveLoad.MySystemData.getClearChara(SaveLoad.MySystemData.getNowChara() , SaveLoad.CLEAR_BIT_HARD)) {
				KawausoButton.gameObject.SetActive (false);

				moveVeryHard ();

				SoundManager.main.Play (SoundManager.SOUND_TYPE.titleKirakira);
			}

		}
	}

	void moveVeryHard(){
		// The button tweens in local space from -848 to -375 over 1.05 seconds. kawausoAbon runs
		// 0.2 seconds after the tween starts.
		iTween.MoveTo(very_hardButton.gameObject, iTween.Hash("x", -375, "time", 1.05f,"easetype", iTween.EaseType.easeOutBack, "islocal",true));
		Invoke ("kawausoAbon"  , 0.2f);
	}
	void kawausoAbon(){
		TitleManager.main.kawausoAbon ();
	}





	//	delegate
	static EventDelegate.Callback dh;

	override public void OnStart(){

		if (optionObj == null) {
			// Setting parent keeps the world transform, so local position and scale are set again
			// afterwards to place the panel under topAnchor.
			optionObj = Instantiate (optionObjOriginal);
			optionObj.transform.parent = topAnchor.transform;
			optionObj.transform.localPosition = new Vector3 (0, -167f, 0);
			optionObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

		}

		// The three panels start hidden and are shown only by their buttons.
		optionObj.gameObject.SetActive(false);
		helpObj.gameObject.SetActive(false);
		endlessObj.gameObject.SetActive(false);


		base.OnStart();
		type = UIEnum.UI_TYPE.DIFFICULTY_UI;
		main = this;


		//	ゲーム事項
		HelpButton.onClick.Clear();
		HelpButton.enabled = true;
		// Each button below is set up the same way: its click list is cleared, the button enabled
		// and one handler added. Calling OnStart again therefore replaces handlers instead of
		// adding more.
		HelpButton.onClick.Add( new EventDelegate( ()=>
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				Lib_MoveBase.buttonShake (HelpButton.gameObject);

				helpObj.gameObject.SetActive(true);
				helpObj.openOption();
			}));


		RankingButton.onClick.Clear();
		RankingSprite = RankingButton.GetComponent<UISprite>();
		RankingSprite.color = new Color (1, 1, 1, 1.0f);
		RankingButton.enabled = true;
		RankingButton.onClick.Add( new EventDelegate( ()=>
			{
				//	広告消す
				adClose();

				SoundManager.main.Play(SoundManager.SOUND_TYPE.decision);
				Lib_MoveBase.buttonShake (RankingButton.gameObject);

				UIManager.main.UI_Open(UIEnum.UI_TYPE.RANKING_UI , true);
			}));


		//	おすすめアプリ
		if (SaveLoad.MySystemData.isIosTrader()) {
			
			// Random.Range with int arguments excludes its upper bound, so wallRand is 0 or 1.
			wallRand = Random.Range (0, 2);
			OsusumeButton.onClick.Clear();
			OsusumeSprite = OsusumeButton.GetComponent<UISprite>();
			OsusumeSprite.color = new Color (1, 1, 1, 1.0f);
			OsusumeButton.enabled = true;
			OsusumeButton.onClick.Add( new EventDelegate( ()=>
				{
					adClose();

					SoundManager.main.Play(SoundManager.SOUND_TYPE.decision);
					Lib_MoveBase.buttonShake (OsusumeButton.gameObject);

					if(wallRand == 0 ){
						Library.GameFeatGo();
					}else{
						Library.PagGo();
					}

					
				}));

		} else {
			OsusumeButton.gameObject.SetActive (false);
		}

		//	オプション
		OptionButton.onClick.Clear();
		OptionButton.enabled = true;
		OptionButton.onClick.Add( new EventDelegate( ()=>
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				Lib_MoveBase.buttonShake (OptionButton.gameObject);

				optionObj.gameObject.SetActive(true);
				optionObj.openOption();
			}));

		normalButton.onClick.Clear();
		normalButton.enabled = true;
		normalButton.onClick.Add( new EventDelegate( ()=>
			{
				// A tap on the difficulty already selected does nothing, not even the shake.
				if(nowSelDifficulty != 0){
					Lib_MoveBase.buttonShake (normalButton.gameObject);


				selectDifficulty( 0 );

				}
			}));

		hardButton.onClick.Clear();
		hardButton.enabled = true;
		hardButton.onClick.Add( new EventDelegate( ()=>
			{
				if(nowSelDifficulty != 1){
					Lib_MoveBase.buttonShake (hardButton.gameObject);

				selectDifficulty( 1 );

				}
			}));

		endlessButton.onClick.Clear();
		endlessButton.enabled = true;
		endlessButton.onClick.Add( new EventDelegate( ()=>
			{
				if(nowSelDifficulty != 2 ){
					Lib_MoveBase.buttonShake (endlessButton.gameObject);

				selectDifficulty( 2 );

				}
			}));

		very_hardButton.onClick.Clear();
		very_hardButton.enabled = true;
		very_hardButton.onClick.Add( new EventDelegate( ()=>
			{
				if(nowSelDifficulty != 3 ){
					Lib_MoveBase.buttonShake (very_hardButton.gameObject);

					selectDifficulty( 3 );

				}
			}));


		startButton.onClick.Clear();
		startButton.enabled = true;
		startButton.onClick.Add( new EventDelegate( ()=>
			{
				// On a first start (progress 0 or less), the progress is saved and help opens
				// instead of the game, so this tap does not start play.
				if(SaveLoad.getProgress() <= 0){

					SaveLoad.setProgress(SaveLoad.PROGRESS_FIRST);
					helpObj.gameObject.SetActive(true);
					helpObj.openOption();

				}else{
					if(nowSelDifficulty == 2){
						// Endless with a high score of 10 or more opens the stage picker, and the
						// return skips the shake. With a score of 9, the game starts directly.
						if(SaveLoad.MySystemData.getHighScoreEndless() >= 10){
							endlessObj.gameObject.SetActive(true);
							endlessObj.openOption();
							return;
						}else{
							// Disabling the button before GameStart stops a second tap during the
							// one-second fade from starting the game twice.
							startButton.enabled = false;
							GameStart();
						}
					}else{

						startButton.enabled = false;
						GameStart();
					}
				}

				Lib_MoveBase.buttonShake (startButton.gameObject);
			}));

		startHelpButton.onClick.Clear();
		startHelpButton.enabled = true;
		startHelpButton.onClick.Add( new EventDelegate( ()=>
			{
				Lib_MoveBase.buttonShake (startHelpButton.gameObject);

				startHelpButton.enabled = false;
				GameStart();
			}));

		startEndelessButton.onClick.Clear();
		startEndelessButton.enabled = true;
		startEndelessButton.onClick.Add( new EventDelegate( ()=>
			{
				Lib_MoveBase.buttonShake (startEndelessButton.gameObject);

				startEndelessButton.enabled = false;
				GameStart();
			}));

		//	そーしゃるりんく
		if (SaveLoad.MySystemData.isIosTrader()) {
			HomeButton.onClick.Clear();
			HomeButton.enabled = true;
			HomeButton.onClick.Add( new EventDelegate( ()=>
				{
					Lib_MoveBase.buttonShake (HomeButton.gameObject);

					HomeButton.enabled = false;

					Library.openWebSite(Library.WEB_URL);

				}));
		} else {

			HomeButton.gameObject.SetActive (false);
		}

		charaButton.onClick.Clear();
		charaButton.enabled = true;
		// A zero-size sprite draws nothing, while the click handler stays attached.
		charaButton.GetComponent< UISprite >().SetDimensions(0,0);
		charaButton.onClick.Add( new EventDelegate( ()=>
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

				TitleManager.main.getDifficultyCharaMove().settingAnime(true);
			}));

		TwitterButton.onClick.Clear();
		TwitterButton.enabled = true;
		TwitterButton.onClick.Add( new EventDelegate( ()=>
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				Lib_MoveBase.buttonShake (TwitterButton.gameObject);

				// shareOk runs before the share opens and again through Invoke one second later.
				// Each call checks the reward timer again and refreshes the labels.
				shareOk();

				Library.openTwitter(this.gameObject , -1,-1 , SaveLoad.MySystemData.getRanking() );

				Invoke("shareOk" , 1f);
			}));

		FaceBockButton.onClick.Clear();
		FaceBockButton.enabled = true;
		FaceBockButton.onClick.Add( new EventDelegate( ()=>
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				Lib_MoveBase.buttonShake (FaceBockButton.gameObject);

				shareOk();

				Library.openFaceBock(this.gameObject );

				Invoke("shareOk" , 1f);
			}));

		LineButton.onClick.Clear();
		LineButton.enabled = true;
		LineButton.onClick.Add( new EventDelegate( ()=>
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				Lib_MoveBase.buttonShake (LineButton.gameObject);

				Library.openLine();

			}));


		CharaSelectButton.onClick.Clear();
		CharaSelectButton.enabled = true;
		CharaSelectButton.onClick.Add( new EventDelegate( ()=>
			{
				//	宣伝消す
				adClose();

				SoundManager.main.Play(SoundManager.SOUND_TYPE.decision);
				Lib_MoveBase.buttonShake (CharaSelectButton.gameObject);

				UIManager.main.UI_Open(UIEnum.UI_TYPE.CHARA_SELECT_UI , true);
			}));



		KawausoButton.onClick.Clear();
		KawausoButton.enabled = true;
		KawausoButton.GetComponent< UISprite >().SetDimensions(0,0);
		KawausoButton.onClick.Add( new EventDelegate( ()=>
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

				TitleManager.main.getKawausoAnime().settingAnime(true);
				TitleManager.main.TitleKawausoMakura();

				countKawausoTouch();

			}));


		updateShare ();

	}
		
	/// <summary>
	/// These callbacks each clear the dark overlay and show a dialog. Only the success ones,
	/// TweetUpdateOk and FB_FacebookUpdateOk, also call shareOk.
	/// </summary>
	void loginFailed(){

		UIManager.main.offBlack();
		UIManager.main.DialogCreate("ログインしっぱいしました");

	}

	void TweetUpdateOk(){
		UIManager.main.offBlack();
		UIManager.main.DialogCreate("ツイートしました");

		shareOk();

	}

	void loginFailedEvent(){

		UIManager.main.offBlack();
		UIManager.main.DialogCreate("とうこうしっぱいしました");

	}

	void FB_loginFailedEvent(){
		UIManager.main.offBlack();
		UIManager.main.DialogCreate("ログインしっぱいしました");
	}
	void FB_FacebookUpdateOk(){
		UIManager.main.offBlack();
		UIManager.main.DialogCreate("せいこうしました");

		shareOk();
	}
	void FB_dialogFailedEvent(){
		UIManager.main.offBlack();
		UIManager.main.DialogCreate("しっぱいしました");
	}


	//	star
	void shareOk(){

		// Grants the share reward only while its timer reports it available, and saves at once so
		// the grant survives a quit.
		if (SaveLoad.getItemGetTime ((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_TIME_TICK_SHARE)) {
			
			SaveLoad.setItemGetTime ((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_TIME_TICK_SHARE);
			SaveLoad.SaveAll ();

		}
		updateShare ();
	}
	/// <summary>
	/// Exactly one of the two labels is active: ShareLabel while the share reward is available,
	/// ShareLabelEnd otherwise.
	/// </summary>
	void updateShare(){
		if (SaveLoad.getItemGetTime ((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_TIME_TICK_SHARE)) {
			ShareLabel.gameObject.SetActive (true);
			ShareLabelEnd.gameObject.SetActive (false);
		} else {
			ShareLabel.gameObject.SetActive (false);
			ShareLabelEnd.gameObject.SetActive (true);
		}
	}
//================================================================================================
// 難易度選択処理
//——————————————————————————————————–——————————————————–——


	int nowSelDifficulty = -1;
	/// <summary>
	/// Sets all four difficulty buttons back to the unselected frame before buttonSpriteUpdate
	/// marks one with "waku2".
	/// </summary>
	void buttonSpriteClear(){

		normalButton.GetComponent< UISprite >().spriteName = "waku1";
		hardButton.GetComponent< UISprite >().spriteName = "waku1";
		endlessButton.GetComponent< UISprite >().spriteName = "waku1";
		very_hardButton.GetComponent< UISprite >().spriteName = "waku1";
	}

	void buttonSpriteUpdate(int selDif){

		buttonSpriteClear ();
		UIButton selButton = null;
		switch (selDif) {
		case 0:
			selButton = normalButton;
			break;
		case 1:
			selButton = hardButton;
			break;
		case 2:
			selButton = endlessButton;
			break;
		case 3:
			selButton = very_hardButton;
			break;
		}

		// selDif must be 0 to 3. Any other value leaves selButton null and throws here.
		selButton.GetComponent< UISprite >().spriteName = "waku2";
	}

	/// <summary>
	/// With nosSound true, as in OpenMove, the same-value check, sound and save are skipped and
	/// only the highlight changes. Example: a saved 1 gives nowSelDifficulty 1 and highlights
	/// hardButton, with nothing written back.
	/// </summary>
	void selectDifficulty( int myDifficulty , bool nosSound = false ){

		if( nosSound == false && myDifficulty == nowSelDifficulty ){
			return;
		}

		// nowSelDifficulty starts at -1, so the first selection always gets past the same-value
		// check.
		nowSelDifficulty = myDifficulty;
		if(nosSound == false){
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
		}
		if(!nosSound){
			SaveLoad.MySystemData.setDifficulty (nowSelDifficulty);
		}
		buttonSpriteUpdate (myDifficulty);

	}

	void GameStart(){

		//	HELP を開いていたら
		if(helpObj.gameObject.activeSelf){
			helpObj.optionClose();
		}
		if(endlessObj.gameObject.activeSelf){
			endlessObj.optionClose();

			// The start stage is set only if the endless panel is open at this point. Example:
			// stage 3 gives ENDELESS_START_STAGE 30. Otherwise the earlier value stays.
			StageManager.ENDELESS_START_STAGE = endlessObj.getStage() * 10;

		}


		// A value outside 0 to 3, such as the initial -1, leaves GAME_DIFFICULTY as it was.
		switch (nowSelDifficulty) {
		case 0:
			StageManager.GAME_DIFFICULTY = StageManager.DIFFICULTY_TYPE.NORMAL;
			break;
		case 1:
			StageManager.GAME_DIFFICULTY = StageManager.DIFFICULTY_TYPE.HARD;
			break;
		case 2:
			StageManager.GAME_DIFFICULTY = StageManager.DIFFICULTY_TYPE.ENDLES;
			break;
		case 3:
			StageManager.GAME_DIFFICULTY = StageManager.DIFFICULTY_TYPE.VERY_HARD;
			break;
		}

		SoundManager.main.Play(SoundManager.SOUND_TYPE.decision, true);

		//	広告消す
		adClose();

		FeadMove.main.startFead ();
		// nextGame runs one second later, after the fade started above.
		Invoke ("nextGame", 1.0f);

		SoundBgm.main.StopFirst ();

	}
	void nextGame(){
		TitleManager.main.nextWindow ();
	}

	public override void OpenMove(){

		//	IOSの時に表示
		if (SaveLoad.MySystemData.isIosTrader()) {
			OsusumeButton.gameObject.SetActive (true);
		} else {
			OsusumeButton.gameObject.SetActive (false);
		}

		//	IOSの時に表示
		if (SaveLoad.MySystemData.isIosTrader()) {
			HomeButton.gameObject.SetActive (true);
		} else {
			HomeButton.gameObject.SetActive (false);
		}

		// NewIcon shows when the stored new flag is 1 or more.
		if (SaveLoad.getNewFlag () >= 1) {
			NewIcon.gameObject.SetActive (true);
		} else {
			NewIcon.gameObject.SetActive (false);
		}

		//	難易度
		selectDifficulty (SaveLoad.MySystemData.getDifficulty () , true);

		//	キャラの色
		backCharaColor.main.SettingBackColor (SaveLoad.MySystemData.getNowChara ());

		// 初回起動チェックしてなかったら
		if (SaveLoad.MySystemData.getFirstLoad () == 0) {
			//	最初のお知らせ処理
			Library.LogNumber("RankingOff" , 20);

			// On the first load the ranking is refreshed and its button hidden. Move shows the
			// button again on any frame once getFirstLoad is 1 or more.
			WebApi.main.RankingUpdate () ;

			RankingButton.gameObject.SetActive (false);

		}

		//------------------------------------

		TwitterMove.GetInstance().InitTwitter();
		FaceBookMove.GetInstance().InitFaceBook();

		base.OpenMove();

		initUI ();

		//	広告出す
		Invoke ("adCreate", 1.0f);


		//	キャラクターイベントの用意
		TitleManager.main.createDifficultyChara();


		TitleManager.main.kawausoCreate ();


		// Runs after kawausoCreate, so kawausoInit acts on the character just created.
		initVeryHard ();

	}

	public override void CloseMove(){

		//	TMし訳解らないものの為に、このタイミングで、
		TitleManager.main.kawausoOnoff (false);
		TitleManager.main.difficultyCharaOnoff (false);

		// Hides the ad when the menu closes. adCreate turns it back on one second after each
		// OpenMove.
		adClose ();

		base.CloseMove();
	}


	void adCreate(){

		//	広告再表示させる為
		AdfurikunUtility.openAdfuri = true;

		//	そのまま広告切り替え処理表示
		Library.BeandCloseOnOff (true);


	}

	void adClose(){

		//	念の為
		AdfurikunUtility.closeAdfuri = true;

		//	そのまま広告切り替え処理を切る
		Library.BeandCloseOnOff (false);

	}



	void pushSound(){

	}

	void initUI(){

	}

	override public void Move(){

		//	初回起動無かったら
		if (SaveLoad.MySystemData.getFirstLoad () >= 1) {
			// Checked every frame, so the ranking button comes back as soon as the first-load flag
			// is set.
			RankingButton.gameObject.SetActive (true);
		}

		charaselectButtonMove ();

		base.Move();
	}

	public void onCharaSelect(){
		CharaSelectButton.gameObject.SetActive (true);
	}
	void charaselectButtonMove(){
		
		// Adds 80 degrees per second around Y, scaled by frame time. At 60 fps that is about 1.33
		// degrees per frame.
		float rotate = CharaSelectButtonIcon.transform.localEulerAngles.y + ((Time.deltaTime*80));

		CharaSelectButtonIcon.transform.localEulerAngles = new Vector3 (0,rotate, 0);

	}



}
