/*
 * Runs the in-game HUD on top of UIBase. Each frame, Move either waits out the pause or eases the
 * life bars, score and special gauge toward values that other code pushes in through
 * SetMaterPlayerLife, SetMaterEnemyLife, setScore and the stage and character managers. openMenu
 * pauses play: it freezes time scale, shows the GameTimeOption copy and sets the stage scene to
 * GAME_TIME. Move resumes play once that copy has deactivated itself. The static main points at
 * the last instance that ran OnStart.
 */
using UnityEngine;

public class GameUI : UIBase
{
	/// <summary>
	/// Fraction of a full bar moved per second; bars run from 0 to 1, so a full drain takes two
	/// seconds.
	/// </summary>
	private const float LifeBarSpeed = 0.5f;
	private const float ShakePoint = 0.05f;
	public static GameUI main;
	[SerializeField]
	private UISlider
	sliderPlayerLife;
	/// <summary>
	/// Target life value; the slider trails it in materMove.
	/// </summary>
	private float
	PlayerLifeVal;
	[SerializeField]
	private UISprite
	playerBarSprite;

	[SerializeField]
	private UISlider
	sliderEnemyLife;
	private float
	EnemyLifeVal;
	[SerializeField]
	private UISprite
	enemyBarSprite;

	[SerializeField]
	private UISprite
	PlayerIcon;
	[SerializeField]
	private UISprite
	EnemyIcon;

	[SerializeField]
	private number
	scoreNumber;//スコア
	[SerializeField]
	private number
	timerNumber;//各ステージの時間

	//通常モード
	[SerializeField]
	private GameObject
	normalModeDestroy;//通常モード
	[SerializeField]
	private UILabel
	destroyLabel;	//あと倒す人数
	
	//エンドレスモード
	[SerializeField]
	private GameObject
	endlessModeDestroy;//エンドレスモード
	[SerializeField]
	private UILabel
	endlessDestroyLabel;//あと倒す人数

	[SerializeField]
	private GameObject[] DifficultyObjs;//難易度表現

	[SerializeField]
	private UIButton
	StopButton;

	//停止ボタンをおしたときに出てくるやつ
	[SerializeField]
	private GameTimeOption optionObjOriginal;
	/// <summary>
	/// Runtime copy made from optionObjOriginal on the first OpenMove; openMenu uses it, so the HUD
	/// must be opened before a pause.
	/// </summary>
	private GameTimeOption optionObj;

	//スコアの処理で使う変数
	private int nowScore;
	/// <summary>
	/// oldScore is the score on screen, which climbs toward nowScore in scoreMove.
	/// </summary>
	private int oldScore;
	private float scoreTimer;
	/// <summary>
	/// Makes only the first OpenMove set the remaining count.
	/// </summary>
	private bool firstOpen;

	[SerializeField]
	private UIButton
	specialPush;

	[SerializeField]
	private UISprite
	specialPushArrow;

	/// <summary>
	/// Set when the special button is pressed. spUpdate then fades the arrow instead of showing the
	/// prompt, until SpecialInit clears the flag.
	/// </summary>
	private bool deleteSpecialPush;

	[SerializeField]
	private SpGageMove
	playerSp;

	[SerializeField]
	private UISprite
	StarLight;

	/// <summary>
	/// Direction of the StarLight pulse: true while fading out, false while fading in.
	/// </summary>
	private bool
	lightTurn;

	public override void OnStart ()
	{
		main = this;
		type = UIEnum.UI_TYPE.GAME_UI;
		sliderPlayerLife.value = 0;
		sliderEnemyLife.value = 0;
		scoreNumber.setNumber (0);
		timerNumber.setNumber (0);

		StopButton.onClick.Clear();
		StopButton.enabled = true;
		// The stop button acts only during play and disables itself, so it cannot fire again until
		// Move re-enables it on resume.
		StopButton.onClick.Add (new EventDelegate (delegate() {
			if(StageManager.GetInstance ().getScene () == StageManager.STAGE_SCENE.GAME_SCENE){
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,false);
				Lib_MoveBase.buttonShake(StopButton.gameObject);
				StopButton.enabled = false;
				openMenu();
			}
		}));
		base.OnStart ();
	}

	public override void OpenMove ()
	{
		if(!firstOpen){
			firstOpen = true;		
			//全滅あと何人	
			setDestroynum(0);
			
			// Endless mode shows ENDELESS_START_STAGE in place of the zero set above. Other
			// difficulties ignore the argument and derive the count from the current stage.
			if(StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES){
				setDestroynum(StageManager.ENDELESS_START_STAGE);
			}
		}


		foreach (GameObject difficultyObj in DifficultyObjs) {
			difficultyObj.gameObject.SetActive(false);
		}
		// Only the object whose index equals the difficulty's enum value stays active, so
		// DifficultyObjs must follow the DIFFICULTY_TYPE order.
		DifficultyObjs[(int)StageManager.GAME_DIFFICULTY].SetActive(true);




		if(optionObj == null){
			optionObj = GameObject.Instantiate(optionObjOriginal);
			optionObj.transform.parent = transform;		
			optionObj.transform.localPosition = new Vector3(0,0,0);
			optionObj.transform.localScale = new Vector3(1,1,1);
		}

		// Kept hidden until openMenu; Move treats an inactive copy as the signal to resume.
		optionObj.gameObject.SetActive (false);

		//プレイヤーアイコンの変更
		PlayerIcon.spriteName = "icon_" + SaveLoad.MySystemData.getNowCharaAnime ().ToString ();
		specialInit ();

		 
		base.OpenMove ();	
	}


	public override void Move ()
	{
		// While paused, score, bars and gauge all freeze until the pause panel has closed.
		if (StageManager.GetInstance ().getScene () == StageManager.STAGE_SCENE.GAME_TIME) {			
			if(!optionObj.gameObject.activeSelf){				
				//ゲーム再開
				StageManager.GetInstance ().setScene(StageManager.STAGE_SCENE.GAME_SCENE);
				Library.timeScaleChange(1f);
				StopButton.enabled = true;
			}
		} else {			
			scoreMove();
			materMove();
			spUpdate();
			base.Move ();

		}
	}

	//もしもアプリを閉じようとしたら
	void OnApplicationPause(){
		// Both pause and quit go through openMenu, which does nothing outside active play.
		openMenu ();
	}
	
	void OnApplicationQuit(){
		openMenu ();
	}

	//オプションを表示
	void openMenu(){
		// This scene check makes repeated calls harmless: once the scene is GAME_TIME, the menu is
		// not opened again.
		if (StageManager.GetInstance ().getScene () == StageManager.STAGE_SCENE.GAME_SCENE) {
			// Zero time scale stops deltaTime-driven motion; the panel tweens set ignoretimescale
			// so they still play.
			Library.timeScaleChange (0f);	
			optionObj.gameObject.SetActive (true);
			optionObj.openOption ();
		
			StageManager.GetInstance ().setScene (StageManager.STAGE_SCENE.GAME_TIME);
		}

	}


	//ライフゲージの表示を実際の値に近づける
	void materMove(){
		// Each bar moves at most LifeBarSpeed per second and snaps to the target rather than
		// overshoot. For example, going from 1.0 to 0.5 at 60 fps it drops about 0.0083 per frame
		// and arrives after one second. The sprite is only recolored on frames where the bar
		// moved.
		if (sliderPlayerLife.value == PlayerLifeVal) {
		} else if (sliderPlayerLife.value > PlayerLifeVal) {
			sliderPlayerLife.value -= Time.deltaTime * LifeBarSpeed;
			if (sliderPlayerLife.value <= PlayerLifeVal) {
				sliderPlayerLife.value = PlayerLifeVal;
			}

			gageColorChange (playerBarSprite,sliderPlayerLife.value);

		} else if (sliderPlayerLife.value < PlayerLifeVal) {
			sliderPlayerLife.value += Time.deltaTime * LifeBarSpeed;
			if (sliderPlayerLife.value >= PlayerLifeVal) {
				sliderPlayerLife.value = PlayerLifeVal;
			}
			
			gageColorChange (playerBarSprite,sliderPlayerLife.value);
		}



		if (sliderEnemyLife.value == EnemyLifeVal) {
		} else if (sliderEnemyLife.value > EnemyLifeVal) {
			sliderEnemyLife.value -= Time.deltaTime * LifeBarSpeed;
			if (sliderEnemyLife.value <= EnemyLifeVal) {
				sliderEnemyLife.value = EnemyLifeVal;
			}
			gageColorChange (enemyBarSprite,sliderEnemyLife.value);

		} else if (sliderEnemyLife.value < EnemyLifeVal) {
			sliderEnemyLife.value += Time.deltaTime * LifeBarSpeed;
			if (sliderEnemyLife.value >= EnemyLifeVal) {
				sliderEnemyLife.value = EnemyLifeVal;
			}
			gageColorChange (enemyBarSprite,sliderEnemyLife.value);
		}




	}

	public void SetMaterEnemyLife (float power)
	{
		EnemyLifeVal = power;

		// Zero or below greys the icon to 0.4; any positive value restores full white.
		if(EnemyLifeVal <= 0){
			EnemyIcon.color = new Color(0.4f,0.4f,0.4f);
		}else{
			EnemyIcon.color = new Color(1f,1f,1f);
		}

	}

	public void SetMaterPlayerLife (float power)
	{
		PlayerLifeVal = power;
		
		if(PlayerLifeVal <= 0){
			PlayerIcon.color = new Color(0.4f,0.4f,0.4f);
		}else{
			PlayerIcon.color = new Color(1f,1f,1f);
		}
	}

	//キャラアイコン振動
	public void SetEnemyShake()
	{
		iTween.ShakePosition (EnemyIcon.gameObject, iTween.Hash ("x", ShakePoint, "y", ShakePoint, "time", 0.5f));
	}
	public void SetPlayerShake ()
	{
		iTween.ShakePosition (PlayerIcon.gameObject, iTween.Hash ("x", ShakePoint, "y", ShakePoint, "time", 0.5f));
	}
	public void setEnmeyIcon (animeBase.CharaAnimeName enemyType) {

		EnemyIcon.spriteName = "icon_" + enemyType.ToString();
	}
	//ゲージの色を変えて
	void gageColorChange(UISprite sprite,float power){

		// The bar is split into thirds: 0.7 gives lif2, 0.5 gives lif3 and 0.2 gives lif4.
		if(power >= 0.66f){
			sprite.spriteName = "lif2";
		}else if(power >= 0.33f){
			sprite.spriteName = "lif3";
		}else{
			sprite.spriteName = "lif4";
		}
	}



	//あと何人を変形
	public void setDestroynum(int num){
		if(StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES){
			endlessModeDestroy.gameObject.SetActive(true);
			normalModeDestroy.gameObject.SetActive(false);
			endlessDestroyLabel.text = num.ToString();
		}else{
			endlessModeDestroy.gameObject.SetActive(false);
			normalModeDestroy.gameObject.SetActive(true);

			// The count is 6 minus the current stage, so stage 2 shows 4; any other non-endless
			// difficulty leaves the label unchanged.
			if(StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.NORMAL || StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.HARD || StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.VERY_HARD){
				destroyLabel.text = (6 - StageManager.GetInstance().getnowStage()) + "人";
			}
		}
	}



	public void setScore(int score){
		nowScore = score;
	}
	private void scoreMove(){
		// The shown score steps once per 0.1 s: by 10 while more than 10 behind, else by 1. Going
		// from 0 to 25 shows 10, 20, 21, 22, 23, 24, 25 over 0.7 s.
		if(oldScore < nowScore){
			scoreTimer += Time.deltaTime;
			if(scoreTimer >= 0.1f){
				if(oldScore + 10 < nowScore){
					oldScore += 10;
				}else{
					oldScore += 1;
				}

				scoreTimer = 0;
				scoreNumber.setNumber(oldScore);
			}
		}
		// The timer display is refreshed every frame, whether or not the score moved.
		timerNumber.setNumber (StageManager.GetInstance ().getNowTimer ());
	}






	//必殺技ボタン処理
	private void specialInit ()
	{
		specialPush.onClick.Clear ();
		// The button starts disabled; spUpdate enables it once the gauge reports a ready state.
		specialPush.enabled = false;
		specialPush.onClick.Add (new EventDelegate (delegate() {
			if(StageManager.GetInstance ().getScene () == StageManager.STAGE_SCENE.GAME_SCENE){			
				SoundManager.main.Play(SoundManager.SOUND_TYPE.decision,false,false);
				Lib_MoveBase.buttonShake(specialPush.gameObject);
				specialPush.enabled = false;
				deleteSpecialPush = true;			
				// The second argument opens the cut-in screen directly, without the fade.
				UIManager.main.UI_Open( UIEnum.UI_TYPE.CUT_IN_UI ,false);
			}
		}));
	}

	void specialPushEndMove(){
		// The arrow loses one alpha unit per second and stays at zero.
		specialPushArrow.alpha -= Time.deltaTime;
		if(specialPushArrow.alpha <= 0){
			specialPushArrow.alpha = 0;
		}
	}



	void spUpdate(){
		// The gauge target is overwritten from CharacterManager every frame, so the character
		// manager's value is what counts.
		playerSp.setPower (CharacterManager.GetInstance ().getSP ());	

		if(deleteSpecialPush){
			specialPushEndMove();
		}else if(playerSp.getScene() == SpGageMove.SP_SCENE.SP_NOT || playerSp.getScene() == SpGageMove.SP_SCENE.SP_FLASH_END){
			specialPush.enabled = true;
			specialPushArrow.gameObject.SetActive(true);
			specialPushArrow.color = new Color(1f ,1f, 1f, 1f);

			StarLight.gameObject.SetActive(true);

			if(lightTurn){
				StarLight.alpha -=Time.deltaTime;
				if(StarLight.alpha <= 0){
					StarLight.alpha = 0;
					lightTurn = false;
				}
			}else{
				StarLight.alpha +=Time.deltaTime;
				if(StarLight.alpha >= 0.5f){
					StarLight.alpha = 0.5f;
					lightTurn = true;
				}
			}

			 
		}else{
			StarLight.gameObject.SetActive(false);
			specialPushArrow.gameObject.SetActive(false);
		}
	}


	public void SpecialInit(){
		deleteSpecialPush = false;
		// Resets the gauge to NORMAL with zero power, so the prompt stays hidden until the gauge
		// fills again.
		playerSp.InitMove ();

		CharacterManager.GetInstance ().playerSpUp (-5f);
	}
}
