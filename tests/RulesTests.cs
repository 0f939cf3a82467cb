/*
 * Checks the game's rules directly on a bare scene instead of through play: level thresholds and
 * unlocks, the share bonus clock, saving and reloading through prefs, score multipliers, name
 * checks, tweet text, enemy strength, item draws, life and gauge limits, and ranking row parsing.
 * Launch runs from the constructor, and again in tests that need a second start. It resets the
 * engine and the game's statics, then loads a scene holding only a UIManager and a StageManager,
 * whose Awake sets up the save from this test's prefs. Other managers are added per test and wired
 * by reflection through Host.Set. Parallel runs are off for the assembly because every test shares
 * these statics.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Web;
using UnityEngine;
using Xunit;
using D = StageManager.DIFFICULTY_TYPE;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests : IDisposable
{
	/// <summary>
	/// xUnit makes one instance per test, so each test has its own prefs file, which Dispose
	/// deletes.
	/// </summary>
	string prefs = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N") + ".json");

	public RulesTests() { Launch(); }

	public void Dispose() { File.Delete(prefs); }

	// A fresh start: engine and statics reset; StageManager.Awake loads or creates the save from prefs.
	void Launch()
	{
		Host.Reset();
		Host.PrefsPath = prefs;
		Library.DEBUG = false;
		// VERY_HARD is the default here; tests that depend on difficulty set their own first.
		StageManager.GAME_DIFFICULTY = D.VERY_HARD;
		GameUI.main = null;
		SaveLoad.MySystemData = default(SaveSystemData);
		typeof(SaveLoad).GetField("Inisitilzed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// The scene is registered again on every Launch. The UIManager gets a black object and an
		// empty UIBase list so it can start with no UI.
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
		// A ref alias reads and writes the static field itself, so the values that a later Launch
		// loads are seen through it too.
		ref SaveSystemData save = ref SaveLoad.MySystemData;
		// (points counted, points held, level), read in that order after each call
		Assert.Equal((150, 150, 0), (save.addPoint(150), save.getPoint(), save.getLv()));
		// Only 50 of the 100 points count, because adding stops at the 200 threshold, which brings
		// level 1 and unlocks character 1.
		Assert.Equal((50, 200, 1), (save.addPoint(100), save.getPoint(), save.getLv()));
		Assert.Equal((1000, 1), (SaveLoad.nextPoint(), SaveLoad.getCharaRelease().charaRelease[1]));
		// Only 800 of the 5000 count, stopping at 1000 for level 2.
		Assert.Equal((800, 1000, 2), (save.addPoint(5000), save.getPoint(), save.getLv()));
		// With the second argument true, nothing is reported as counted, and the points held stop
		// at 1999 without changing the level.
		Assert.Equal((0, 1999, 2), (save.addPoint(1500, true), save.getPoint(), save.getLv()));

		save.setPoint(15000);
		SaveLoad.updateLv();
		// From 15000 at level 12, only 1500 of 2000 count, reaching 16500 and level 13. After that
		// nothing more counts and nextPoint is 0.
		Assert.Equal((1500, 16500, 13), (save.addPoint(2000), save.getPoint(), save.getLv()));
		Assert.Equal((0, 16500, 13), (save.addPoint(100), save.getPoint(), save.getLv()));
		Assert.Equal(0, SaveLoad.nextPoint());
	}

	/// <summary>
	/// Each character's release value is joined into one string. For example, 200 points gives
	/// level 1 and "1100000", while 99999 points stays at level 13 like 16500.
	/// </summary>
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
		// updateLv recomputes the level and unlocks from the points, so it must follow setPoint.
		SaveLoad.updateLv();
		Assert.Equal(lv, SaveLoad.MySystemData.getLv());
		Assert.Equal(release, string.Join("", SaveLoad.getCharaRelease().charaRelease));
	}

	[Fact]
	public void ShareBonusIsReadyOncePerHourBelowMaxLevel()
	{
		ref SaveSystemData save = ref SaveLoad.MySystemData;
		const int share = (int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_TIME_TICK_SHARE;
		// A fresh save has the share bonus ready.
		Assert.True(SaveLoad.getItemGetTime(share));

		SaveLoad.setItemGetTime(share);
		Assert.Equal(100, save.getPoint());
		Assert.False(SaveLoad.getItemGetTime(share));

		// A stored tick from 59 minutes ago is not yet ready, and one from 61 minutes ago is.
		save.saveDataValLong[share] = DateTime.Now.AddMinutes(-59).Ticks;
		Assert.False(SaveLoad.getItemGetTime(share));
		save.saveDataValLong[share] = DateTime.Now.AddMinutes(-61).Ticks;
		Assert.True(SaveLoad.getItemGetTime(share));

		save.setPoint(150);
		SaveLoad.setItemGetTime(share);
		// 150 plus the 100-point bonus would be 250, but the bonus stops at 199 and the level
		// stays 0.
		Assert.Equal((199, 0), (save.getPoint(), save.getLv()));

		save.setPoint(16500);
		SaveLoad.updateLv();
		save.saveDataValLong[share] = 0;
		// At level 13 the bonus is never ready, even with the stored tick cleared to 0.
		Assert.False(SaveLoad.getItemGetTime(share));
	}

	[Fact]
	public void SaveIsKeptInPrefsAndLoadedAtNextLaunch()
	{
		ref SaveSystemData save = ref SaveLoad.MySystemData;
		// A fresh save has the ID -1.
		Assert.Equal(-1, save.getID());
		save.setPoint(750);
		save.setMyname("テスト");
		save.setHighScore(1234);
		save.addClearChara(2, SaveLoad.CLEAR_BIT_HARD);
		SaveLoad.setBattleSave(D.HARD, 3, 40, 5, 900);
		SaveLoad.setScShotOk();
		// 0 is written here, but after the reload varsion reads 1.
		save.varsion = 0;
		SaveLoad.SaveAll();
		Assert.Equal(0, SaveLoad.getScShotOk());

		Launch();

		// The effect volume was never set and reads back as 50.
		Assert.Equal((750, "テスト", 1234, 50, 1), (save.getPoint(), save.getMyname(), save.getHighScore(), save.getse(), save.varsion));
		Assert.True(save.getClearChara(2, SaveLoad.CLEAR_BIT_HARD));
		Assert.False(save.getClearChara(2, SaveLoad.CLEAR_BIT_NORMAL));
		BattleSaveData battle = SaveLoad.getBattleSave();
		Assert.Equal(D.HARD, battle.nowDifficulty);
		Assert.Equal((3, 40, 5, 900, true), (battle.nowStage, battle.nowLife, battle.nowSpecial, battle.nowScore, battle.nowSaveOk));
	}

	[Fact]
	public void UnreadableSaveStartsOver()
	{
		ref SaveSystemData save = ref SaveLoad.MySystemData;
		save.setPoint(750);
		SaveLoad.SaveAll();
		// Replaces the stored save with three bytes that do not parse as one, so the next Launch
		// must start over with defaults.
		PlayerPrefs.SetString(SaveSystemData.THIS_TAG, Convert.ToBase64String(new byte[] { 1, 2, 3 }));

		Launch();

		Assert.Equal((0, -1, 50), (save.getPoint(), save.getID(), save.getbgm()));
		Assert.NotEmpty(save.getMyname());
		// A new save still has a name, and 30-row top and own ranking tables.
		Assert.Equal((30, 30), (save.getTopRanking().Length, save.getMyRanking().Length));
	}

	[Theory]
	[InlineData(D.NORMAL, 9)]
	[InlineData(D.HARD, 18)]
	[InlineData(D.VERY_HARD, 27)]
	[InlineData(D.ENDLES, 9)]
	public void ScoreIsMultipliedByDifficulty(D difficulty, int score)
	{
		// 4 + 5 = 9 points, multiplied by 1 on NORMAL and ENDLES, 2 on HARD and 3 on VERY_HARD. A
		// GameUI is added so addScore has a display to update, and its nowScore must match.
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
		RankingUI rank = null; UIInput input = null; UILabel myName = null, say = null; GameObject dialog = null;
		// Builds by hand just what RankingUI_MyData needs to rename. The submit of the input calls
		// its checkKeyboard.
		Host.RegisterScene("Ranking", () =>
		{
			SoundManager sound = new GameObject("Sound").AddComponent<SoundManager>();
			Host.Set(sound, "audioSources", new AudioSource[0]);
			sound.audioClips = new AudioClip[0];
			new GameObject("WebApi").AddComponent<WebApi>();
			rank = new GameObject("Ranking").AddComponent<RankingUI>();
			rank.gameObject.SetActive(false);
			RankingUI_MyData my = new GameObject("MyData").AddComponent<RankingUI_MyData>();
			input = new GameObject("NameChangeButton").AddComponent<UIInput>();
			input.label = new GameObject("InputText").AddComponent<UILabel>();
			input.onSubmit.Add(new EventDelegate(my, "checkKeyboard"));
			dialog = new GameObject("Dialog");
			GameObject window = new GameObject("Window");
			window.transform.parent = dialog.transform;
			number[] numbers = { new GameObject("Endless").AddComponent<number>(), new GameObject("Rank").AddComponent<number>() };
			numbers[0].numbers = numbers[1].numbers = new UISprite[0];
			object[] fields = { "rankClass", rank, "NameChangeButton", input.gameObject.AddComponent<UIButton>(),
				"PlayerIcon", new GameObject("Icon").AddComponent<UISprite>(), "myName", myName = new GameObject("Name").AddComponent<UILabel>(),
				"InputText", input.label, "endlesNum", numbers[0], "MyRankNum", numbers[1], "AllScore", new GameObject("All").AddComponent<UILabel>(),
				"DialogObj", dialog, "DiaOkButton", new GameObject("Ok").AddComponent<UIButton>(), "DiaWindow", window,
				"DiaLabel", say = new GameObject("Say").AddComponent<UILabel>() };
			// The array holds field name and value pairs, so i steps by two.
			for (int i = 0; i < fields.Length; i += 2) Host.Set(my, (string)fields[i], fields[i + 1]);
		});
		Host.LoadScene("Ranking");
		// One frame so the new components start before the rename.
		Host.Step();
		Host.Set(rank, "LoadFlag", true);
		string oldName = myName.text;
		Assert.Equal(oldName, SaveLoad.MySystemData.getMyname());

		// The click opens the input first, then Submit runs the check. The input label is cleared
		// whether the name passes or fails.
		input.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		input.value = text;
		input.Submit();

		Assert.Equal("", input.label.text);
		Assert.Equal(error != null, dialog.activeSelf);
		Assert.Equal(error ?? "", say.text);
		Assert.Equal(error == null ? text : oldName, myName.text);
		Assert.Equal(error == null ? text : oldName, SaveLoad.MySystemData.getMyname());
		// LoadFlag stays true only when the name is refused.
		Assert.Equal(error != null, Host.Get<bool>(rank, "LoadFlag"));
	}

	[Theory]
	[InlineData(1234, -1, -1, "スコア1234点獲得！")]
	[InlineData(-1, 0, 5, "エンドレス0人抜き！")]
	[InlineData(-1, -1, 5, "ランキング5位！")]
	[InlineData(0, 3, 2, "スコア0点獲得！")]
	[InlineData(-1, -1, -1, "")]
	public void TweetTextTakesFirstGivenValue(int score, int destroy, int rank, string part)
	{
		// The part comes from the first argument that is not -1: score, then kills, then rank. For
		// example, (0, 3, 2) gives the score part, and all -1 gives none.
		Library.openTwitter(new GameObject("ResultUI"), score, destroy, rank);

		string url = Assert.Single(Host.OpenedUrls);
		const string head = "https://twitter.com/intent/tweet?text=";
		Assert.StartsWith(head, url);
		// The URL holds no raw spaces or '#', so the text was URL-encoded. After decoding it is
		// one of four lead lines, then the part, the site address and the tags.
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
	[InlineData(D.NORMAL, 0, 35, 10, 5, 1f, 0, 0f)]
	[InlineData(D.NORMAL, 3, 45, 15, 5, 1.025f, 1, 0.05f)]
	[InlineData(D.HARD, 2, 65, 20, 7, 1.025f, 1, 0.035f)]
	[InlineData(D.HARD, 3, 75, 25, 7, 1.05f, 2, 0.06f)]
	[InlineData(D.VERY_HARD, 5, 80, 27, 7, 1.14f, 3, 0.10f)]
	[InlineData(D.ENDLES, 8, 22, 14, 5, 1f, 0, 0f)]
	[InlineData(D.ENDLES, 9, 33, 14, 5, 1.025f, 1, 0.025f)]
	[InlineData(D.ENDLES, 24, 48, 22, 7, 1.05f, 1, 0.05f)]
	[InlineData(D.ENDLES, 30, 60, 25, 8, 1.075f, 2, 0.075f)]
	[InlineData(D.ENDLES, 35, 66, 27, 8, 1.1f, 2, 0.1f)]
	[InlineData(D.ENDLES, 40, 73, 30, 9, 1.125f, 3, 0.125f)]
	[InlineData(D.ENDLES, 41, 78, 35, 9, 1.15f, 3, 0.15f)]
	public void EnemyStrengthFollowsDifficultyAndStage(D difficulty, int level,
		int life, int attack, int defence, float speed, int ai, float timeSpeed)
	{
		StageManager.GAME_DIFFICULTY = difficulty;
		CharacterManager manager = new GameObject("CharacterManager").AddComponent<CharacterManager>();
		EnemyBase enemy = new GameObject("Enemy").AddComponent<EnemyBase>();
		Host.Set(manager, "EnemyObj", enemy);

		// For example, NORMAL level 3 gives life 45, attack 15, defence 5, speed 1.025,
		// TechnologyLv 1 and a time speed change of 0.05 on the StageManager.
		manager.setEnemyStatus(level);

		// Endless adds 0..9 life, 0..4 attack and 0..3 defence at random.
		int random = difficulty == D.ENDLES ? 1 : 0;
		Assert.InRange(enemy.getLifeMax(), life, life + 9 * random);
		Assert.Equal(enemy.getLifeMax(), enemy.getLife());
		Assert.InRange(enemy.getAttack(), attack, attack + 4 * random);
		Assert.InRange(Host.Get<int>(enemy, "EnemyNokezoriMax"), defence, defence + 3 * random);
		Assert.Equal(speed, Host.Get<float>(enemy, "enemySpeed"));
		Assert.Equal(ai, Host.Get<int>(enemy, "TechnologyLv"));
		Assert.Equal(timeSpeed, Host.Get<float>(StageManager.GetInstance(), "timeSpeedChange"));
	}

	[Fact]
	public void ItemCounterDrawsTwiceAtHalfLifeAndThreeTimesAtAFifth()
	{
		CharacterManager manager = new GameObject("CharacterManager").AddComponent<CharacterManager>();
		PlayerBase player = new GameObject("Player").AddComponent<PlayerBase>();
		Host.Set(manager, "playerObj", player);
		// Stores the manager in CharacterManager's private static main, so code that reaches the
		// manager through it finds this one.
		typeof(CharacterManager).GetField("main", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, manager);
		player.setCharaLifeMax(200);
		ShotManager shots = new GameObject("ShotManager").AddComponent<ShotManager>();
		// Draws of 0..16: one stays under 17, two under 33, three under 50 (no item spawns).
		foreach ((int life, int least, int most) in new[] { (101, 0, 16), (100, 17, 32), (40, 33, 48) })
		{
			manager.setPlayerLife(life);
			int max = 0;
			for (int i = 0; i < 200; i++)
			{
				// Reset before every call, so the maximum reflects single calls of createItem(17).
				// With max life 200, 101 is above half, 100 is half and 40 is a fifth.
				Host.Set(shots, "itemCreatePoint", 0);
				shots.createItem(17);
				max = Math.Max(max, Host.Get<int>(shots, "itemCreatePoint"));
			}
			Assert.InRange(max, least, most);
		}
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
		manager.setPlayerLife(140);
		Assert.Equal(100, manager.getPlayerLife());
		manager.setPlayerLife(40);
		manager.addPlayerLife(15);
		// From 40, adding 15 gives 55, while adding at full life stays at 100.
		Assert.Equal(55, manager.getPlayerLife());
		player.addLife(-70);
		// Life has no floor at zero: 55 - 70 gives -15.
		Assert.Equal(-15, manager.getPlayerLife());

		manager.playerSpUp(0.6f);
		manager.playerSpUp(0.6f);
		// The gauge stops at 1, so 0.6 + 0.6 gives 1.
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
			"[{\"Id\":\"3000000000\",\"Name\":\"ゆめこ\",\"Chara\":\"3\",\"HighScore\":\"4500\",\"MaxKill\":\"27\"}]") as IList;
		MethodInfo parse = typeof(WebApi).GetMethod("rankDataSetting", BindingFlags.NonPublic | BindingFlags.Instance);

		// rankDataSetting is private, so it is called through reflection. Every value arrives as a
		// string, and id 3000000000 is larger than an int can hold, so it must parse as a long.
		SaveSystemData.RANKING row = (SaveSystemData.RANKING)parse.Invoke(api, new[] { answer[0] });

		Assert.Equal((3000000000L, "ゆめこ", 3, 4500, 27), (row.id, row.name, row.chara, row.HighScore, row.MaxKill));
	}
}
