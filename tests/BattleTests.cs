/*
 * Drives whole battles through runner commands. Run sends each command to Commands.Run and fails
 * on any answer that reports a miss. TapUntil and WaitUntil move simulated time forward in fixed
 * steps until a condition holds. StartBattle, FullChargeThrow and WinStage build the usual moves
 * from these. The constructor gives each test a fresh engine, reset game statics and its own prefs
 * file, so no save carries over between tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The battle, endless mode, results, sound and the battle debug panel, played through the runner's
// commands on the runner's scenes.
public class BattleTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own prefs file; Dispose
	/// deletes it.
	/// </summary>
	string prefs = Path.Combine(Path.GetTempPath(), "battle-" + Guid.NewGuid().ToString("N") + ".json");

	/// <summary>
	/// A static constructor runs once for the class, so every test shares the scene registrations.
	/// </summary>
	static BattleTests() { Scenes.RegisterAll(); }

	/// <summary>
	/// Host.Reset clears the engine, but the game's own statics survive it, so each one is set back
	/// to its launch value here before any scene loads.
	/// </summary>
	public BattleTests()
	{
		Host.Reset();
		Host.PrefsPath = prefs;
		Library.DEBUG = false;
		StageManager.GAME_DIFFICULTY = StageManager.DIFFICULTY_TYPE.NORMAL;
		StageManager.ENDELESS_START_STAGE = 0;
		TitleManager.firstOpen = false;
		GameUI.main = null;
		SaveLoad.MySystemData = default(SaveSystemData);
		// Sets SaveLoad's private Inisitilzed flag back to false, as at launch, so the save is set
		// up again from this test's prefs instead of being kept from the previous test.
		typeof(SaveLoad).GetField("Inisitilzed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	public void Dispose() { File.Delete(prefs); }

	static void Run(params string[] lines)
	{
		foreach (string l in lines)
		{
			string o = Commands.Run(l);
			// Commands run in order. The first answer that starts with "error" or "no ", or that
			// says not on screen or disabled, fails the test; the message holds the command and
			// its answer.
			Assert.False(o.StartsWith("error") || o.StartsWith("no ") || o.Contains("not on screen") || o.Contains("disabled"), l + ": " + o);
		}
	}

	/// <summary>
	/// Read afresh on every use, because a scene load or the debug reset creates a new StageManager
	/// (the last test checks this with NotSame).
	/// </summary>
	static StageManager Stage { get { return StageManager.GetInstance(); } }
	static EnemyBase Enemy { get { return UnityEngine.Object.FindObjectOfType<EnemyBase>(); } }
	static string Label(string name) { return Commands.FindObject(name).GetComponent<UILabel>().text; }
	static bool Open(UIEnum.UI_TYPE t) { return UIManager.main.is_UI_Open(t); }

	// Taps the lower screen (never an aim) until the condition holds, or fails after `seconds`.
	static void TapUntil(Func<bool> done, float seconds = 40)
	{
		// t counts simulated seconds at half a second per tap, so the default of 40 allows 80
		// taps. The check comes before each tap, so a condition that already holds costs no tap.
		for (float t = 0; !done(); t += 0.5f)
		{
			Assert.True(t < seconds, "gave up waiting in " + Host.SceneName + " " + (Stage != null ? Stage.getScene().ToString() : ""));
			Run("press 320 900", "release", "wait 0.5");
		}
	}

	// Waits (no touch) until the condition holds.
	static void WaitUntil(Func<bool> done, float seconds = 60)
	{
		// Works like TapUntil in quarter-second steps: the default of 60 seconds is 240 waits.
		for (float t = 0; !done(); t += 0.25f)
		{
			Assert.True(t < seconds, "gave up waiting in " + Host.SceneName + " " + (Stage != null ? Stage.getScene().ToString() : ""));
			Run("wait 0.25");
		}
	}

	// The Game scene as ResultUI's retry loads it, played through the opponent's line and start cue.
	static void StartBattle()
	{
		Run("load Game", "wait 2");
		TapUntil(() => Stage.getScene() == StageManager.STAGE_SCENE.GAME_SCENE);
	}

	/// <summary>
	/// Presses high on the screen to aim, holds 2.2 s so the throw is fully charged, releases to
	/// throw, then waits a second.
	/// </summary>
	static void FullChargeThrow() { Run("press 540 340", "wait 2.2", "release", "wait 1"); }

	// Enemy life 1 from the debug panel, then throws until the stage is won.
	static void WinStage()
	{
		// Stored so the wait below can tell when the next stage begins; starting from stage 0, it
		// waits for stage 1.
		int stage = Stage.getnowStage();
		// This needs the debug panel, so callers run "debug on" first.
		Run("gui てき体力1");
		// At most ten throws; the loop stops as soon as the scene leaves GAME_SCENE, which a hit
		// on a one-life enemy brings about.
		for (int i = 0; Stage.getScene() == StageManager.STAGE_SCENE.GAME_SCENE && i < 10; i++) FullChargeThrow();
		WaitUntil(() => Stage.getnowStage() == stage + 1);
	}

	[Fact]
	public void Battle_ChargedThrowHitsRaisesScore_AndWinBringsInNextOpponent()
	{
		StartBattle();
		Assert.False(Open(UIEnum.UI_TYPE.SERIHU_UI));
		// The player's body texture comes from the folder named after the chosen character's
		// animation.
		Assert.StartsWith((animeBase.CharaAnimeName)SaveLoad.MySystemData.getNowChara() + "/",
			CharacterManager.GetInstance().getPlayer().getanimeBase().charaAnimation.boneTextures["Body"]);
		EnemyBase first = Enemy;
		int life = first.getLife();

		FullChargeThrow();
		Assert.True(first.getLife() < life, "the charged throw hit");
		Assert.True(Stage.getScore() > 0);

		Run("debug on", "wait 0.1");
		WinStage();
		Assert.True(Open(UIEnum.UI_TYPE.VICTORY_UI));
		// Taps past the victory window into the next battle, which must be stage 1 with a new
		// enemy at full life.
		TapUntil(() => Stage.getScene() == StageManager.STAGE_SCENE.GAME_SCENE);
		Assert.Equal(1, Stage.getnowStage());
		Assert.NotSame(first, Enemy);
		Assert.Equal(Enemy.getLifeMax(), Enemy.getLife());
		Assert.Equal("5人", Label("DestroyLabel"));
	}

	[Fact]
	public void Battle_PillowsCancelOnce_EnemyPillowsPassItems_LaunchKeepsToGameSpeed()
	{
		StartBattle();
		ShotManager shots = ShotManager.GetInstance();
		Vector3 far = new Vector3(-3000, 3000, 0);
		// Makes an enemy pillow (first argument true) with its private enemyScene set to 2, placed
		// at the given spot.
		ShotBase EnemyShot(Vector3 at)
		{
			ShotBase s = shots.createShotBase(true, 1f, null, 5);
			Host.Set(s, "enemyScene", 2);
			s.transform.localPosition = at;
			return s;
		}

		// A player pillow of power 10 and an enemy pillow at the same far-off spot, so they meet
		// on the next frame with nothing else nearby.
		ShotBase mine = shots.createShotBase(false, 1f, null, 10);
		mine.transform.localPosition = far;
		ShotBase theirs = EnemyShot(far);
		int score = Stage.getScore();
		Host.Step();
		// After one frame the player's pillow is down from 10 to 8 and the score is up by 2. The
		// enemy pillow's collider is off, so it cannot cancel a second time.
		Assert.Equal((8, score + 2), (mine.getPowerDamage(), Stage.getScore()));
		Assert.False(theirs.GetComponent<BoxCollider2D>().enabled);

		ShotBase item = Host.Get<ShotBase[]>(shots, "ItemObjs")[0];
		item.CreateInit();
		item.initItem();
		Host.Set(item, "itemScene", 2);
		item.setBoxCol(true);
		item.transform.localScale = Vector3.one;
		item.transform.localPosition = far * 2;
		theirs = EnemyShot(far * 2);
		Host.Step();
		// At twice the far spot, the enemy pillow passes through the item: its collider stays on
		// and the score does not change.
		Assert.True(theirs.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(score + 2, Stage.getScore());

		// A new player pillow at three times the far spot. After 0.1 s of play, the x part of its
		// Rigidbody2D's private velocity is read.
		float Launch()
		{
			ShotBase s = shots.createShotBase(false, 1f, null, 1);
			s.transform.localPosition = far * 3;
			Run("wait 0.1");
			return Host.Get<Vector2>(s.GetComponent<Rigidbody2D>(), "_velocity").x;
		}
		float normal = Launch();
		Stage.setTimeSpeedChange(0.5f);
		Run("wait 0.1");
		Assert.Equal(1.5f, Time.timeScale);
		// The velocity after the time speed change must match the one before within 1% of its
		// size.
		Assert.Equal(normal, Launch(), 0.01f * Math.Abs(normal));
	}

	[Fact]
	public void Battle_EnemyHitsDownPlayer_LoseOpensResults()
	{
		StartBattle();
		Run("debug on", "wait 0.1", "gui プレイヤー体力1");
		WaitUntil(() => Stage.getScene() != StageManager.STAGE_SCENE.GAME_SCENE);
		// Life can fall below zero, so the check is <= 0 rather than == 0.
		Assert.True(CharacterManager.GetInstance().getPlayerLife() <= 0);
		WaitUntil(() => Open(UIEnum.UI_TYPE.LOSE_UI), 10);
		TapUntil(() => Open(UIEnum.UI_TYPE.RESULT_UI), 20);
		Assert.False(Stage.GetVictoryFlag());
		Assert.Equal("c", Host.Get<UISprite>(UnityEngine.Object.FindObjectOfType<ResultUI>(), "LankObj").spriteName);
	}

	[Fact]
	public void Battle_PauseResumes_ThenRetireGoesToTitle()
	{
		StartBattle();
		// Pausing puts the stage in GAME_TIME with time stopped; cancel returns it to GAME_SCENE
		// with time running.
		Run("tap StopButton", "wait 0.6");
		Assert.Equal(StageManager.STAGE_SCENE.GAME_TIME, Stage.getScene());
		Assert.Equal(0f, Time.timeScale);
		Run("tap CancelButton", "wait 1");
		Assert.Equal(StageManager.STAGE_SCENE.GAME_SCENE, Stage.getScene());
		Assert.True(Time.timeScale > 0f);

		Run("tap StopButton", "wait 0.6", "tap RetireButton", "tap RitaiaOkButton", "wait 1.5");
		Assert.Equal("Title", Host.SceneName);
	}

	[Fact]
	public void Battle_FullGaugeSpecial_CutInThenEightThrows_CutInSkippedWhenOff()
	{
		StartBattle();
		Run("debug on", "wait 0.1");
		for (int i = 0; i < 10; i++) Run("gui ゲージチャージ10%");
		Run("wait 2", "tap SpecialButton");
		Assert.True(Open(UIEnum.UI_TYPE.CUT_IN_UI));
		PlayerBase player = CharacterManager.GetInstance().getPlayer();
		int throws = 0;
		// Steps up to 1200 frames and keeps the largest specialShotNum seen. It stops once throws
		// have begun and specialScene is back to 0.
		for (int f = 0; f < 1200 && !(throws > 0 && Host.Get<int>(player, "specialScene") == 0); f++)
		{
			Host.Step();
			throws = Math.Max(throws, Host.Get<int>(player, "specialShotNum"));
		}
		Assert.Equal(8, throws);
		Assert.False(Open(UIEnum.UI_TYPE.CUT_IN_UI));

		// Cut-in setting 1 skips the cut-in window. The panel is not switched on again, yet the
		// gui commands below must still find their button, because Run fails otherwise.
		SaveLoad.MySystemData.setCutIn(1);
		StartBattle();
		player = CharacterManager.GetInstance().getPlayer();
		for (int i = 0; i < 10; i++) Run("gui ゲージチャージ10%");
		Run("wait 2", "tap SpecialButton");
		Assert.False(Open(UIEnum.UI_TYPE.CUT_IN_UI));
		Assert.Equal(CharaStatus.CHARA_ACT_STATUS.SPECIAL, player.getActStatus());
	}

	[Fact]
	public void Battle_SixStagesWon_ResultsCountUpAndSaveBestAndClear_ThenRetry()
	{
		StartBattle();
		Run("debug on", "wait 0.1");
		for (int s = 0; s < 6; s++)
		{
			WinStage();
			// After each of the first five wins the next battle starts; after the sixth, the
			// results open.
			TapUntil(() => Stage.getScene() == StageManager.STAGE_SCENE.GAME_SCENE || Open(UIEnum.UI_TYPE.RESULT_UI), 60);
		}
		Assert.True(Open(UIEnum.UI_TYPE.RESULT_UI));
		Assert.True(Stage.GetVictoryFlag());
		int score = Stage.getScore();
		number shown = Commands.FindObject("ResultScore").GetComponent<number>();
		// The score counter starts below the final score and must count up to it within 30 s.
		Assert.True(Host.Get<int>(shown, "oldNum") < score);
		WaitUntil(() => Host.Get<int>(shown, "oldNum") == score, 30);
		Assert.Equal(score, SaveLoad.MySystemData.getHighScore());
		Assert.True(SaveLoad.MySystemData.getClearChara(SaveLoad.MySystemData.getNowChara(), 1));

		TapUntil(() => Commands.FindObject("RetryButton").activeInHierarchy, 30);
		Run("tap RetryButton", "wait 1.5");
		Assert.Equal("Game", Host.SceneName);
		Assert.Equal(0, Stage.getScore());
		Assert.Equal(StageManager.STAGE_SCENE.START_SCENE_WAIT, Stage.getScene());
	}

	[Fact]
	public void Results_LevelUpPopup_ShareAndReviewBonuses_ThenTitle()
	{
		StartBattle();
		// 199 points is one below level 1, which starts at 200 (see RulesTests), so the points
		// from this lost battle bring up the level-up popup.
		SaveLoad.MySystemData.setPoint(199);
		Run("debug on", "wait 0.1", "gui プレイヤー体力1");
		TapUntil(() => Open(UIEnum.UI_TYPE.RESULT_UI), 80);
		TapUntil(() => Commands.FindObject("ItemGetPopUp").activeInHierarchy);
		Assert.Equal(1, SaveLoad.MySystemData.getLv());
		int points = SaveLoad.MySystemData.getPoint();

		Run("tap ItemGetTwitter", "wait 1.2");
		Assert.Equal(points + 500, SaveLoad.MySystemData.getPoint());
		Run("tap ItemGetClose", "wait 1");
		TapUntil(() => Commands.FindObject("RetryButton").activeInHierarchy);

		Run("tap ReviewOpenButton");
		Assert.True(Commands.FindObject("ShareWindow").activeInHierarchy);
		Run("tap ReviewButton", "wait 1.2");
		Assert.NotEmpty(Host.OpenedUrls);
		Assert.True(SaveLoad.MySystemData.getPoint() > points + 500, "review bonus");

		Run("tap TitleButton", "wait 1.5");
		Assert.Equal("Title", Host.SceneName);
	}

	[Fact]
	public void Endless_PickerStartStage_RandomOpponentsAndCounter()
	{
		Run("load Title", "wait 1");
		// Endless best 12 and progress 1 are saved, then read back by a second Title load so the
		// menu offers endless start slots.
		SaveLoad.MySystemData.setHighScoreEndless(12);
		SaveLoad.setProgress(1);
		SaveLoad.SaveAll();
		Run("load Title", "wait 1");
		TapUntil(() => Commands.FindObject("TitleUI/StartButton").activeInHierarchy, 30);
		Run("tap TitleUI/StartButton", "wait 1", "tap EndlessButton", "tap DifficultyUI/StartButton", "wait 1");
		// Slot 1 starts endless mode at stage 10; one win moves the counter to 11.
		Run("tap EndlessWaku/1", "tap StartEndlessButton");
		WaitUntil(() => Host.SceneName == "Game", 10);
		Assert.Equal(StageManager.DIFFICULTY_TYPE.ENDLES, StageManager.GAME_DIFFICULTY);
		Assert.Equal(10, Stage.getnowStage());

		TapUntil(() => Stage.getScene() == StageManager.STAGE_SCENE.GAME_SCENE);
		Assert.Equal("10", Label("EndlessDestroyLabel"));
		Run("debug on", "wait 0.1");
		WinStage();
		TapUntil(() => Stage.getScene() == StageManager.STAGE_SCENE.GAME_SCENE, 60);
		Assert.Equal("11", Label("EndlessDestroyLabel"));
		Assert.Contains(CharacterManager.GetInstance().getNowEnemyAnime(), Enum.GetValues(typeof(animeBase.CharaAnimeName)).Cast<animeBase.CharaAnimeName>());
	}

	[Fact]
	public void Sound_EffectsShareThePool_BgmLoops_VolumesFromOptions()
	{
		Run("load Game", "wait 0.1");
		// Volumes are percentages. BGM 50 gives 0.6 × 0.5 = 0.3, and effects 40 give 0.7 × 0.4 =
		// 0.28 for the swing sound.
		SaveLoad.MySystemData.setbgm(50);
		SaveLoad.MySystemData.setse(40);
		TapUntil(() => Stage.getScene() == StageManager.STAGE_SCENE.GAME_SCENE);
		AudioSource[] bgm = SoundBgm.main.audios;
		Assert.True(bgm[0].isPlaying);
		Assert.Equal(0.6f * 0.5f, bgm[0].volume, 3);

		AudioSource[] pool = Host.Get<AudioSource[]>(SoundManager.main, "audioSources");
		Run("press 540 340");
		for (int f = 0; f < 300 && pool.Count(a => a.isPlaying) < 2; f++) Host.Step();
		Assert.True(pool.Count(a => a.isPlaying) >= 2, "overlapping effects on separate sources");
		AudioSource swing = pool.First(a => a.clip != null && a.clip.name == "swing");
		Assert.Equal(0.7f * 0.4f, swing.volume, 3);

		// A minute later the BGM is still playing at a position under 59.6 s, so it has looped
		// instead of stopping.
		Run("release", "wait 60");
		Assert.True(bgm.Any(a => a.isPlaying), "BGM still playing after its loop end");
		Assert.True(bgm.First(a => a.isPlaying).time < 59.6f);
	}

	[Fact]
	public void DebugPanel_SpecialPlayerLifeEnemyLifeAndReset()
	{
		StartBattle();
		Run("debug on", "wait 0.1");
		float sp = CharacterManager.GetInstance().getSP();
		Run("gui ゲージチャージ10%", "gui プレイヤー体力1", "gui てき体力1");
		Assert.Equal(sp + 0.1f, CharacterManager.GetInstance().getSP(), 3);
		Assert.Equal(1, CharacterManager.GetInstance().getPlayerLife());
		Assert.Equal(1, Enemy.getLife());

		StageManager before = Stage;
		// The reset creates a new StageManager and puts player life back to 100.
		Run("gui リセット", "wait 0.1");
		Assert.NotSame(before, Stage);
		Assert.Equal(100, CharacterManager.GetInstance().getPlayerLife());
	}
}
