/*
 * Base component for a fighting character. Each frame Update runs allMove, then calls the virtual
 * handler for the current action state, and subclasses override those handlers. goWait, goTarget,
 * goShot and setWalkPoint change the state, and the attack and damage handlers wait for the
 * animation to raise the tag "attack" or "end" before they act. createCharaData must run first,
 * because it stores the name, fetches the animeBase component, sets the graphics and enters the
 * wait state. A hit lowers life, plays an effect and a sound, shakes the UI and feeds the player's
 * special gauge, items and score through the shared manager singletons.
 */
using UnityEngine;

public class CharaBase : MonoBehaviour {
	//=================================================
	// 変数の宣言
	//=================================================

	//実体
	animeBase				CharaAnime;															// アニメーション用
														
	//--------------------

	CharaStatus.CHARA_ACT_STATUS		act_Status;												// 行動のステータス

	/// <summary>
	/// setWalkPoint sets this target, and CharaWalk checks the local position against it with a
	/// range of 30 to end the walk.
	/// </summary>
	public Vector3			WalkPoint=new Vector3(0,0,0);										// 目標地点
	animeBase.CharaAnimeName charaName;														// 名前
	/// <summary>
	/// Set by SetEnemy; it picks which life bar settingLifeBar fills and which hit reaction
	/// HitMakura plays.
	/// </summary>
	bool					isEnemy=false;														// 敵フラグ

	int						CharaLife=0;														// キャラのライフ
	/// <summary>
	/// Stays zero until setCharaLifeMax runs; while it is zero, the upper clamp keeps life at or
	/// below zero, so settingLifeBar never divides by it.
	/// </summary>
	int						CharaLifeMax=0;														// キャラの最大ライフ

	/// <summary>
	/// Special gauge; Add_SP_GageUp keeps it in 0..1, but Set_SP_GageUp stores any value as given.
	/// </summary>
	float					specialVal=0;														// 特殊行動用
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		// Runs every frame before the state handler, whatever the state is.
		allMove();																				// 共通の行動
		switch (act_Status) {																	// キャラのスタータス
		case CharaStatus.CHARA_ACT_STATUS.NORMAL:												// 通常の行動
			WaitMove();																			// 待機時の行動
			break;
		case CharaStatus.CHARA_ACT_STATUS.TARGET:												// 照準が合っている
			targetMove();																		// ターゲッティングされている時の行動
			break;
		case CharaStatus.CHARA_ACT_STATUS.SHOT:													// 攻撃
			ShotMove();
			break;
		case CharaStatus.CHARA_ACT_STATUS.WALK:													// 歩く行動
			CharaWalk();
			break;
		case CharaStatus.CHARA_ACT_STATUS.DAMAGE:												// ダメージ
			charaDamageMove();
			break;
		case CharaStatus.CHARA_ACT_STATUS.DEAD:													// 死亡
			deadMove();
			break;
		// Does nothing here; CharacterManager.moveNextChara waits for this state before it starts
		// the drag-off scene.
		case CharaStatus.CHARA_ACT_STATUS.NEXT:													// 次の相手へ
			break;
		case CharaStatus.CHARA_ACT_STATUS.HIKIZURI:												// 逃げる行動
			hikizuriMove();
			break;
		case CharaStatus.CHARA_ACT_STATUS.SPECIAL:												// 特殊行動
			specialMove();
			break;
		}
	}

	//=================================================
	// 使うとこで追加する用
	//=================================================
	public virtual void allMove (){																// 共通の行動
	}
	public virtual void specialMove (){															// 特殊行動
	}
	public virtual void hikizuriMove (){														// 逃げる行動
	}
	public virtual void onStart (){															// キャラの初期化
	}
	public virtual void WaitMove (){															// 待機時の行動
	}
	public virtual void targetMove (){															// ターゲッティングされている時の行動
	}
	public virtual void deadMove (){																// キャラがしんだ時の行動
	}

	//=================================================
	// アタックの関係
	//=================================================
	public virtual void ShotMove (){															// アタック時
		// Each tag is cleared after it is read, so the same tag can't fire a second attack on the
		// next frame.
		if(getanimeBase().getAnimeTag() == "attack"){											// タグ名が「attack」だったとき↑100%タグ使うよ
			getanimeBase().AnimeTagInit();
			shotCreatePoint();																	// 攻撃する場所から作る
			SoundManager.main.Play(SoundManager.SOUND_TYPE.swing,false,false);
		}else if(getanimeBase().getAnimeTag() == "end"){										// 攻撃が終わった時
			getanimeBase().AnimeTagInit();
			goWait();
		}
	}
	public virtual void shotCreatePoint (){														// キャラ毎に攻撃する場所から作るようにするよ
	}


	//=================================================
	// アニメーションの変更
	//=================================================
	public void setCharaGrahic(animeBase.CharaAnimeName animeName , int wear=-1){				// アニメーションを変更する（一旦全て一緒に変更します
		getanimeBase().CharaGrahicChange( animeName,wear,false);								// キャラの切り替え
	}
	public void setAnime(animeBase.AnimeType anime){											// ステータスの変更
		getanimeBase().ChangeAnimeation ( anime , false, false, false);							// ステータスの変更（ステータスをリセットしないように
	}
	public virtual void goWait(){																// 待機状態へ
		setAnime( animeBase.AnimeType.Wait);													// アニメーションを変更
		act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;										// 状態を変更
	}
	public virtual void goTarget(){
		setAnime( animeBase.AnimeType.Target);													// アニメーションを変更
		act_Status = CharaStatus.CHARA_ACT_STATUS.TARGET;										// 状態を変更
	}
	/// <summary>
	/// power picks the special shot animation. The tag is cleared after the switch so that a tag
	/// left over from the last animation can't trigger ShotMove at once.
	/// </summary>
	public virtual void goShot(bool power=false){
		if(power){
			setAnime( animeBase.AnimeType.ShotPower);											// 必殺アニメーションを変更
		}else{
			setAnime( animeBase.AnimeType.Shot);												// アニメーションを変更
		}
		getanimeBase().AnimeTagInit();
		act_Status = CharaStatus.CHARA_ACT_STATUS.SHOT;											// 状態を変更
	}


	//=================================================
	// 歩く
	//=================================================
	public void setWalkPoint(Vector3 point){													// 目標地点の設定
		// Only local x is tweened, and always over 1.75 s, so a longer walk moves faster.
		act_Status = CharaStatus.CHARA_ACT_STATUS.WALK;											// 移動状態に変更
		WalkPoint = point;
	//一定の時間をかけて移動
		iTween.MoveTo( gameObject,iTween.Hash("x",point.x,
		              "time",1.75f,
		              "easetype",iTween.EaseType.linear,
		              "islocal",true));
	}

	//=================================================
	// キャラの作成
	//=================================================
	public void createCharaData(animeBase.CharaAnimeName Name,int wear=-1){					// キャラの初期化
		// The order matters: the name and the animeBase must be set before the graphics change,
		// and goWait runs before onStart so that subclass setup starts in the wait state.
		charaName = Name;																		// 自分の名前の記録
		CharaAnime = GetComponent<animeBase>();													// animeBaseの取得
		setCharaGrahic(charaName , wear);														// 変更するアニメーションの登録
		goWait();																				// 待機状態に変更
		onStart();																				// キャラクター別の初期化
		// Runs only if SetEnemy(true) was called before this method.
		if(isEnemy){																			// 敵だった
			getanimeBase().setEnemyMakura();
		}
	}
	public animeBase getanimeBase(){															// animeBaseを返す
		// Fetches the component lazily, so this works even before createCharaData.
		if(CharaAnime == null){																	// nullだった場合再取得
			CharaAnime = GetComponent<animeBase>();
		}
		return CharaAnime;
	}

	public virtual void CharaWalk (){															// 歩く処理
		if(getanimeBase().getAnimeName() != animeBase.AnimeType.Walk.ToString()){				// 歩く状態では無かったら
		}
		// Forces the walk animation on every frame while walking. CharaAnime is filled by the
		// getanimeBase call just above.
		CharaAnime.ChangeAnimeation( animeBase.AnimeType.Walk,false ,false,true );				// アニメーションを強制的に変更
		// Once Lib_MoveBase.isTargetOk reports the target within 30, the walk ends and the
		// character goes back to waiting.
		if( Lib_MoveBase.isTargetOk(transform.localPosition,WalkPoint,30) == true){				// 近づいたかチェック
			act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;									// 通常時に変更
			setAnime(animeBase.AnimeType.Wait);
		}
	}

	//=================================================
	// キャラのステータス
	//=================================================
	public void SetEnemy(bool flag){															// 敵フラグを立てる
		isEnemy = flag;
	}
	public bool GetisEnemy(){																	// 敵フラグを取得
		return isEnemy;
	}
	public virtual void HitMakura(int damage,Vector3 point){									// 枕に当たった
		// addLife doesn't refresh the life bar, unlike setLife.
		addLife(-damage);																		// ダメージを受ける
		HartEf ef = EffectManager.Instance.effectAdd(EffectConst.EFFECT_TYPE.HitEf).GetComponent<HartEf>();			// エフェクトの作成
		ef.transform.localPosition=point;														// 場所の設定
		SoundManager.main.Play(SoundManager.SOUND_TYPE.Hit,false,false);
		if(isEnemy){																			// エネミーだった場合
			// Damage up to 5 shows text-only particles, 6 to 9 a small 0.05 shake, and exactly 10
			// a 0.1 shake. Above 10, neither a particle type nor a shake is set. For example,
			// damage 7 gives type 1 with the small shake.
			if(damage<= 5){																		// ダメージが5以下
				ef.setParticleType(0);															// 文字のみパーティクル
			} else if(damage<= 9){																// ダメージが9以下
				ef.setParticleType(1);															// 上に広がる感じのパーティクル
				iTween.ShakeScale( getanimeBase().charaAnimation.gameObject,iTween.Hash("x",0.05f,"y",0.05f));
			} else if(damage<= 10){																// ダメージが10ジャスト
				ef.setParticleType(2);															// 上にたっていくパーティクル
				iTween.ShakeScale( getanimeBase().charaAnimation.gameObject,iTween.Hash("x",0.1f,"y",0.1f));
			}

			GameUI.main.SetEnemyShake();														// UI側を震わす
			// When the enemy is hit, the player gains special gauge, an item chance and score.
			CharacterManager.GetInstance().playerSpUp(GameConst.ENEMY_ATTACK_SP_UP);									// ◆SP増やす
			ShotManager.GetInstance().createItem(GameConst.ITEM_ENEMY_HIT_PAR);
			StageManager.GetInstance().addScore(GameConst.SCORE_ENEMY_HIT);
		}else{																					// プレイヤーだった場合
			// A player hit always uses the large shake and type 1, whatever the damage, and still
			// raises the player's own gauge.
			iTween.ShakeScale( getanimeBase().charaAnimation.gameObject,iTween.Hash("x",0.1f,"y",0.1f));
			ef.setParticleType(1);																// 上に広がる感じのパーティクル
			GameUI.main.SetPlayerShake();														// UI側を震わす
			CharacterManager.GetInstance().playerSpUp(GameConst.DAMAGE_SP_UP);									// ◆SP増やす
			ShotManager.GetInstance().createItem(GameConst.ITEM_PLAYER_HIT_PAR);
		}
	}
	public CharaStatus.CHARA_ACT_STATUS getActStatus(){											// キャラのステータスを返す
		return act_Status;
	}
	public void setActStatus(CharaStatus.CHARA_ACT_STATUS st){									// キャラのステータスを設定
		act_Status = st;
	}
	private void charaDamageMove(){
		// Leaves the damage state only when the animation reaches "end".
		if(getanimeBase().getAnimeTag() == "end"){												// 攻撃が終わった時
			getanimeBase().AnimeTagInit();
			setActStatus( CharaStatus.CHARA_ACT_STATUS.NORMAL);
			setAnime( animeBase.AnimeType.Wait);
		}
	}

	//=================================================
	// ライフ
	//=================================================
	public void setCharaLifeMax( int max){														// キャラのライフの最大値を設定
		CharaLifeMax = max;																		// 最大値を設定
		CharaLife = max;																		// 現在値を設定
		settingLifeBar();																		// ライフバーの再設定
	}
	/// <summary>
	/// Clamps only at the top, so life can go below zero.
	/// </summary>
	public void addLife( int point){															// キャラのライフを足す
		CharaLife += point;																		// ライフを足す
		if(CharaLife >= CharaLifeMax){															// 現在値が上限値を超えた場合
			CharaLife = CharaLifeMax;															// 現在値の修正
		}
	}
	/// <summary>
	/// Clamps at the top, then redraws the bar.
	/// </summary>
	public void setLife( int point){															// キャラのライフを設定する
		CharaLife = point;																		// ライフを設定
		if(CharaLife >= CharaLifeMax){															// 現在値が上限値を超えた場合
			CharaLife = CharaLifeMax;															// 現在値の修正
		}
		settingLifeBar();																		// ライフバーの再設定
	}
	public int getLife(){																		// キャラの現在のライフを取得する
		return CharaLife;
	}
	public int getLifeMax(){																	// キャラのライフの最大値を取得する
		return CharaLifeMax;
	}
	public void settingLifeBar(){																// ライフバー反映させる
		// Nothing is drawn until GameUI has an instance.
		if(GameUI.main == null){																// UIが作られてなかったら
			return;
		}
		// Zero or negative life shows an empty bar; otherwise the bar is the fraction of life
		// left, for example 18 of 45 gives 0.4.
		if(CharaLife <= 0){																		// ライフが無かったら
			if(isEnemy){																		// 敵だった場合
				GameUI.main.SetMaterEnemyLife(0.0f);
			} else {																			// プレイヤーだった場合
				GameUI.main.SetMaterPlayerLife(0.0f);
			}
		} else {																				// ライフがあった場合
			if(isEnemy){																		// 敵だった場合
				GameUI.main.SetMaterEnemyLife((float)CharaLife / (float)CharaLifeMax);
			} else {																			// プレイヤーだった場合
				GameUI.main.SetMaterPlayerLife((float)CharaLife / (float)CharaLifeMax);
			}
		}
	}

	//=================================================
	// 特殊な力（ライフと同じく番号ついていると便利）
	//=================================================
	public	void Add_SP_GageUp( float spVal){												// スペシャルアップ
		specialVal += spVal;
		// For example, 0.9 plus 0.3 gives 1.0, and adding -5 always lands on 0.
		if( specialVal >= 1.0f){																// 最大値を超えた
			specialVal = 1.0f;
		}
		if( specialVal <= 0.0f){																// 最小値を下回った
			specialVal = 0.0f;
		}
	}
	public	void Set_SP_GageUp( float spVal){												// スペシャルセット
		specialVal = spVal;
	}
	public	float Get_SP_GageUp ( ){														// スペシャルゲット
		return specialVal;
	}

	//=================================================
	public animeBase.CharaAnimeName getCharaAnimeName (){										// キャラのアニメーション情報を返す
		return charaName;
	}
}
