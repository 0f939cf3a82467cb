using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Web;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Rules the jobs rest on, run through the game's own code on the engine stand-in.
public class RulesTests : IDisposable
{
	string prefs = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N") + ".json");

	public RulesTests() { Launch(); }

	public void Dispose() { File.Delete(prefs); }

	// A fresh start of the game: engine cleared, statics reset, a scene with UIManager and StageManager,
	// whose Awake loads or creates the save from the prefs file.
	void Launch()
	{
		Host.Reset();
		Host.PrefsPath = prefs;
		Library.DEBUG = false;
		StageManager.GAME_DIFFICULTY = StageManager.DIFFICULTY_TYPE.VERY_HARD;
		GameUI.main = null;
		SaveLoad.MySystemData = default(SaveSystemData);
		typeof(SaveLoad).GetField("Inisitilzed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Host.RegisterScene("Rules", () =>
		{
			UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
			Host.Set(ui, "BlackObj", new GameObject("Black"));
			Host.Set(ui, "UIBaseData", new UIBase[0]);
			new GameObject("StageManager").AddComponent<StageManager>();
		});
		Host.LoadScene("Rules");
	}

	[Fact]
	public void AddPointStopsAtEachThresholdAndGivesNothingAtMaxLevel()
	{
		Assert.Equal(150, SaveLoad.MySystemData.addPoint(150));
		Assert.Equal(0, SaveLoad.MySystemData.getLv());

		Assert.Equal(50, SaveLoad.MySystemData.addPoint(100));
		Assert.Equal(200, SaveLoad.MySystemData.getPoint());
		Assert.Equal(1, SaveLoad.MySystemData.getLv());
		Assert.Equal(1000, SaveLoad.nextPoint());
		Assert.Equal(1, SaveLoad.getCharaRelease().charaRelease[1]);

		Assert.Equal(800, SaveLoad.MySystemData.addPoint(5000));
		Assert.Equal(1000, SaveLoad.MySystemData.getPoint());
		Assert.Equal(2, SaveLoad.MySystemData.getLv());

		Assert.Equal(0, SaveLoad.MySystemData.addPoint(1500, true));
		Assert.Equal(1999, SaveLoad.MySystemData.getPoint());
		Assert.Equal(2, SaveLoad.MySystemData.getLv());

		SaveLoad.MySystemData.setPoint(15000);
		SaveLoad.updateLv();
		Assert.Equal(1500, SaveLoad.MySystemData.addPoint(2000));
		Assert.Equal(13, SaveLoad.MySystemData.getLv());
		Assert.Equal(0, SaveLoad.MySystemData.addPoint(100));
		Assert.Equal(16500, SaveLoad.MySystemData.getPoint());
		Assert.Equal(0, SaveLoad.nextPoint());
	}

	[Theory]
	[InlineData(0, 0, "1000000")]
	[InlineData(199, 0, "1000000")]
	[InlineData(200, 1, "1100000")]
	[InlineData(2500, 3, "1111000")]
	[InlineData(6499, 6, "1111111")]
	[InlineData(6500, 7, "2111111")]
	[InlineData(15000, 12, "2222221")]
	[InlineData(16500, 13, "2222222")]
	[InlineData(99999, 13, "2222222")]
	public void LevelAndUnlocksFollowPoints(int point, int lv, string release)
	{
		SaveLoad.MySystemData.setPoint(point);
		SaveLoad.updateLv();
		Assert.Equal(lv, SaveLoad.MySystemData.getLv());
		Assert.Equal(release, string.Join("", SaveLoad.getCharaRelease().charaRelease));
	}

	[Fact]
	public void ShareBonusIsReadyOncePerHourBelowMaxLevel()
	{
		const int share = (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_TIME_TICK_SHARE;
		Assert.True(SaveLoad.getItemGetTime(share));

		SaveLoad.setItemGetTime(share);
		Assert.Equal(100, SaveLoad.MySystemData.getPoint());
		Assert.False(SaveLoad.getItemGetTime(share));

		SaveLoad.MySystemData.saveDataValLong[share] = DateTime.Now.AddMinutes(-59).Ticks;
		Assert.False(SaveLoad.getItemGetTime(share));
		SaveLoad.MySystemData.saveDataValLong[share] = DateTime.Now.AddMinutes(-61).Ticks;
		Assert.True(SaveLoad.getItemGetTime(share));

		SaveLoad.MySystemData.setPoint(150);
		SaveLoad.setItemGetTime(share);
		Assert.Equal(199, SaveLoad.MySystemData.getPoint());
		Assert.Equal(0, SaveLoad.MySystemData.getLv());

		SaveLoad.MySystemData.setPoint(16500);
		SaveLoad.updateLv();
		SaveLoad.MySystemData.saveDataValLong[share] = 0;
		Assert.False(SaveLoad.getItemGetTime(share));
	}

	[Fact]
	public void SaveIsKeptInPrefsAndLoadedAtNextLaunch()
	{
		Assert.Equal(-1, SaveLoad.MySystemData.getID());
		SaveLoad.MySystemData.setPoint(750);
		SaveLoad.MySystemData.setMyname("テスト");
		SaveLoad.MySystemData.setHighScore(1234);
		SaveLoad.MySystemData.addClearChara(2, SaveLoad.CLEAR_BIT_HARD);
		SaveLoad.setBattleSave(StageManager.DIFFICULTY_TYPE.HARD, 3, 40, 5, 900);
		SaveLoad.setScShotOk();
		SaveLoad.MySystemData.varsion = 0;
		SaveLoad.SaveAll();
		Assert.Equal(0, SaveLoad.getScShotOk());
		Assert.True(PlayerPrefs.HasKey(SaveSystemData.THIS_TAG));

		Launch();

		Assert.Equal(750, SaveLoad.MySystemData.getPoint());
		Assert.Equal("テスト", SaveLoad.MySystemData.getMyname());
		Assert.Equal(1234, SaveLoad.MySystemData.getHighScore());
		Assert.True(SaveLoad.MySystemData.getClearChara(2, SaveLoad.CLEAR_BIT_HARD));
		Assert.False(SaveLoad.MySystemData.getClearChara(2, SaveLoad.CLEAR_BIT_NORMAL));
		Assert.Equal(50, SaveLoad.MySystemData.getse());
		Assert.Equal(SaveSystemData.NOW_VERSION, SaveLoad.MySystemData.varsion);
		BattleSaveData battle = SaveLoad.getBattleSave();
		Assert.Equal(StageManager.DIFFICULTY_TYPE.HARD, battle.nowDifficulty);
		Assert.Equal((3, 40, 5, 900, true), (battle.nowStage, battle.nowLife, battle.nowSpecial, battle.nowScore, battle.nowSaveOk));
	}

	[Fact]
	public void UnreadableSaveStartsOver()
	{
		SaveLoad.MySystemData.setPoint(750);
		SaveLoad.SaveAll();
		PlayerPrefs.SetString(SaveSystemData.THIS_TAG, Convert.ToBase64String(new byte[] { 1, 2, 3 }));

		Launch();

		Assert.Equal(0, SaveLoad.MySystemData.getPoint());
		Assert.Equal(-1, SaveLoad.MySystemData.getID());
		Assert.Equal(50, SaveLoad.MySystemData.getbgm());
		Assert.NotEmpty(SaveLoad.MySystemData.getMyname());
	}

	[Theory]
	[InlineData(StageManager.DIFFICULTY_TYPE.NORMAL, 9)]
	[InlineData(StageManager.DIFFICULTY_TYPE.HARD, 18)]
	[InlineData(StageManager.DIFFICULTY_TYPE.VERY_HARD, 27)]
	[InlineData(StageManager.DIFFICULTY_TYPE.ENDLES, 9)]
	public void ScoreIsMultipliedByDifficulty(StageManager.DIFFICULTY_TYPE difficulty, int score)
	{
		StageManager.GAME_DIFFICULTY = difficulty;
		GameUI.main = new GameObject("GameUI").AddComponent<GameUI>();
		StageManager.GetInstance().addScore(4);
		StageManager.GetInstance().addScore(5);
		Assert.Equal(score, StageManager.GetInstance().getScore());
		Assert.Equal(score, Host.Get<int>(GameUI.main, "nowScore"));
	}

	[Theory]
	[InlineData("", "名前は1文字以上です")]
	[InlineData("あいうえおかき", "名前は6文字以内です")]
	[InlineData("山田", "漢字は設定できません！")]
	[InlineData("𠮷", "漢字は設定できません！")]
	[InlineData("漢!", "漢字は設定できません！")]
	[InlineData("ゆめ!", "記号は設定できません！")]
	[InlineData("ゆｱ１2ＡB", null)]
	public void RenameChecksLengthKanjiAndSymbols(string text, string error)
	{
		RankingUI rank = null; UIButton button = null; UIInput input = null; UILabel myName = null, dialogText = null; GameObject dialog = null;
		Host.RegisterScene("Ranking", () =>
		{
			SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
			Host.Set(sound, "audioSources", new AudioSource[0]);
			sound.audioClips = new AudioClip[0];
			new GameObject("WebApi").AddComponent<WebApi>();
			rank = new GameObject("RankingUI").AddComponent<RankingUI>();
			rank.gameObject.SetActive(false);
			RankingUI_MyData my = new GameObject("MyData").AddComponent<RankingUI_MyData>();
			button = new GameObject("NameChangeButton").AddComponent<UIButton>();
			input = button.gameObject.AddComponent<UIInput>();
			input.label = new GameObject("InputText").AddComponent<UILabel>();
			input.onSubmit.Add(new EventDelegate(my, "checkKeyboard"));
			myName = new GameObject("MyName").AddComponent<UILabel>();
			dialog = new GameObject("NameDialog");
			GameObject window = new GameObject("NameDialogWindow");
			window.transform.parent = dialog.transform;
			dialogText = new GameObject("NameDialogText").AddComponent<UILabel>();
			number endless = new GameObject("MyEndless").AddComponent<number>();
			number myRank = new GameObject("MyRank").AddComponent<number>();
			endless.numbers = myRank.numbers = new UISprite[0];
			object[] fields = { "rankClass", rank, "NameChangeButton", button, "PlayerIcon", new GameObject("PlayerIcon").AddComponent<UISprite>(),
				"myName", myName, "InputText", input.label, "endlesNum", endless, "MyRankNum", myRank,
				"AllScore", new GameObject("AllScore").AddComponent<UILabel>(), "DialogObj", dialog,
				"DiaOkButton", new GameObject("NameDialogOk").AddComponent<UIButton>(), "DiaWindow", window, "DiaLabel", dialogText };
			for (int i = 0; i < fields.Length; i += 2) Host.Set(my, (string)fields[i], fields[i + 1]);
		});
		Host.LoadScene("Ranking");
		Host.Step();
		Host.Set(rank, "LoadFlag", true);
		string oldName = SaveLoad.MySystemData.getMyname();
		Assert.Equal(oldName, myName.text);

		button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		input.value = text;
		input.Submit();

		Assert.Equal("", input.label.text);
		if (error == null)
		{
			Assert.False(dialog.activeSelf);
			Assert.Equal(text, myName.text);
			Assert.Equal(text, SaveLoad.MySystemData.getMyname());
			Assert.False(Host.Get<bool>(rank, "LoadFlag"));
			Assert.True(PlayerPrefs.HasKey(SaveSystemData.THIS_TAG));
		}
		else
		{
			Assert.True(dialog.activeSelf);
			Assert.Equal(error, dialogText.text);
			Assert.Equal(oldName, myName.text);
			Assert.Equal(oldName, SaveLoad.MySystemData.getMyname());
			Assert.True(Host.Get<bool>(rank, "LoadFlag"));
		}
	}

	[Theory]
	[InlineData(1234, -1, -1, "スコア1234点獲得！")]
	[InlineData(-1, 12, -1, "エンドレス12人抜き！")]
	[InlineData(-1, -1, 5, "ランキング5位！")]
	[InlineData(0, 3, 2, "スコア0点獲得！")]
	[InlineData(-1, -1, -1, "")]
	public void TweetTextTakesFirstGivenValue(int score, int destroy, int rank, string part)
	{
		Library.openTwitter(new GameObject("ResultUI"), score, destroy, rank);

		string url = Assert.Single(Host.OpenedUrls);
		const string head = "https://twitter.com/intent/tweet?text=";
		Assert.StartsWith(head, url);
		Assert.DoesNotContain(" ", url);
		Assert.DoesNotContain("#", url);
		string text = HttpUtility.UrlDecode(url.Substring(head.Length));
		string tail = part + Library.WEB_URL + " #おやすみproject #サンプルスタジオ ";
		Assert.EndsWith(tail, text);
		Assert.Contains(text.Substring(0, text.Length - tail.Length), new[] {
			"スマートフォンゲーム おやすみProject  ～対戦まくらなゲー！～",
			"かわいくてよく動く女の子がまくらを投げあう、常識を覆す対戦まくらなゲー！",
			"簡単操作でまくらをぶんなげる！めちゃおもしろい！",
			"簡単操作で本格対戦!ポイントためてキャラクターゲット☆" });
	}

	[Theory]
	[InlineData(StageManager.DIFFICULTY_TYPE.NORMAL, 0, 35, 10, 5, 1f, 0, 0f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.NORMAL, 3, 45, 15, 5, 1.025f, 1, 0.05f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.HARD, 2, 65, 20, 7, 1.025f, 1, 0.035f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.HARD, 3, 75, 25, 7, 1.05f, 2, 0.06f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.VERY_HARD, 5, 80, 27, 7, 1.14f, 3, 0.10f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.ENDLES, 8, 22, 14, 5, 1f, 0, 0f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.ENDLES, 9, 33, 14, 5, 1.025f, 1, 0.025f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.ENDLES, 24, 48, 22, 7, 1.05f, 1, 0.05f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.ENDLES, 30, 60, 25, 8, 1.075f, 2, 0.075f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.ENDLES, 35, 66, 27, 8, 1.1f, 2, 0.1f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.ENDLES, 40, 73, 30, 9, 1.125f, 3, 0.125f)]
	[InlineData(StageManager.DIFFICULTY_TYPE.ENDLES, 41, 78, 35, 9, 1.15f, 3, 0.15f)]
	public void EnemyStrengthFollowsDifficultyAndStage(StageManager.DIFFICULTY_TYPE difficulty, int level,
		int life, int attack, int defence, float speed, int ai, float timeSpeed)
	{
		StageManager.GAME_DIFFICULTY = difficulty;
		CharacterManager manager = new GameObject("CharacterManager").AddComponent<CharacterManager>();
		EnemyBase enemy = new GameObject("Enemy").AddComponent<EnemyBase>();
		Host.Set(manager, "EnemyObj", enemy);

		manager.setEnemyStatus(level);

		// Endless adds 0..9 life, 0..4 attack and 0..3 defence at random.
		int random = difficulty == StageManager.DIFFICULTY_TYPE.ENDLES ? 1 : 0;
		Assert.InRange(enemy.getLifeMax(), life, life + 9 * random);
		Assert.Equal(enemy.getLifeMax(), enemy.getLife());
		Assert.InRange(enemy.getAttack(), attack, attack + 4 * random);
		Assert.InRange(Host.Get<int>(enemy, "EnemyNokezoriMax"), defence, defence + 3 * random);
		Assert.Equal(speed, Host.Get<float>(enemy, "enemySpeed"));
		Assert.Equal(ai, Host.Get<int>(enemy, "TechnologyLv"));
		Assert.Equal(timeSpeed, Host.Get<float>(StageManager.GetInstance(), "timeSpeedChange"));
	}

	[Fact]
	public void LifeStopsAtMaxAndSpecialGaugeStaysWithinZeroToOne()
	{
		CharacterManager manager = new GameObject("CharacterManager").AddComponent<CharacterManager>();
		PlayerBase player = new GameObject("Player").AddComponent<PlayerBase>();
		Host.Set(manager, "playerObj", player);
		player.setCharaLifeMax(100);

		manager.addPlayerLife(15);
		Assert.Equal(100, manager.getPlayerLife());
		manager.setPlayerLife(40);
		manager.addPlayerLife(15);
		Assert.Equal(55, manager.getPlayerLife());
		player.addLife(-70);
		Assert.Equal(-15, manager.getPlayerLife());

		manager.playerSpUp(0.6f);
		manager.playerSpUp(0.6f);
		Assert.Equal(1f, manager.getSP());
		manager.playerSpInit();
		Assert.Equal(0f, manager.getSP());
		manager.playerSpUp(0.04f);
		Assert.Equal(0.04f, manager.getSP());
	}

	[Fact]
	public void RankingAnswerRowsAreParsed()
	{
		WebApi api = new GameObject("WebApi").AddComponent<WebApi>();
		IList answer = MiniJSON.Json.Deserialize(
			"[{\"Id\":\"3000000000\",\"Name\":\"ゆめこ\",\"Chara\":\"3\",\"HighScore\":\"4500\",\"MaxKill\":\"27\"}," +
			"{\"Id\":\"7\",\"Name\":\"ABC\",\"Chara\":\"0\",\"HighScore\":\"120\",\"MaxKill\":\"0\"}]") as IList;
		MethodInfo parse = typeof(WebApi).GetMethod("rankDataSetting", BindingFlags.NonPublic | BindingFlags.Instance);

		SaveSystemData.RANKING first = (SaveSystemData.RANKING)parse.Invoke(api, new[] { answer[0] });
		SaveSystemData.RANKING second = (SaveSystemData.RANKING)parse.Invoke(api, new[] { answer[1] });

		Assert.Equal((3000000000L, "ゆめこ", 3, 4500, 27), (first.id, first.name, first.chara, first.HighScore, first.MaxKill));
		Assert.Equal((7L, "ABC", 0, 120, 0), (second.id, second.name, second.chara, second.HighScore, second.MaxKill));
	}
}
