/*
 * Runs the end-of-run result screen and then the point-award screen. OpenMove scores the run,
 * picks a rank, saves high score, clear flags and points, then lays out both panels. Move then
 * drives a per-frame state machine through scene: count up the score, show the rank, wait for a
 * tap, slide the result panel out, and hand each frame to pointGetMove. That method runs its own
 * pointGetScene steps: slide the point panel in, count points over, show the unlock popup on a
 * level up, then show the next-scene popup. One timer field is shared by both state machines and
 * reset at each transition.
 */
using UnityEngine;

public class ResultUI : UIBase {
	/// <summary>
	/// Set in OnStart, so it refers to the most recently started instance.
	/// </summary>
	public static ResultUI main; //自分自身
	
	//リザルター情報
	[SerializeField] GameObject StageResultBase; //オブジェクトの親
	[SerializeField] number suuzi_Score;//スコア
	[SerializeField] number suuzi_HIGHSCORE;//ハイスコア
	[SerializeField] UILabel scoreLabel; //スコアの表記名称
	int nowScore; //現在のスコア
	float timer; //タイマー
	int highScore; //ハイスコア
	bool highScoreOk; //ハイスコアを更新したか
	[SerializeField] GameObject NewRecodeObj;//新記録のオブジェクト
	[SerializeField] GameObject NextGoObj;//画面タップで次のシーンに使うオブジェクト
	[SerializeField] UISprite LankObj;//ランキングのオブジェクト
	[SerializeField] GameObject LankKirakira;//ランキングの後ろのきらきら
	/// <summary>
	/// Step of Move: 0 counts the score up, 1 waits for a tap, 2 waits for the slide-out, 3 runs
	/// pointGetMove.
	/// </summary>
	int scene; //結果シーン
	/// <summary>
	/// 0 to 3, where 0 is the best rank; it picks the sprite, sound and character animation, and
	/// only rank 0 also saves the super clear.
	/// </summary>
	int scoreLank; //どのランクか


	//ポイントゲット情報
	[SerializeField] GameObject StagePointGetBase; //オブジェクトの親
	[SerializeField] number getPointNumber; //獲得したポイント
	[SerializeField] number AllPointNumber;//全体のポイント
	[SerializeField] number nextPointNumber;//次のポイントまでの量
	[SerializeField] ViewLabels popUpItemGet;//アイテム獲得ポップアップ情報
	[SerializeField] GameObject popUpItemGetWindow; //アイテム獲得ポップアップのオブジェクト
	[SerializeField] ViewLabels nextPopUp;//次のシーンに行くときのポップアップ
	int nowPoint; //現在のポイント
	int oldLv; //前のレベル
	int getPoint; //獲得したポイント
	int nextPoint; //次のポイントまでの量
	bool rankUp; //ランクアップしたか
	/// <summary>
	/// Step of pointGetMove, from 0 (slide panel in) to 5 (idle while the next popup's buttons take
	/// over).
	/// </summary>
	int pointGetScene;//シーン

	//シェアのやつ
	[SerializeField] ViewLabels ShareWindow;//シェアのビューラベル
	/// <summary>
	/// Makes the 500-point share bonus in SheaOk pay out once; SheaOkReview uses the second flag
	/// the same way.
	/// </summary>
	bool sheaFlag;//シェアしたかのフラグ
	bool sheaFlagReview;//レビュー用のシェアしたかのフラグ

	public override void OnStart (){
		base.OnStart();
		type = UIEnum.UI_TYPE.RESULT_UI;
		main = this;
	}

	/// <summary>
	/// Opens the move.
	/// </summary>
	public override void OpenMove ()
	{
		//ランクオブジェクトを隠す
		LankObj.gameObject.SetActive (false);
		// The sparkle is switched back on only for rank 0 in the switch below.
		LankKirakira.gameObject.SetActive (false);

		//ハイスコアオブジェクトを隠す
		NewRecodeObj.transform.localScale = new Vector3 (0, 0, 0);

		// NewRecodeObj stays at zero scale until Move sees the counted score pass highScore and
		// tweens it to full size.
		StageResultBase.SetActive (true);
		suuzi_Score.setNumber (0);//0スタート
	
		//エンドレスか、ヒットアンドアウェイなのかで処理する
		if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES) {
		
			// The old high score is read before the save below, so the count-up in Move can still
			// tell when this run beats it.
			highScore=SaveLoad.MySystemData.getHighScoreEndless();
			scoreLabel.text = "人抜き";
		
			//ランク決め
			if (StageManager.GetInstance ().getnowStage () >= 30) {
				// Endless ranks by stage reached, e.g. stage 25 fails the check for 30 but passes
				// the check for 20, giving rank 1.
				scoreLank = 0;
			} else if (StageManager.GetInstance ().getnowStage () >= 20) {
				scoreLank = 1;
			} else if (StageManager.GetInstance ().getnowStage () >= 10) {
				scoreLank = 2;
			} else {
				scoreLank = 3;
			}
			//ハイスコア更新してたら
			if (StageManager.GetInstance ().getnowStage () > highScore) {
				//ハイスコア更新
				SaveLoad.MySystemData.setHighScoreEndless (StageManager.GetInstance ().getnowStage ());
			}
		
		} else {
		
			// Other modes rank by remaining player life, e.g. life 70 gives rank 1 and life 0
			// gives rank 3.
			highScore=SaveLoad.MySystemData.getHighScore();
			scoreLabel.text = "点";
		
			//ランク決め
			if (CharacterManager.GetInstance ().getPlayerLife () >= 100) {
				scoreLank = 0;
			} else if (CharacterManager.GetInstance ().getPlayerLife () >= 65) {
				scoreLank = 1;
			} else if (CharacterManager.GetInstance ().getPlayerLife () >= 1) {
				scoreLank = 2;
			} else {
				scoreLank = 3;
			}

			//クリアしてたキャラクター別でセーブ
			//クリアしていた場合のみ
			if (StageManager.GetInstance ().GetVictoryFlag ()) {

				//今の難易度計算
				int clearBit = 0;
				// The clear bit of the difficulty; any other difficulty saves 0.
				if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.NORMAL) {
					clearBit = SaveLoad.CLEAR_BIT_NORMAL;
				} else if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.HARD) {
					clearBit = SaveLoad.CLEAR_BIT_HARD;
				} else if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.VERY_HARD) {
					clearBit = SaveLoad.CLEAR_BIT_VERY_HARD;
				} else {
					clearBit = 0;
				}
			
				// Clear data is saved only on a victory; clearBit is 0 for any difficulty not
				// matched above.
				SaveLoad.MySystemData.addClearChara (SaveLoad.MySystemData.getNowChara(), clearBit);
			
				//スーパーならもう一回セーブ
				if (scoreLank == 0) {
					// Rank 0 here means life of 100 or more.
					SaveLoad.MySystemData.addClearCharaSuper (SaveLoad.MySystemData.getNowChara(), clearBit);
				}
			}
		
			//ハイスコア更新してたら
			if (StageManager.GetInstance ().getScore () > highScore) {
				//ハイスコア更新
				SaveLoad.MySystemData.setHighScore (StageManager.GetInstance ().getScore ());
			}
		}

		//ランクからスプライトの名前決め
		switch (scoreLank) {
		case 0:
			LankObj.spriteName = "s";
			LankKirakira.gameObject.SetActive(true);
			break;
		case 1:
			LankObj.spriteName = "a";
			break;
		case 2:
			LankObj.spriteName = "b";
			break;
		case 3:
			LankObj.spriteName= "c";
			break;
		}

		// Zero x and y hide the rank sprite until Move scales it to 1; z stays 1.
		LankObj.gameObject.transform.localScale =new Vector3 (0, 0, 1);
	
		// Shows the old high score; Move replaces it with the counted score once that score passes
		// it.
		suuzi_HIGHSCORE.setNumber (highScore);
	
		//ポイント獲得のシーンにいく
		initPointGet ();
		// initPointGet reads the saved point total and level before adding this run's points, and
		// it runs before the SaveAll below, so the added points are saved with the rest.
		Back.GetInstance ().backUIOpen ();
	
		//データ保存
		CharacterManager.GetInstance ().setCharaResultPoint ();
	
		//ショット全消し
		ShotManager.GetInstance ().eraseShotAll ();
	
		adCreate ();

		//総スコア保存
		SaveLoad.addAllScore (StageManager.GetInstance ().getScore());
		SaveLoad.SaveAll ();

		//ランキング更新
		WebApi.main.RankingUpdate ();

		Library.timeScaleChange (1);
		base.OpenMove ();
	}

	/// <summary>
	/// Move this instance.
	/// </summary>
	public override void Move ()
	{
		switch(scene){
		case 0://スコア動かす
			// Set once the counted score reaches the target; it triggers the move to the rank
			// display.
			bool countDone = false;

			//どっち用に
			int score;
			// Endless counts up to the stage reached, other modes to the score.
			if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES) {
				score =StageManager.GetInstance().getnowStage();
			}else{
				//スコア見る
				score = StageManager.GetInstance().getScore();
			}

			// Counts only while below the target, one step at most per frame.
			if(nowScore < score){
				
				timer+=Time.deltaTime;

				//エンドレスなら少し速く
				float wayt = 0.1f;
				// A step fires every 0.1 s, or every 0.4 s in endless, where each step is a single
				// stage.
				if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES) {
					wayt = 0.4f;
				}

				// A tap fires a step at once, without waiting for the timer.
				if(timer >= wayt || Input.GetMouseButtonDown(0)){
					if(StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES){
						nowScore++;
					}else{
						// The step grows with the score, e.g. 2500 gives 26 per step: 96 steps
						// reach 2496 and the next overshoots to 2522, which is clamped to 2500
						// further down.
						nowScore+=(score/100)+1;
					}
					//タップしてたら全部足す
					if(Input.GetMouseButtonDown(0)){
						// A tap jumps straight to the final score.
						nowScore=score;
					}
					SoundManager.main.Play(SoundManager.SOUND_TYPE.point,false,false);
				
					//全部足したら
					if(nowScore >= score){
						countDone =true;
					}
				
					//スコアがハイスコアを超えてたら
					if(nowScore > highScore && highScoreOk == false){
						//音
						SoundManager.main.Play(SoundManager.SOUND_TYPE.opening_Star,false,false);
						// The flag keeps the record sound and tween to a single play per run.
						highScoreOk = true;
						//拡大する
						iTween.ScaleTo(NewRecodeObj,iTween.Hash("x",1,"y",1,"time",1.0f,"easetype",iTween.EaseType.easeInOutElastic,"islocal",true));
					}
					timer = 0;
				}
			}
		
			//スコアが0でも行く
			if(score == 0){
				// A zero score never enters the counting branch, so this forces the advance.
				countDone = true;
			}
		
			//行く
			if (countDone) {
				// Clamps any overshoot left by the score/100+1 step.
				nowScore = score;
				scene ++;
				NextGoObj.gameObject.SetActive(true);
				timer=0;
			
				//ランクを見せる
				iTween.ScaleTo(LankObj.gameObject,iTween.Hash("x",1,"y",1,"time",1.0f,"easetype",iTween.EaseType.easeInOutElastic,"islocal",true));
				LankObj.gameObject.SetActive (true);

				//ランク別で音やアニメ
				if(scoreLank == 0){
					// Rank 0 jumps, rank 1 smiles, rank 3 plays the dead animation, and rank 2
					// only plays a sound.
					SoundManager.main.Play(SoundManager.SOUND_TYPE.opening_Star,false,false);
					CharacterManager.GetInstance().resultCharaAnime(animeBase.AnimeType.Jump);
				}else if(scoreLank == 1){
					SoundManager.main.Play(SoundManager.SOUND_TYPE.opening_project,false,false);
					CharacterManager.GetInstance().resultCharaAnime(animeBase.AnimeType.Smile);
				}else if(scoreLank == 2){
					SoundManager.main.Play(SoundManager.SOUND_TYPE.opening_project,false,false);
				}else if(scoreLank == 3){
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Hit,false,false);
					CharacterManager.GetInstance().resultCharaAnime(animeBase.AnimeType.Dead2);
				}
			}
		
			suuzi_Score.setNumber(nowScore);
		
			// After a new record, the high score display follows the counted score.
			if(highScoreOk == true){
			suuzi_HIGHSCORE.setNumber(nowScore);
			}
			break;
		
		case 1://リザルト表示してから新しくボタンで移動
			//一定時間たってたら
			if(timer >= 1.0f){
				// The 1-second wait stops the tap that finished counting from also skipping this
				// screen.
				if(Input.GetMouseButtonDown(0)){
					scene++;
					// Slides the result panel off to the left; step 2 waits 0.8 s so this 0.5 s
					// tween ends first.
					iTween.MoveTo(StageResultBase,iTween.Hash("x",-800,"time",0.5f,"easetype",iTween.EaseType.easeInBack,"islocal",true));
					timer=0;
				}
			}else{
				timer+=Time.deltaTime;
			}
			break;
		
		case 2://ポイント取得画面に行くまでの処理
			timer+=Time.deltaTime;
			if(timer >= 0.8f){
				timer=0;
				scene++;
			}
			break;
		
		case 3://ポイント取得画面
			// From here on, Move only runs the point-screen steps.
			pointGetMove();
			break;
		}
		base.Move ();
	}


	public override void CloseMove ()
	{
		base.CloseMove ();
		// Hides the ads and icons opened by adCreate and the popup buttons.
		adClose ();
	}

	/// <summary>
	/// ADのやつ出す
	/// </summary>
	private void adCreate(){


		AdfurikunUtility.openAdfuri = true;
	

		Library.BeandCloseOnOff (true);

	}
	

	/// <summary>
	/// 広告とか消す
	/// </summary>
	private void adClose(){
		GameFeatObserver.CloseTopIcon = true;
		AdfurikunUtility.closeAdfuri = true;

		Library.BeandCloseOnOff (false);

	}

	//ポイントゲット系

	//最初の状態で反応しないようにするフラグたてとく
	private void initPointGet(){
		// Starts off to the right at x 700; pointGetAdd later tweens it to x 0.
		StagePointGetBase.transform.localPosition = new Vector3 (700, 0, 0);


		// Captures the point total and level before addPoint changes them, so the display counts
		// up from the old values.
		nowPoint = SaveLoad.MySystemData.getPoint();
		oldLv = SaveLoad.MySystemData.getLv ();

		//現在のラインに表示する表記を取得
		nextPoint = SaveLoad.getCharaRelease ().getNextPoint (nowPoint, oldLv);


		//倍割って端数取っとく
		getPoint = StageManager.GetInstance ().getScore ()/10;

		//足しておく
		getPoint = SaveLoad.MySystemData.addPoint(getPoint,false);

		//LVがあがってたら
		if (oldLv != SaveLoad.MySystemData.getLv ()) {


			// A level change counts as an unlock only while the new level is below
			// ReleasePoint.Length.
			if (SaveLoad.MySystemData.getLv () < SaveLoad.getCharaRelease ().ReleasePoint.Length) {
			//アイテム獲得してたことにしておく

				rankUp = true;
			//新情報入り
			SaveLoad.setNewFlag (1);
		}
		}

		// itemGetPopUpInit comes after this and reads rankUp, so rankUp must already be set.
		getPointNumber.setNumber (getPoint);
		AllPointNumber.setNumber (nowPoint);
		nextPointNumber.setNumber (nextPoint);


		//ボタン押されたときのやつ
		itemGetPopUpInit ();


		//ポップアップのやつセット
		nextPopUpInit ();

		//シェアボタン用意
		ShareInit ();
	}


	/// <summary>
	/// ポイントゲットに移動
	/// </summary>
	private void pointGetAdd(){
		StagePointGetBase.SetActive (true);
		iTween.MoveTo(StagePointGetBase,iTween.Hash("x",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
	}

	void pointGetMove(){
		switch (pointGetScene) {
		case 0://ポイントに持っていく
			// Step 0 runs for a single frame, then step 1 waits.
			pointGetAdd();
			pointGetScene++;
			timer=0;
		
			//ポイント数字登録
			getPointNumber.setNumber (getPoint);
			AllPointNumber.setNumber (nowPoint);
			nextPointNumber.setNumber (nextPoint);
			break;

		case 1://アイテムボタン
			NextGoObj.gameObject.SetActive (true);
			timer +=Time.deltaTime;
			// The 0.5 s wait keeps an earlier tap from skipping this step.
			if(timer >= 0.5f && Input.GetMouseButtonDown(0)){
				timer = 0;
				pointGetScene++;
				Library.timeScaleChange(1);
			}
			break;

		case 2://ポイント移動
			//全部動くまで
			if(getPoint > 0){
				// All three counters move by the same amount each step, so nowPoint plus getPoint
				// stays constant while nextPoint falls.
				timer += Time.deltaTime;
				if(timer >= 0.1f || Input.GetMouseButtonDown(0)){
				
					//タップした始めは大きく行く
					if(Input.GetMouseButtonDown(0)){
						// A tap moves 100 points, or 50, or whatever remains, e.g. 130 drops to
						// 30.
						if(getPoint >= 100){
							getPoint -= 100;
							nextPoint -=100;
							nowPoint+=100;
						}else if(getPoint >= 50){
							getPoint -= 50;
							nextPoint -=50;
							nowPoint+=50;
						}else{
							nextPoint -=getPoint;
							nowPoint+=getPoint;
							getPoint -= getPoint;
						}
					}else{
						// On the timer, 123 points take 3 steps of 10 down to 93, then 15 steps of
						// 3 down to 48, then 48 steps of 1: 66 steps at 0.1 s each.
						if(getPoint >= 100){
							getPoint -= 10;
							nextPoint -=10;
							nowPoint+=10;
						}else if(getPoint >= 50){
							getPoint -= 3;
							nextPoint -=3;
							nowPoint+=3;
						}else{
							getPoint--;
							nextPoint--;
							nowPoint++;
						}
					}
					SoundManager.main.Play(SoundManager.SOUND_TYPE.point,false,false);
					timer = 0;
				}
			}else{//動かしおわったら
				// When no points are left, the step advances; with a level up, the unlock popup
				// opens and step 3 waits on it.
				pointGetScene++;
			
				//ランクが上がっていたら
				if(rankUp){
					SoundManager.main.Play(SoundManager.SOUND_TYPE.decision,false,false);
					popUpItemGet.gameObject.SetActive(true);
					iTween.ScaleTo(popUpItemGetWindow.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutElastic,"islocal",true));
				}
			}
			//ポイント数字登録
			getPointNumber.setNumber (getPoint);
			AllPointNumber.setNumber (nowPoint);
			nextPointNumber.setNumber (nextPoint);

			break;
		
		case 3://動かしおわってるけど獲得ポップアップが開いてて無かった場合
			// Without a level up, step 3 passes straight on; with one, only ItemPopUpEnd moves it
			// on after the popup closes.
			if(rankUp == false){
				pointGetScene++;
			}
			break;

		case 4://ポップアップがあったら検知
			// Each tap here opens the retry/title popup and adds one to the saved play count.
			if(Input.GetMouseButtonDown(0)){
				pointGetScene++;

				nextPopUp.gameObject.SetActive(true);
				iTween.ScaleTo(nextPopUp.objs[0].gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutElastic,"islocal",true));

				SaveLoad.MySystemData.addPlayNum();
				int pCount = SaveLoad.MySystemData.getPlayNum();
				// A count of 4 opens nothing, counts 3, 6, 9 and so on set the BeadSDKDemo flag,
				// and every other count opens the icon and ad.
				if(pCount == 4){
					return;
				}else{
					if(pCount >= 3 && pCount%3 == 0){
						BeadSDKDemo.BeadOpen = true;
					}else{
						Library.OpenGameFeatIcon();
						AdfurikunUtility.openAdfuri = true;
					}
				}
			}
			break;
	
		// Idle step; the next popup's buttons change the scene.
		case 5:
			break;
		}
	}

	//アイテム獲得ポップアップ系初期化
	private void itemGetPopUpInit(){
		// The popup starts hidden and zero-scaled whether or not rankUp is set.
		popUpItemGet.gameObject.SetActive(false);
		popUpItemGetWindow.transform.localScale = new Vector3 (0, 0, 0);
		if (rankUp) {

			// objs[0] shows before a share and objs[1] after; SheaOk swaps them.
			popUpItemGet.objs[0].SetActive(true);
			popUpItemGet.objs[1].SetActive(false);

			//文字列変更
			foreach(UILabel label in popUpItemGet.labels){
				// The message and icon are indexed by oldLv, the level before this run's points.
				label.text = SaveLoad.getCharaRelease().ReleaseMsg[oldLv];
			}
		
			//スプライト変更
			animeBase.CharaAnimeName name = SaveLoad.getCharaRelease().charaReleaseName[oldLv];
			popUpItemGet.sprites[0].spriteName = "icon_"+name.ToString();

			UIButton iconButton = popUpItemGet.sprites [0].GetComponent<UIButton> ();
			// Handlers are cleared before they are added, because this setup runs each time the
			// screen opens and would otherwise stack duplicates.
			iconButton.onClick.Clear ();
			iconButton.enabled = true;
			iconButton.onClick.Add(new EventDelegate(delegate{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,false);
				Lib_MoveBase.buttonShake(iconButton.gameObject);
			}));
			

			//click所
			UIButton ItemPopUpClose = popUpItemGet.sprites [1].GetComponent<UIButton> ();
			ItemPopUpClose.onClick.Clear ();
			ItemPopUpClose.enabled = true;
			ItemPopUpClose.onClick.Add(new EventDelegate(delegate {
				// Disabled so repeat taps can't queue more closes; ItemPopUpEnd runs after the
				// same 0.5 s as the shrink tween.
				ItemPopUpClose.enabled = false;
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,false);
				Lib_MoveBase.buttonShake(ItemPopUpClose.gameObject);
				Invoke("ItemPopUpEnd",0.5f);
				iTween.ScaleTo(popUpItemGetWindow.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeInBack,"islocal",true));
			}));


			//fb共有ボタン
			UIButton ItemFB = popUpItemGet.sprites [2].GetComponent<UIButton> ();
			ItemFB.onClick.Clear ();
			ItemFB.enabled = true;
			ItemFB.onClick.Add(new EventDelegate(delegate{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,false);
				Lib_MoveBase.buttonShake(ItemFB.gameObject);
				// SheaOk runs now and again after 1 s; its flag makes the second call do nothing.
				SheaOk();
				Library.openFaceBock(gameObject);
				Invoke("SheaOk",1f);
			}));
			
			//ツイした所
			UIButton ItemTW = popUpItemGet.sprites [3].GetComponent<UIButton> ();
			ItemTW.onClick.Clear ();
			ItemTW.enabled = true;
			ItemTW.onClick.Add(new EventDelegate(delegate{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,false);
				Lib_MoveBase.buttonShake(ItemTW.gameObject);
				SheaOk();

				if(StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES){
					// -1 marks the unused values: endless passes the stage in the second argument,
					// other modes pass the score in the first.
					Library.openTwitter(gameObject,((-1)),StageManager.GetInstance()
					                    .getnowStage(),(-1));
				}else{
					Library.openTwitter(gameObject,StageManager.GetInstance().getScore(),(-1),(-1));
				}

				Invoke("SheaOk",1f);
			}));

			//LINE共有ボタン
			UIButton ItemLine = popUpItemGet.sprites [4].GetComponent<UIButton> ();
			ItemLine.onClick.Clear ();
			ItemLine.enabled = true;
			ItemLine.onClick.Add(new EventDelegate(delegate {
				// The LINE button grants the bonus only through the delayed SheaOk.
				Library.openLine();
				Invoke("SheaOk",1f);
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,false);
				Lib_MoveBase.buttonShake(ItemLine.gameObject);
			}));
		}
	}

	//画面移動確認ポップアップ系初期化
	private void nextPopUpInit(){
		nextPopUp.gameObject.SetActive (false);
		nextPopUp.objs [0].transform.localScale = new Vector3 (0, 0, 0);

		//リトライボタン
		UIButton RetryButton = nextPopUp.sprites [0].GetComponent<UIButton> ();
		RetryButton.onClick.Clear ();
		RetryButton.enabled = true;
		
		RetryButton.onClick.Add(new EventDelegate(delegate {
			// Taps are ignored while appCPlayer.isOpenCutIn is set.
			if(appCPlayer.isOpenCutIn){
				return;
			}
			adClose();
			// Disabled so a second tap can't schedule another load; the 1 s Invoke gives the fade
			// time to play.
			RetryButton.enabled = false;
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,false);
			Lib_MoveBase.buttonShake(RetryButton.gameObject);
			FeadMove.getInstance().startFead();
			Invoke("retryGame",1.0f);
		}));
		
		//ワールドマップへ
		UIButton MainButton = nextPopUp.sprites [1].GetComponent<UIButton> ();
		MainButton.onClick.Clear ();
		MainButton.enabled = true;
		
		MainButton.onClick.Add(new EventDelegate(delegate {
			if(appCPlayer.isOpenCutIn){
				return;
			}
			adClose();
			MainButton.enabled = false;
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,false);
			Lib_MoveBase.buttonShake(MainButton.gameObject);
			FeadMove.getInstance().startFead();
			Invoke("goMain",1.0f);
		}));

		//おすすめアプリ
		UIButton OsusumeButton = nextPopUp.sprites [2].GetComponent<UIButton> ();
		// The recommendation button is hidden unless isIosTrader returns true.
		if (SaveLoad.MySystemData.isIosTrader () == false) {
			OsusumeButton.gameObject.SetActive (false);
		} else {
			OsusumeButton.onClick.Clear ();
			OsusumeButton.enabled = true;
			
			OsusumeButton.onClick.Add (new EventDelegate (delegate {
				if (appCPlayer.isOpenCutIn) {
					return;
				}
				SoundManager.main.Play (SoundManager.SOUND_TYPE.select, false, false);
				Lib_MoveBase.buttonShake (OsusumeButton.gameObject);
			
				Library.AppCGo ();
			}));
		}
	}

	//シェアボタンの初期化
	private void ShareInit(){
		ShareWindow.gameObject.SetActive (false);
		// objs[0] shows before the review and objs[1] after it.
		ShareWindow.objs [0].gameObject.SetActive (true);
		ShareWindow.objs [1].gameObject.SetActive (false);

		UIButton ShareButotn = ShareWindow.sprites [0].GetComponent<UIButton> ();
		ShareButotn.onClick.Clear();
		ShareButotn.enabled = true;
		
		ShareButotn.onClick.Add(new EventDelegate(delegate {
			Library.openReview ();
			// The review bonus is paid 1 s later by SheaOkReview, once per instance.
			Invoke("SheaOkReview",1f);
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select,false,false);
			Lib_MoveBase.buttonShake(ShareButotn.gameObject);
		}));

		//バツボタン
		UIButton back = ShareWindow.sprites [1].GetComponent<UIButton> ();
		back.onClick.Clear();
		back.enabled = true;
		
		back.onClick.Add(new EventDelegate(delegate {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.cancel,false,false);
			ShareWindow.gameObject.SetActive(false);
		}));
	}


	/// <summary>
	/// シーン移動系
	/// </summary>
	private void retryGame(){
		// Reloads the game scene; goMain loads the title scene.
		Application.LoadLevel("Game");
	}
	private void goMain(){
		Application.LoadLevel("Title");
	}


	//ツイッター系のデリゲート
	void loginFailed() {
		UIManager.main.offBlack ();
		
		UIManager.main.DialogCreate ("ログインしっぱいしました");
	}
	void TweetUpdateOk() {
		UIManager.main.offBlack ();
		
		UIManager.main.DialogCreate ("ツイートしました");
		// A successful post also pays the share bonus, still only once.
		SheaOk ();
	}
	void TweetUpdateDame() {
		UIManager.main.offBlack ();
		
		UIManager.main.DialogCreate ("ツイートしっぱいしました");
	}


	//fb系のデリゲート
	void FB_loginFailedEvent() {
		UIManager.main.offBlack ();
		
		UIManager.main.DialogCreate ("ログインしっぱいしました");
	}
	void FB_FacebookUpdateOk(){
		UIManager.main.offBlack ();
		
		UIManager.main.DialogCreate ("せいこうしました");
		SheaOk ();
	}
	void FB_dialogFailedEvent() {
		UIManager.main.offBlack ();
		
		UIManager.main.DialogCreate ("しっぱいしました");
	}

	//シェアしたとき
	void SheaOk(){
		// Pays 500 points once per instance and saves them at once; later calls only return.
		if (sheaFlag == false) {
			popUpItemGet.objs [0].SetActive (false);
			popUpItemGet.objs [1].SetActive (true);

			sheaFlag = true;

			//ポイント加算
			SaveLoad.MySystemData.addPoint (500, false);
			SaveLoad.SaveAll ();
		}
	}
	//レビューシェアしたとき
	void SheaOkReview(){
		if (sheaFlagReview == false) {
			ShareWindow.objs [0].gameObject.SetActive (false);
			ShareWindow.objs [1].gameObject.SetActive (true);
			
			sheaFlagReview = true;
			
			//ポイント加算
			SaveLoad.MySystemData.addPoint (500, false);
			SaveLoad.SaveAll ();
		}
	}


	//獲得ポップアップ終了
	private void ItemPopUpEnd(){
		// Moves pointGetMove from step 3, where it waits on the popup, to step 4.
		popUpItemGet.gameObject.SetActive (false);
		
		pointGetScene ++;
	}
}
