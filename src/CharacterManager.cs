/*
 * Builds and steers the fight's characters from one template prefab. Start spawns the player with
 * its saved character and outfit, then the first enemy for the current stage. Other objects reach
 * this class through GetInstance to place, walk, animate or set the life of both fighters. Between
 * rounds, CreateNextEnemy spawns a spare enemy that walks in, moveNextChara hands it the beaten
 * one to drag off, and CharaNextCreate destroys both and builds a new enemy that walks on 0.1 s
 * later. The enemy is picked at random in endless mode and by stage in story mode.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {

	[SerializeField]
	private GameObject	originalPlayer	= null;
	private PlayerBase	playerObj		= null;
	private EnemyBase	EnemyObj		= null;
	/// <summary>
	/// The spare enemy shown between rounds; only CreateNextEnemy sets it.
	/// </summary>
	private EnemyBase	EnemyNextObj	= null;

	static private CharacterManager main;
	/// <summary>
	/// Story-mode offset into animeKind. It becomes 1 once a stage's enemy matches the player and
	/// then stays 1 for the stages after.
	/// </summary>
	int					animeAdd=0;
	/// <summary>
	/// The last enemy character chosen. In endless mode it carries over, so CreateNextEnemy can
	/// pick a different one.
	/// </summary>
	animeBase.CharaAnimeName nowCreateChara;
	/// <summary>
	/// Seven characters. Story mode indexes this as stage plus animeAdd, so that sum must stay
	/// below 7.
	/// </summary>
	animeBase.CharaAnimeName [] animeKind=new []{
		animeBase.CharaAnimeName.playerAnime,
		animeBase.CharaAnimeName.koharuAnime,
		animeBase.CharaAnimeName.minatoAnime,
		animeBase.CharaAnimeName.tenkaAnime,
		animeBase.CharaAnimeName.humikaAnime,
		animeBase.CharaAnimeName.nanahiAnime,
		animeBase.CharaAnimeName.izanaAnime,
	};

	void Start () {
		main = this;
		// AddComponent followed by GetComponent turns the plain template into a PlayerBase.
		GameObject player = Instantiate(originalPlayer) as GameObject;		// プレイヤーを作る（素体を作って
		player.transform.parent = transform;
		player.gameObject.AddComponent<PlayerBase>();
		playerObj = player.GetComponent<PlayerBase>();										// プレイヤー君を共通で使うよ
		
		playerObj.transform.localPosition  = new Vector3(-2210,GameConst.PLAYER_Y_POINT,0);
		playerObj.createCharaData((animeBase.CharaAnimeName)SaveLoad.MySystemData.getNowChara(),SaveLoad.MySystemData.getNowWear(SaveLoad.MySystemData.getNowChara()));
		playerObj.name = "Player";
		// Endless mode picks the first enemy here, because EnemyCreate leaves the choice untouched
		// in that mode.
		if(StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES){
			nowCreateChara = animeKind[Library.getRandomInt(0,animeKind.Length)];				// エンドレスなら種類ランダムに決める
		}
		// EnemyCreate uses GameUI.main, so that instance must already exist.
		EnemyCreate(StageManager.GetInstance().getnowStage());


	}
	void Update () {

	}
	static public CharacterManager GetInstance(){
		return main;
	}
	//=================================================
	// キャラの位置設定
	//=================================================
	public void setPlayerStartPoint (){	// プレイヤーの行動開始場所へ
		playerObj.transform.localPosition  = new Vector3(GameConst.PLATYER_X_POINT_FIRST,GameConst.PLAYER_Y_POINT,0);
	}
	public void setEnemyStartPoint(){	// エネミーの行動開始場所へ
		EnemyObj.transform.localPosition  = new Vector3(GameConst.ENEMY_X_POINT_FIRST,-325,0);
	}
	public void setPlayerWalk (){		// プレイヤーの行動開始場所へ（歩いてくる）
		Vector3 point = playerObj.transform.localPosition;
		point.x = GameConst.PLAYER_X_POINT;
		playerObj.setWalkPoint(point);
	}
	public void setEnemyWalk (){		// エネミーの行動開始場所へ（歩いてくる）
		Vector3 point = EnemyObj.transform.localPosition;
		point.x = GameConst.ENEMY_X_POINT;
		EnemyObj.setWalkPoint(point);
	}

	//=================================================
	// キャラの行動
	//=================================================
	public void setPlayerIntimidation (){													//YOUの威嚇行動
		playerObj.setAnime(animeBase.AnimeType.Intimidation);
	}
	public void setEnemyIntimidation (){													//CPUの威嚇行動
		EnemyObj.setAnime(animeBase.AnimeType.Intimidation);
	}
	public void setPlayerNormal (){															//YOUの普通にしろ
		playerObj.setAnime(animeBase.AnimeType.Wait);
	}
	public void setEnemyNormal (){															//CPUの普通にしろ
		EnemyObj.setAnime(animeBase.AnimeType.Wait);
	}

	public void setEnemyLife (int life){													//CPUのライフをセットする
		EnemyObj.setLife(life);
	}

	public void setPlayerLife (int life){													//プレイヤーのライフをセットする
		playerObj.setLife(life);
	}
	public void addPlayerLife (int life){													//プレイヤーのライフを足す
		playerObj.setLife(playerObj.getLife() + life );
	}
	public int getPlayerLife (){															//プレイヤーのライフを取得する
		return playerObj.getLife();
	}

	public PlayerBase getPlayer (){															//プレイヤーを返す
		return playerObj;
	}

	public void setVictoryPlayer(){															// プレイヤー勝利
		playerObj.specialInitEffect();														// 無敵アニメーションをストップさせる
		playerObj.setActStatus(CharaStatus.CHARA_ACT_STATUS.NORMAL);						// ステータスを設定（ダメージとかデッドの時にアニメーション変更してしまうので
		playerObj.setAnime(animeBase.AnimeType.Jump);										// プレイヤーのアニメーションを変更
	}
	public void setVictoryEnemy(){															// エネミー勝利
		EnemyObj.setAnime(animeBase.AnimeType.Jump);									// エネミーのアニメーションを変更
	}
	public void setSpecialPlaeyr(){															// 必殺技
		playerObj.setActStatus(CharaStatus.CHARA_ACT_STATUS.SPECIAL);						// 特殊行動を適用する
	}
	/// <summary>
	/// Picks life, attack, defence, speed and AI mode from the difficulty and level, and also sets
	/// the stage time speed. A difficulty that matches no branch sends all zeros.
	/// </summary>
	public void setEnemyStatus( int level){													// 敵キャラの力を設定
		int life = 0;																		// 初期化
		int attack_lv= 0;																	// 初期化
		int defence_lv=  0;
		float speed = 0;
		int AImode=0;
		if( StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.NORMAL){				// 簡単
			AImode = 0;
			life = 35;attack_lv = 10; defence_lv = 0;
			speed=1.0f;
			StageManager.GetInstance().setTimeSpeedChange(0);
			if( level >= 3){
				AImode = 1;
				life = 45;attack_lv = 15; defence_lv = 0;
				speed=1.025f;
				StageManager.GetInstance().setTimeSpeedChange(0.05f);
			}
			// Overwritten after the level check, so every normal-difficulty enemy gets defence 5.
			defence_lv = 5;
		} else if( StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.HARD){		// 難しい
			AImode = 1;
			life = 65;attack_lv = 20; defence_lv = 0;
			speed=1.025f;
			StageManager.GetInstance().setTimeSpeedChange(0.035f);
			if( level >= 3){
				AImode = 2;
				life = 75;attack_lv = 25; defence_lv = 0;
				speed=1.05f;
				StageManager.GetInstance().setTimeSpeedChange(0.06f);
			}
			defence_lv = 7;
		} else if( StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.VERY_HARD){	// 超難しい
			AImode = 3;
			life = 80;attack_lv = 27; defence_lv = 0;
			speed=1.14f;
			StageManager.GetInstance().setTimeSpeedChange(0.10f);
			defence_lv = 7;
		}else if( StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES){		// エンドレス
			StageManager.GetInstance().setTimeSpeedChange(0);

			// Endless mode uses level bands: each band raises the base life and speed and switches
			// to a higher AI mode, and the bonuses below are added on top.
			if( level <= 8 ){																			// レベルが～8は激ゆる（アニメーション見て欲しい
				AImode = 0;
				life = 20;attack_lv = 10; defence_lv = 0;
				speed=1;
			}else if( level <= 16 ){																		// ～16もまだ低速なのでゆっくり
				AImode = 1;
				life = 30;attack_lv = 10; defence_lv = 0;
				speed =1.025f;
				StageManager.GetInstance().setTimeSpeedChange(0.025f);

			}else if( level <= 24 ){																		// ～24もまだ低速なのでゆっくり
				AImode = 1;
				life = 40;attack_lv = 10; defence_lv = 0;
				speed=1.05f;
				StageManager.GetInstance().setTimeSpeedChange(0.05f);
			}else if( level <= 30 ){																		// ～30ここから早くなる
				AImode = 2;
				life = 50;attack_lv = 10; defence_lv = 0;
				speed=1.075f;
				StageManager.GetInstance().setTimeSpeedChange(0.075f);
				
			}else if( level <= 35 ){																		// ～35もうちょいあくしょんをつけて
				AImode = 2;
				life = 55;attack_lv = 10; defence_lv = 0;
				speed=1.1f;
				StageManager.GetInstance().setTimeSpeedChange(0.1f);
			}else if( level <= 40 ){
				AImode = 3;
				life = 60;attack_lv = 10; defence_lv = 0;
				speed=1.125f;
				StageManager.GetInstance().setTimeSpeedChange(0.125f);
			}else{
				AImode = 3;
				life = 65;attack_lv = 15; defence_lv = 0;
				speed=1.15f;
				StageManager.GetInstance().setTimeSpeedChange(0.15f);
			}
			// Worked example for level 20: life is 40 + 6 + 0..9, so 46 to 55; attack is 10 + 10 +
			// 0..4, so 20 to 24; defence is 5 + 2 + 0..3, so 7 to 10.
			life += level / 3 + UnityEngine.Random.Range(0,10);			// 体力⇒3分の1ずつ強くなる
			attack_lv += level/2 + UnityEngine.Random.Range(0,5);		// 攻撃⇒2分の1ずつ強くなる
			defence_lv = 5 + level/10 + UnityEngine.Random.Range(0,4);	// 防御レベル10ずつ強くなる
		}
		EnemyObj.setEnemyStatus(life,attack_lv, defence_lv,level,speed,AImode);					// 設定する
	}
	public void CreateNextEnemy( int stage){												// 次のエネミーを作成する
		GameObject enemy = Instantiate(originalPlayer) as GameObject;						// エネミーInstanceを作る（もともとの子として）
		enemy.transform.parent = transform;
		enemy.gameObject.AddComponent<EnemyBase>();
		EnemyNextObj = enemy.GetComponent<EnemyBase>();
		if(StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES){			// 難易度がエンドレスだった
			animeBase.CharaAnimeName oldAnime = nowCreateChara;								// 古い
			// Draws again until the pick differs from the enemy now on stage.
			while(true){																	// ループ
				if(oldAnime == nowCreateChara){												// エネミーと被っていたら
					nowCreateChara = animeKind[Library.getRandomInt(0,animeKind.Length)];	// エンドレスなら種類ランダムに決める
				} else {																	// エネミーと違えバッチリだ
					break;
				}
			}
		} else {
			storyEnemeyCreate(stage);
		}
		EnemyNextObj.createCharaData(nowCreateChara);										// キャラデータを送ってゼロから作る（ただし名前
		EnemyNextObj.transform.localPosition  = new Vector3(2210,-325,0);					// 画面外の初期位置へ
		EnemyNextObj.transform.localScale = new Vector3(2.0f,2.0f,1);						// 表示の大きさ（拡大
		EnemyNextObj.name = "EnemyNext";													// Unity側での名前だけ差別化をしました
		EnemyNextObj.SetEnemy(true);														// 敵のフラグ設定
		// This later position replaces the x 2210 set above, so the spare enemy starts at x 1000.
		EnemyNextObj.transform.localPosition  = new Vector3(1000,-325,0);					// スタート位置
		EnemyNextObj.SetisNext();															// start内で行動すると物凄く不安定になるので温いかも知れないけどstartとは違うまたはここでlessdelayを使って更新を挟んで処理※nextMove参照
		// Invoke finds the method by its name string, so renaming nextMove breaks this call.
		Invoke("nextMove",0.1f);															// 0.1秒遅らせて歩かせる
	}
	private void nextMove(){																// 次のキャラを動かす
		Vector3 point = EnemyNextObj.transform.localPosition;								// 目標地点を決める
		// Walks 250 units left, from 1000 to 750. The z of -5 only goes into the stored target,
		// since setWalkPoint tweens x alone.
		point.x = 750;																		// 位置を設定する
		point.y = -325;																		// 位置を設定する
		point.z = -5;																		// 位置を設定する
		EnemyNextObj.setWalkPoint(point);													// 目標地点を設定して歩かせる
	}
	public void moveNextChara(){															// 次のキャラをスライドさせる
		// Does nothing until the spare enemy reports NEXT.
		if(EnemyNextObj.getActStatus() == CharaStatus.CHARA_ACT_STATUS.NEXT){				// 次のキャラステータスだったら（もともと居たキャラを引きずる処理の情報がBase
			EnemyNextObj.SetHikizuriObj(EnemyObj.gameObject);								// 引きずる用のやつをナイス設定
			StageManager.GetInstance().setScene(StageManager.STAGE_SCENE.GAME_VICTORY_HIKIZURI);	// シーンを変更する
			StageManager.GetInstance().ClearPointUp();										// ◆
		}
	}

	private void EnemyCreate ( int stage){													// 相手を作成する stageはステージ番号
		GameObject enemy = Instantiate(originalPlayer) as GameObject;						// エネミーInstanceを作る（もともとの子として）
		enemy.transform.parent = transform;
		enemy.gameObject.AddComponent<EnemyBase>();
		EnemyObj = enemy.GetComponent<EnemyBase>();
		// Endless mode keeps the nowCreateChara already chosen by Start or CreateNextEnemy.
		if(StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.ENDLES){			// 難易度がエンドレスだった
		} else {
			storyEnemeyCreate(stage);
		}
		EnemyObj.createCharaData(nowCreateChara);											// キャラデータを送ってゼロから作る（ただし名前
		GameUI.main.setEnmeyIcon(nowCreateChara);											// ゲーム内のボードに敵の情報を送る
		EnemyObj.transform.localPosition  = new Vector3(GameConst.ENEMY_X_POINT_FIRST,-325,0);						// スタート位置
		EnemyObj.transform.localScale = new Vector3(2.0f,2.0f,1);							// 倍で
		EnemyObj.name = "Enemy";															// Unity側での名前だけ差別化をしました
		EnemyObj.SetEnemy(true);															// 敵のフラグ設定
	}
	private void storyEnemeyCreate(int stage){												// ステージモードのエネミー作成
		// For example, stage 2 gives minatoAnime. If the player is minatoAnime, animeAdd becomes 1
		// and tenkaAnime is used, for this stage and every later one.
		nowCreateChara = animeKind[stage+animeAdd];											// 呼ばれた時の階層のキャラ作成
		if(nowCreateChara == playerObj.getCharaAnimeName()){								// 被ったら
			animeAdd = 1;																	// 同じになったら勝手に作る気になるところに
			nowCreateChara = animeKind[stage+animeAdd];										// 前の子よりも強くなって表示しよう
		}
	}
	public void CharaNextCreate( int stage){												// 次のキャラを作成
		// Destroy takes effect at the end of the frame, while EnemyCreate replaces EnemyObj at
		// once.
		Destroy(EnemyObj.gameObject);														// エネミーの削除
		Destroy(EnemyNextObj.gameObject);													// エネミーの削除（枕は引きずってるので現状放置）
		EnemyCreate(stage);																	// エネミーの作成（NEXTの中で複製すると面倒なのでここに書きました）
		Invoke("setEnemyWalk",0.1f);														// 0.1秒後に歩いてくる感じ
	}
	//=================================================
	// UI 系
	//=================================================
	public void playerSpInit(){																// プレイヤーのスペシャル処理を初期化する
		// -5 pushes the gauge below zero, and the floor in Add_SP_GageUp turns that into 0.
		playerObj.Add_SP_GageUp( -5);														//スペシャルを減らして初期化する
	}
	public void playerSpUp(float val){														// プレイヤーのスペシャルを上げる
		playerObj.Add_SP_GageUp( val);														//スペシャルを追加する
	}
	public float getSP(){																	// プレイヤーのスペシャルを取得する
		return playerObj.Get_SP_GageUp();
	}



	public void eraseChara(){																// キャラのデータを削除する
		playerObj.gameObject.SetActive(false);
		EnemyObj.gameObject.SetActive(false);
	}
	public void setCharaResultPoint(){														// キャラクターをリザルトポイントにセットする
		EnemyObj.gameObject.SetActive(false);												// 敵キャラ　消す
		playerObj.transform.localPosition  = new Vector3(600,-190,0);						// キャラの位置を変更する
		playerObj.transform.localScale = new Vector3(3.0f,3.0f);							// キャラの大きさを変更する
		resultCharaAnime(animeBase.AnimeType.Wait);											// リザルト用のアニメーション
	}
	public void resultCharaAnime(animeBase.AnimeType anime){								// リザルトで使うアニメーションで行動する
		 playerObj.setAnime(anime);
	}

	/**
	 * エネミーのステータスを送る
	 * 
	 * @access 	public
	 * @return	integer	攻撃力
	 */
	public int getEnemyAttack(){															// エネミーのアタックを返す（被ダメージ用
		return EnemyObj.getAttack();
	}


	public animeBase.CharaAnimeName getNowEnemyAnime (){									// 現在の相手のアニメーションを返す
		// After CreateNextEnemy this already names the spare enemy, not the one still fighting.
		return nowCreateChara;
	}
}
