/*
 * Shows the opponent's battle line before a fight: OpenMove picks a texture, the line by
 * difficulty and opponent, and the name, and Move fades a white overlay to half alpha, shows the
 * line, and closes on a tap.
 */
using UnityEngine;

public class SerifuUI : UIBase
{

	//自分自身
	public static SerifuUI main;

	//白
	[SerializeField] UISprite WhiteObj;

	//テクスチャ配列
	[SerializeField] Texture2D[] Textures;
	[SerializeField] textuerMove texObj;

	//セリフ部分
	[SerializeField] GameObject serifuObj;
	[SerializeField] UILabel serifuLabel;
	[SerializeField] UILabel nameLabel;

	/// <summary>
	/// 0 plays the sound, 1 fades in, 2 waits for a tap.
	/// </summary>
	int scene;//現在のシーン
	float timer;//タイマー

	public override void OnStart ()
	{
		main = this;
		type = UIEnum.UI_TYPE.SERIHU_UI;

		base.OnStart ();
	}

	public override void CloseMove ()
	{
		
		base.CloseMove ();
	}


	public override void OpenMove ()
	{
		scene = 0;
		timer = 0;

		WhiteObj.alpha = 0;

		// The enemy's animation enum value is the index into Textures and also the column of
		// BattleSrifu and CharaName.
		texObj.setTextuer (Textures[(int)CharacterManager.GetInstance().getNowEnemyAnime()]);
		texObj.offMove ();

		//ゲームの難易度を数値化
		int difficultyIndex = 0;
		
		if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.NORMAL)
		{
			// Any difficulty not matched below, endless included, keeps row 0.
			difficultyIndex = 0;
		}
		else if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.HARD)
		{
			difficultyIndex = 1;
		}
		else if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.VERY_HARD)
		{
			difficultyIndex = 2;
		}
		
		//対戦相手を数値化
		int NowEnemy = (int)CharacterManager.GetInstance().getNowEnemyAnime();
		
		//文章
		serifuLabel.text = SaveLoad.getCharaRelease ().BattleSrifu [difficultyIndex, NowEnemy];

		// Uses the same enemy index as the battle line.
		nameLabel.text = CharaRelease.CharaName [NowEnemy];

		base.OpenMove ();
	}

	public override void Move ()
	{
		base.Move ();

		switch (scene) {
		case 0://初期
			SoundManager.main.Play(SoundManager.SOUND_TYPE.opening_Star,false,false);
			scene ++;
			timer = 0;
			break;

		case 1: //フェードアウト
			WhiteObj.alpha += Time.deltaTime;
			// Alpha rises by 1 per second, so it reaches the 0.5 cap in about 0.5 s.
			if (WhiteObj.alpha >= 0.5f) {
				WhiteObj.alpha = 0.5f;
				scene ++;
				timer = 0;
				texObj.initMove();

				serifuObj.gameObject.SetActive(true);
			}
			break;

		case 2://タップ待ち
			timer += Time.deltaTime;
			// The 0.5 s wait keeps an earlier tap from closing the line at once.
			if(timer >= 0.5f && Input.GetMouseButtonDown(0)){
				scene ++;
				timer = 0;
				texObj.offMove();
				serifuObj.gameObject.SetActive(false);

				close();
			}
			break;
		}
	}




}
