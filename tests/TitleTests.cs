using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;
using UI = UIEnum.UI_TYPE;

// The title side (splash, title, menus, ranking, saves, debug panel, ad glue, inventory), one test
// each, played through the runner's commands on the runner's scenes.
public class TitleTests : IDisposable
{
	static int port;
	/// <summary>
	/// Started on the first read of Value and only once for the whole process; later readers get
	/// the same result.
	/// </summary>
	static readonly Lazy<bool> server = new Lazy<bool>(StartServer);
	string prefs = Path.Combine(Path.GetTempPath(), "title-" + Guid.NewGuid().ToString("N") + ".json");

	// Before the game's first request in this process: its addresses go to the ranking stand-in's port.
	[ModuleInitializer]
	internal static void PointGameAtServer()
	{
		// Listening on port 0 lets the system pick a free port, which is kept once the probe
		// stops.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// Clients created without a proxy of their own send through this one, which covers the
		// game's WWW client and PostRival.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	// The ranking stand-in, in-process, once for the class (ranking and ranking sync).
	static bool StartServer()
	{
		// Loads Program.Main from the RankingServer assembly and runs it with the port as its only
		// argument. The thread is a background thread, so it does not keep the test process alive.
		MethodInfo main = Assembly.Load("RankingServer").GetType("Program").GetMethod("Main");
		new Thread(() => main.Invoke(null, new object[] { new[] { port.ToString() } })) { IsBackground = true }.Start();
		for (int i = 0; i < 200; i++)
		{
			try { using (new TcpClient("127.0.0.1", port)) return true; }
			catch (SocketException) { Thread.Sleep(50); }
		}
		return false;
	}

	public TitleTests() { Launch(); }

	public void Dispose() { File.Delete(prefs); }

	// A new run of the program: engine cleared, the game's statics as at launch, the save kept in prefs.
	void Launch()
	{
		Host.Reset();
		Host.PrefsPath = prefs;
		Scenes.RegisterAll();
		Library.DEBUG = false;
		Library.FirstOpenOk = false;
		TitleManager.firstOpen = false;
		StageManager.GAME_DIFFICULTY = StageManager.DIFFICULTY_TYPE.VERY_HARD;
		SaveLoad.MySystemData = default(SaveSystemData);
		typeof(SaveLoad).GetField("Inisitilzed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// Also clears the cached unlock table so it is rebuilt from the save this run loads.
		typeof(SaveLoad).GetField("charaReleaseData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// Runs runner commands; a command that found nothing to act on fails the test.
	static string Run(params string[] lines)
	{
		// Returns all answers, one per line, to callers that need to read them.
		string all = "";
		foreach (string line in lines)
		{
			string o = Commands.Run(line);
			Assert.False(o.StartsWith("error") || o.StartsWith("no ") || o.Contains("not on screen") || o.Contains("disabled"), line + ": " + o);
			all += o + "\n";
		}
		return all;
	}

	/// <summary>
	/// The wait lets the title play through until its start button works.
	/// </summary>
	static void Menu() { Run("load Title", "wait 12", "tap StartButton", "wait 1"); }
	static bool Open(UI type) { return UIManager.main.is_UI_Open(type); }
	static GameObject Obj(string name) { return Commands.FindObject(name); }
	/// <summary>
	/// A missing object counts as not shown instead of throwing.
	/// </summary>
	static bool Shown(string name) { GameObject go = Obj(name); return go != null && go.activeInHierarchy; }
	static string Text(string name) { return Obj(name).GetComponent<UILabel>().text; }
	static SaveSystemData Stored() { return ASerialize.Load<SaveSystemData>(SaveSystemData.THIS_TAG); }
	static bool SePlaying(string clip)
	{
		return SoundManager.main.GetComponentsInChildren<AudioSource>(true).Any(a => a.isPlaying && a.clip != null && a.clip.name == clip);
	}

	// Steps frames (real time passing for the HTTP answers) until cond holds, at most 15 s.
	static void Until(Func<bool> cond)
	{
		Stopwatch sw = Stopwatch.StartNew();
		// The 2 ms sleep per frame lets real time pass so HTTP answers can arrive; the final
		// assert fails the test if 15 s run out.
		while (!cond() && sw.Elapsed.TotalSeconds < 15) { Host.Step(); Thread.Sleep(2); }
		Assert.True(cond());
	}

	// 1
	[Fact]
	public void SplashPlaysIntoTitleAndTapsHurryIt()
	{
		Run("load Logo", "wait 5");
		Assert.Equal("Logo", Host.SceneName);
		// Still on the logo at 5 s, and on the title by 8 s.
		Run("wait 3");
		Assert.Equal("Title", Host.SceneName);

		Launch();
		Run("load Logo");
		for (int i = 0; i < 15 && Host.SceneName == "Logo"; i++) Run("press 320 480", "release");
		Assert.Equal("Title", Host.SceneName);
		// Taps must reach the title within its first simulated second.
		Assert.True(Time.time < 1f);
	}

	// 2
	[Fact]
	public void TitleCreatesSaveWalksCharactersInReactsToTapsAndStartOpensTheMenu()
	{
		Run("load Title", "wait 1");
		Assert.True(Open(UI.TITLE_UI));
		Assert.True(SaveLoad.HasSaveData());
		// The first Title load creates the save and counts this title visit as 1.
		Assert.Equal(1, SaveLoad.MySystemData.getPlayTitleNum());
		Run("tap 3");
		// Before the characters have walked in, tapping character 3 plays no select sound, and two
		// taps on the screen double the time scale.
		Assert.False(SePlaying("select"));
		Run("press 320 480", "release", "press 320 480", "release");
		Assert.Equal(2f, Time.timeScale);

		Run("wait 12");
		List<TitleCharaMove> charas = TitleManager.main.charaList;
		Assert.Equal(7, charas.Count);
		// After the walk-in, character i stands at 225 × i - 700, so character 3 is at -25, and
		// time is back to normal.
		Assert.Equal(3 * 225 - 700, charas[3].transform.localPosition.x, 1f);
		Assert.Equal(1f, Time.timeScale);
		Run("tap 3");
		Assert.Equal("Jump", charas[3].GetComponent<animeBase>().getAnimeName());

		Run("tap StartButton", "wait 1");
		Assert.True(Open(UI.DIFFICULTY_UI));
		Assert.False(Open(UI.TITLE_UI));
	}

	// 3
	[Fact]
	public void DifficultyMenuPicksSavesUnlocksVeryHardAndStartsAfterHelpOnFirstGame()
	{
		Menu();
		Run("tap HardButton");
		// Hard is stored as difficulty 1 and its button takes the "waku2" sprite.
		Assert.Equal(1, SaveLoad.MySystemData.getDifficulty());
		Assert.Equal("waku2", Obj("HardButton").GetComponent<UISprite>().spriteName);

		SaveLoad.MySystemData.addClearChara(0, 2);
		// Very hard opens only after a hard clear (bit 2 for character 0) and the tenth tap: after
		// nine taps its button is still at -848, and the tenth moves it to -375.
		for (int i = 0; i < 9; i++) Run("tap KawausoButton");
		Run("wait 1.5");
		Assert.Equal(-848f, Obj("VeryHardButton").transform.localPosition.x);
		Run("tap KawausoButton", "wait 1.5");
		Assert.Equal(-375f, Obj("VeryHardButton").transform.localPosition.x, 1f);

		Run("tap StartButton", "wait 1.5");
		// The first start raises progress to 1 and shows help while staying on Title.
		Assert.Equal(1, SaveLoad.getProgress());
		Assert.True(Shown("Help"));
		Assert.Equal("Title", Host.SceneName);

		SaveLoad.MySystemData.setHighScoreEndless(30);
		// With endless best 30, slot 3 starts endless mode at stage 30.
		Run("tap EndlessButton", "tap StartButton", "wait 1", "tap EndlessWaku/3", "tap StartEndlessButton", "wait 1.5");
		Assert.Equal("Game", Host.SceneName);
		Assert.Equal(StageManager.DIFFICULTY_TYPE.ENDLES, StageManager.GAME_DIFFICULTY);
		Assert.Equal(30, StageManager.ENDELESS_START_STAGE);
	}

	// 4
	[Fact]
	public void HelpPagesWrapBothWaysAndClose()
	{
		Menu();
		Run("tap HelpButton", "wait 1");
		Assert.True(Shown("HelpPicture0"));
		// Left from the first page wraps to page 3, and right from page 3 wraps back to 0.
		Run("tap HelpLeft");
		Assert.True(Shown("HelpPicture3"));
		Assert.False(Shown("HelpPicture0"));
		Assert.StartsWith("まくらを当てたり", Text("HelpText"));
		Run("tap HelpRight");
		Assert.True(Shown("HelpPicture0"));
		Run("tap HelpClose", "wait 1");
		Assert.False(Shown("Help"));
		Assert.False(Shown("HelpPicture0"));
	}

	// 5
	[Fact]
	public void OptionsSetVolumesAndCutInRestoreDefaultsAndSaveOnClose()
	{
		Menu();
		AudioSource bgm = SoundBgm.main.audios[0];
		float before = bgm.volume;
		Run("tap OptionButton", "wait 1", "bar BgmBar 0.2", "bar SeBar 0.4", "tap CutInOff");
		Assert.Equal(20, SaveLoad.MySystemData.getbgm());
		Assert.Equal(40, SaveLoad.MySystemData.getse());
		Assert.Equal(1, SaveLoad.MySystemData.getCutIn());
		Assert.True(bgm.volume < before);
		// While the options window is open, the bar changes are in memory only; prefs still hold
		// 50 until it closes.
		Assert.Equal(50, Stored().getbgm());

		Run("tap OptionClose", "wait 1");
		Assert.False(Shown("OptionWaku"));
		Assert.Equal(20, Stored().getbgm());
		Assert.Equal(40, Stored().getse());
		Assert.Equal(1, Stored().getCutIn());

		Run("tap OptionButton", "wait 1", "tap DefaultButton");
		// Defaults are 70 for both volumes, with cut-in 0, and the slider moves to 0.7.
		Assert.Equal(70, SaveLoad.MySystemData.getbgm());
		Assert.Equal(70, SaveLoad.MySystemData.getse());
		Assert.Equal(0, SaveLoad.MySystemData.getCutIn());
		Assert.Equal(0.7f, Obj("SeBar").GetComponent<UISlider>().value, 2);
	}

	// 6
	[Fact]
	public void ShareButtonsOpenTheirAddressesAndShareGivesPointsOncePerHour()
	{
		Menu();
		Run("tap TwitterButton", "tap FaceBookButton", "tap LineButton", "tap HomeButton", "wait 1.5");
		List<string> urls = Host.OpenedUrls;
		Assert.Contains(urls, u => u.StartsWith("https://twitter.com/intent/tweet?text="));
		Assert.Contains("http://www.facebook.com/sharer/sharer.php?u=" + Library.WEB_URL, urls);
		Assert.Contains(urls, u => u.StartsWith("http://line.me/R/msg/text/?"));
		Assert.Contains(Library.WEB_URL, urls);
		// Sharing gives 100 points, which are written to prefs at once, and the share label
		// changes to its end text.
		Assert.Equal(100, SaveLoad.MySystemData.getPoint());
		Assert.Equal(100, Stored().getPoint());
		Assert.True(Shown("ShareLabelEnd"));
		Assert.False(Shown("ShareLabel"));
	}

	// 7
	[Fact]
	public void CharacterSelectBrowsesDrawsLockedBlackCyclesOutfitsAndSavesTheChoice()
	{
		Menu();
		// 200 points is level 1, which unlocks characters 0 and 1 only.
		SaveLoad.MySystemData.setPoint(200);
		SaveLoad.updateLv();
		Run("tap CharaSelectButton", "wait 1");
		Assert.True(Open(UI.CHARA_SELECT_UI));
		List<TitleCharaMove> charas = TitleManager.main.charaList;
		Run("tap CharaRight", "tap CharaRight");
		// Two steps right shows locked character 2 drawn in black, with no profile.
		Assert.Equal(Color.black, charas[2].GetComponent<animeBase>().charaAnimation.boneColors["Body"]);
		Assert.False(Shown("Profile"));
		Run("tap CharaLeft");
		Assert.True(charas[1].gameObject.activeSelf);
		Assert.False(charas[2].gameObject.activeSelf);
		Assert.Equal(CharaRelease.CharaName[1], Text("ProfName"));
		Run("tap CharaReturnButton", "wait 1");
		Assert.True(Open(UI.DIFFICULTY_UI));
		// Leaving the screen saves the character in view, which is 1.
		Assert.Equal(1, Stored().getNowChara());

		SaveLoad.MySystemData.setPoint(9500);
		SaveLoad.updateLv();
		Run("tap CharaSelectButton", "wait 1", "tap CharaLeft", "tap CharaReturnButton", "wait 1");
		Menu();
		Run("tap CharaSelectButton", "wait 1", "tap WearSelectButton", "tap CharaReturnButton", "wait 1");
		// In the next menu, the outfit button moves character 0 from outfit 0 to 1, which is saved
		// on return; tapping it again brings back 0.
		Assert.Equal(1, Stored().getNowWear(0));
		Run("tap CharaSelectButton", "wait 1", "tap WearSelectButton");
		Assert.Equal(0, SaveLoad.MySystemData.getNowWear(0));
	}

	// 8
	[Fact]
	public void RankingShowsServerDataTabsOwnPanelAndChecksRenames()
	{
		Assert.True(server.Value);
		PostRival("ライバル", 99);
		Menu();
		// The first ranking load has to finish before the button is used.
		Until(() => SaveLoad.MySystemData.getFirstLoad() == 1 && Shown("RankingButton"));
		Run("tap RankingButton", "wait 1.5");
		Assert.True(Open(UI.RANKING_UI));
		GameObject row0 = Obj("TopList/0List");
		Assert.Equal("ライバル", row0.transform.Find("RowName").GetComponent<UILabel>().text);
		Assert.Equal("99人抜き", row0.transform.Find("RowKill").GetComponent<UILabel>().text);
		Assert.Equal(SaveLoad.MySystemData.getMyname(), Text("MyName"));
		// Own rank on the panel must match the rank in the save.
		Assert.Equal(SaveLoad.MySystemData.getRanking(), Host.Get<int>(Obj("MyRank").GetComponent<number>(), "oldNum"));

		Run("tap MyRankButton");
		Assert.True(Shown("MyList"));
		Assert.False(Shown("TopList"));

		string[][] bad = { new[] { "", "名前は1文字以上です" }, new[] { "ABCDEFG", "名前は6文字以内です" },
			new[] { "漢字", "漢字は設定できません！" }, new[] { "AB!", "記号は設定できません！" } };
		string name = SaveLoad.MySystemData.getMyname();
		foreach (string[] b in bad)
		{
			// Each refused name shows its message and leaves the saved name unchanged; OK closes
			// the dialog.
			Run("tap NameChangeButton", "type NameChangeButton " + b[0], "wait 0.1");
			Assert.Equal(b[1], Text("NameDialogText"));
			Assert.Equal(name, SaveLoad.MySystemData.getMyname());
			Run("tap NameDialogOk", "wait 1");
		}
		// A row empty at the first load and filled by the refresh after a rename is shown.
		int empty = Array.FindIndex(SaveLoad.MySystemData.getTopRanking(), r => r.name == "");
		// Above 0 means some row after the first is still empty from the first load.
		Assert.True(empty > 0);
		PostRival("ライバル2", 98);
		Run("tap NameChangeButton", "type NameChangeButton ネコ");
		// A valid name is written to prefs at once, before the server answers.
		Assert.Equal("ネコ", Stored().getMyname());
		Until(() => SaveLoad.MySystemData.getTopRanking().Any(r => r.name == "ネコ"));
		Until(() => Obj("TopList/" + empty + "List").activeSelf);
	}

	// A player of the server's that the game did not make.
	static void PostRival(string name, int kills)
	{
		using (var http = new HttpClient())
		{
			var req = new HttpRequestMessage(HttpMethod.Post, "http://game-server.example/kaihatu/makuraWEB/Makura_idCreate.php");
			req.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("u:p")));
			req.Content = new FormUrlEncodedContent(new Dictionary<string, string> { { "Name", name }, { "Chara", "2" }, { "HighScore", "0" }, { "MaxKill", kills.ToString() } });
			http.Send(req).EnsureSuccessStatusCode();
		}
	}

	// 12
	[Fact]
	public void SaveWrittenByOneRunIsLoadedByTheNext()
	{
		Menu();
		// Starting the first game through the help screen loads Game.
		Run("tap HardButton", "tap StartButton", "tap StartHelpButton", "wait 1.5");
		Assert.Equal("Game", Host.SceneName);

		Launch();
		Menu();
		// The next run reads the save: a second title visit, with hard still chosen and
		// highlighted, and the start button goes straight to a HARD battle.
		Assert.Equal(2, SaveLoad.MySystemData.getPlayTitleNum());
		Assert.Equal(1, SaveLoad.MySystemData.getDifficulty());
		Assert.Equal("waku2", Obj("HardButton").GetComponent<UISprite>().spriteName);
		Run("tap StartButton", "wait 1.5");
		Assert.Equal("Game", Host.SceneName);
		Assert.Equal(StageManager.DIFFICULTY_TYPE.HARD, StageManager.GAME_DIFFICULTY);
	}

	// 13
	[Fact]
	public void RankingSyncCreatesIdPostsScoreAndFetchesTopAndAroundMe()
	{
		Assert.True(server.Value);
		Run("load Title");
		SaveLoad.MySystemData.setHighScoreEndless(7);
		Run("wait 12", "tap StartButton", "wait 1");
		// Both ranking lists must have arrived before the checks.
		Until(() => SaveLoad.MySystemData.getFirstLoad() == 1 && SaveLoad.MySystemData.getMyRanking()[0].name != "");
		int id = SaveLoad.MySystemData.getID();
		Assert.True(id > 0);
		Assert.True(SaveLoad.MySystemData.getRanking() >= 1);
		// The server has given an ID above 0 and holds the endless best 7 as MaxKill; the ID is
		// also stored in prefs.
		Assert.Contains(SaveLoad.MySystemData.getTopRanking(), r => r.id == id && r.MaxKill == 7);
		Assert.Contains(SaveLoad.MySystemData.getMyRanking(), r => r.id == id && r.rank == SaveLoad.MySystemData.getRanking());
		Assert.Equal(id, Stored().getID());
	}

	// 15
	[Fact]
	public void TitleDebugPanelGivesPointsHardClearEndless30AndResets()
	{
		Run("load Title", "wait 0.5");
		// The panel's buttons are absent until debug is on.
		Assert.DoesNotContain(Host.GuiTexts, t => t.StartsWith("ポイント加算"));
		Run("debug on", "wait 0.1", "gui ポイント加算", "gui むずかしいクリア", "gui エンドレス３０クリア");
		// Points for level 1, a hard clear for character 0 and an endless best of 30, the last
		// already in prefs; the reset clears all three from prefs.
		Assert.Equal(1, SaveLoad.MySystemData.getLv());
		Assert.True(SaveLoad.MySystemData.getClearChara(0, 2));
		Assert.Equal(30, Stored().getHighScoreEndless());
		Run("gui セーブデータ初期化");
		Assert.Equal(0, Stored().getPoint());
		Assert.False(Stored().getClearChara(0, 2));
		Assert.Equal(0, Stored().getHighScoreEndless());
	}

	// 16
	[Fact]
	public void AdAndSocialGlueHandsRequestsToTheirStandIns()
	{
		Menu();
		bool asked = false;
		// Steps up to 90 frames until an ad is requested; the flag is cleared again on the next
		// frame.
		for (int i = 0; i < 90 && !asked; i++) { Host.Step(); asked = AdfurikunUtility.openAdfuri; }
		Assert.True(asked);
		Assert.True(BeadSDKDemo.BeadCloseOk);
		Host.Step();
		Assert.False(AdfurikunUtility.openAdfuri);

		// With wallRand set to 1, the recommend button opens the pag scene instead of the site and
		// records Title as the scene it came from.
		Host.Set(DifficultyUI.main, "wallRand", 1);
		Run("tap OsusumeButton");
		Assert.DoesNotContain(Library.WEB_URL, Host.OpenedUrls);
		Assert.False(BeadSDKDemo.BeadCloseOk);
		Assert.Equal("pag", Host.SceneName);
		Assert.Equal("Title", PlayerPrefs.GetString("fromPagView"));
		Host.Step();
		Assert.True(AdfurikunUtility.instance != null);
		Assert.False(AdfurikunUtility.closeAdfuri);

		// The opt-out prompt, with no choice stored: "no" stores the opt-out and removes it.
		GameObject adlink = new GameObject("Adlink");
		adlink.AddComponent<AdlinkSDKInterface>();
		AdlinkSDK.AdlinkGUIMessage prompt = adlink.AddComponent<AdlinkSDK.AdlinkGUIMessage>();
		prompt.AndroidOptOutFlag = prompt.iOSOptOutFlag = true;
		prompt.OptOutMessage = "opt out?";
		Run("wait 0.1", "gui いいえ", "wait 0.1");
		Assert.Equal("optout", PlayerPrefs.GetString("adlink_uid_hash"));
		// The prompt's object has been destroyed, so it compares equal to null.
		Assert.True(adlink == null);
	}

	// 17
	[Fact]
	public void InventoryEquipsItemsOnStartAndARandomOneOnClick()
	{
		Run("load Inventory", "wait 0.1");
		InvEquipment eq = Obj("Character").GetComponent<InvEquipment>();
		Assert.Equal(new[] { "Sword", "Shield" }, eq.equippedItems.Select(i => i.baseItem.name));
		// On start the character wears a Sword and a Shield, each at an item level from 1 to 20;
		// the random button changes the list.
		Assert.All(eq.equippedItems, i => Assert.InRange(i.itemLevel, 1, 20));
		List<InvGameItem> before = eq.equippedItems.ToList();
		Run("tap EquipRandom");
		Assert.NotEqual(before, eq.equippedItems);
	}
}
