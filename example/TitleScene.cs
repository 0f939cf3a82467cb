/*
 * Builds the Title scene in code: a main camera, a UI Root holding the UI camera, the STAR_MOVE
 * path, the help pictures and TitleManager. It then adds the fader, the animation database and the
 * UIManager with four screen prefabs, then the service objects and an Ads group. As in the Game
 * scene, each builder creates objects through SceneKit and assigns private serialized fields by
 * name with SceneKit.Add or SceneKit.Set. It returns a prefab wherever a manager or screen needs
 * an original to copy. The strings name the fields as they stand, such as FaceBockButton and
 * startEndelessButton, so a renamed field needs its string changed here too.
 */
using UnityEngine;

/// <summary>
/// The Title scene: camera with the character background colour, TitleManager with its character
/// prefabs and help pictures, the fader, the UIManager with the title's four screen prefabs
/// (title, difficulty menu, character select, ranking), the ranking client, the social and ad
/// glue and the title debug panel.
/// </summary>
public static class TitleScene
{
	public static void Build()
	{
		// There are two cameras: the main one with the character background colour, and the UI
		// camera under UI Root. Only the UI camera is handed to the UIManager.
		Camera cam = SceneKit.CameraObj("Main Camera");
		cam.gameObject.AddComponent<backCharaColor>();
		GameObject root = SceneKit.Obj("UI Root");
		Camera uiCam = SceneKit.CameraObj("UICamera", root);

		// STAR_MOVE: the opening logo's star path.
		SceneKit.Path(root, "STAR_MOVE", new Vector3(-200, 0, 0), new Vector3(0, 150, 0), new Vector3(200, 0, 0), new Vector3(0, -50, 0));

		// Help pictures, one per help page.
		GameObject[] helps = new GameObject[4];
		for (int i = 0; i < helps.Length; i++)
		{
			helps[i] = SceneKit.Sprite(root, "HelpPicture" + i, "help" + i).gameObject;
			// Each page picture starts hidden; TitleManager gets all four as helpObj.
			helps[i].SetActive(false);
		}

		GameObject managerObj = SceneKit.Obj("TitleManager", root);
		// Two anchor objects under UI Root, at (-150,-200) and (200,-250), passed to TitleManager
		// as Transforms next to the two character prefabs.
		GameObject diffBase = SceneKit.Obj("DifficultyCharaBase", root, -150, -200);
		GameObject kawausoBase = SceneKit.Obj("KawausoBase", root, 200, -250);
		// Both character prefabs come from TitleChara. The sound prefabs use the same field names
		// StageManager gets in the Game scene.
		SceneKit.Add<TitleManager>(managerObj,
			"originalChara", TitleChara("TitleChara"),
			"difficultyCharaBase", diffBase.transform,
			"originalKawauso", TitleChara("Kawauso"),
			"kawausoBase", kawausoBase.transform,
			"helpObj", helps,
			"bgmObj", SceneKit.SoundBgmPrefab(),
			"seObj", SceneKit.SoundManagerPrefab());

		// The fader and the animation database sit under UI Root here, while the Game scene gives
		// them no parent.
		SceneKit.Fead(root);
		SceneKit.AnimeDataBaseObj(root);
		// The UIManager takes the UI camera and the four screen prefabs; each builder sets its own
		// UI_TYPE.
		SceneKit.UIManagerObj(root, uiCam,
			TitleScreen(),
			DifficultyScreen(),
			CharaSelectScreen(),
			RankingScreen());

		SceneKit.Obj("WebApi").AddComponent<WebApi>();
		SceneKit.Obj("TwitterMove").AddComponent<TwitterMove>();
		SceneKit.Obj("FaceBookMove").AddComponent<FaceBookMove>();
		SceneKit.Obj("DebugTitle").AddComponent<DebugTitle>();

		// Ad glue (the SDKs behind them are stand-ins showing nothing).
		GameObject ads = SceneKit.Obj("Ads");
		// Given empty banner and interstitial arrays, so the utility holds no ad objects. The Game
		// scene builds the observer and player objects again but not this utility.
		SceneKit.Add<AdfurikunUtility>(SceneKit.Obj("AdfurikunUtility", ads),
			"bannerAd", new AdfurikunBannerAd[0], "intersAd", new AdfurikunIntersAd[0]);
		SceneKit.Obj("GameFeatObserver", ads).AddComponent<GameFeatObserver>();
		SceneKit.Obj("appCPlayer", ads).AddComponent<appCPlayer>();
		SceneKit.Obj("AppVadorPlay", ads).AddComponent<AppVadorPlay>();
		SceneKit.Obj("adMobStart", ads).AddComponent<adMobStart>();
		SceneKit.Obj("BeadSDKDemo", ads).AddComponent<BeadSDKDemo>();
	}

	/// <summary>A title character prefab: bone animation (animeBase) and TitleCharaMove.</summary>
	static TitleCharaMove TitleChara(string name)
	{
		GameObject go = SceneKit.Obj(name);
		SceneKit.AnimeChara(go);
		TitleCharaMove move = go.AddComponent<TitleCharaMove>();
		return SceneKit.Prefab(move);
	}

	// ---------------------------------------------------------------- TITLE_UI

	/// <summary>Title screen: Start button, seven character tap areas named 0..6, the opening logo.</summary>
	static TitleUI TitleScreen()
	{
		TitleUI ui = SceneKit.Screen<TitleUI>("TitleUI", UIEnum.UI_TYPE.TITLE_UI);
		GameObject go = ui.gameObject;
		UIButton start = SceneKit.Button(go, "StartButton", spriteName: "start");
		UIButton[] charas = new UIButton[7];
		for (int i = 0; i < charas.Length; i++)
		{
			// Seven tap areas named '0' to '6', so 'tap 3' picks the fourth. They reach TitleUI as
			// buttons in that order.
			charas[i] = SceneKit.Button(go, i.ToString());
		}
		SceneKit.Set(ui, "StartButton", start, "buttons", charas);

		// Opening logo.
		GameObject logo = SceneKit.Obj("Logo", go, 0, 250);
		GameObject star = SceneKit.Sprite(logo, "Star", "star").gameObject;
		UISprite kidou = SceneKit.Sprite(logo, "Kidou", "kidou");
		GameObject project = SceneKit.Sprite(logo, "LogoProject", "project").gameObject;
		UISprite[] stars = new UISprite[3];
		// Three star sprites under the project sprite, handed over as project_stars.
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i] = SceneKit.Sprite(project, "ProjectStar" + i, "star");
		}
		GameObject cap = SceneKit.Sprite(logo, "Cap", "cap").gameObject;
		// LogoParts is an empty holder passed as logoPartu.
		GameObject partu = SceneKit.Obj("LogoParts", logo);
		UISprite white = SceneKit.Sprite(logo, "LogoWhite", "white");
		GameObject after = SceneKit.Sprite(logo, "LogoAfter", "title_logo").gameObject;
		SceneKit.Add<LogoMove>(logo,
			"starObj", star,
			"KidouObj", kidou,
			"LogoProject", project,
			"project_stars", stars,
			"capObj", cap,
			"logoPartu", partu,
			"LogoWhite", white,
			"logoAfter", after);
		return SceneKit.Prefab(ui);
	}

	// ---------------------------------------------------------------- DIFFICULTY_UI

	static DifficultyUI DifficultyScreen()
	{
		DifficultyUI ui = SceneKit.Screen<DifficultyUI>("DifficultyUI", UIEnum.UI_TYPE.DIFFICULTY_UI);
		GameObject go = ui.gameObject;
		// TopAnchor is an empty object handed to the screen as topAnchor.
		GameObject top = SceneKit.Obj("TopAnchor", go);

		// Points and next level.
		GameObject recode = SceneKit.Obj("Recode", go, 0, 400);
		// The points panel sits 400 up and holds two number readouts, AllPoint and NextPoint,
		// wired to DifficuktyRecode.
		SceneKit.Add<DifficuktyRecode>(recode,
			"AllPointNumber", SceneKit.Number(recode, "AllPoint", 6),
			"nextPointNumber", SceneKit.Number(recode, "NextPoint", 6));

		UIButton help = SceneKit.Button(go, "HelpButton");
		UIButton ranking = SceneKit.Button(go, "RankingButton");
		UIButton osusume = SceneKit.Button(go, "OsusumeButton");
		UIButton option = SceneKit.Button(go, "OptionButton");
		// The four mode buttons share the 'waku1' frame sprite.
		UIButton normal = SceneKit.Button(go, "NormalButton", spriteName: "waku1");
		UIButton hard = SceneKit.Button(go, "HardButton", spriteName: "waku1");
		UIButton endless = SceneKit.Button(go, "EndlessButton", spriteName: "waku1");
		UIButton veryHard = SceneKit.Button(go, "VeryHardButton", spriteName: "waku1");
		UIButton start = SceneKit.Button(go, "StartButton");
		UIButton home = SceneKit.Button(go, "HomeButton");
		UIButton chara = SceneKit.Button(go, "CharaButton");
		UIButton twitter = SceneKit.Button(go, "TwitterButton");
		UIButton facebook = SceneKit.Button(go, "FaceBookButton");
		UIButton line = SceneKit.Button(go, "LineButton");
		UIButton charaSelect = SceneKit.Button(go, "CharaSelectButton");
		// The character-select icon and the 'new' badge are children of CharaSelectButton, so they
		// move, scale and hide with it.
		GameObject charaSelectIcon = SceneKit.Sprite(charaSelect.gameObject, "CharaSelectIcon", "chara_icon").gameObject;
		UIButton kawauso = SceneKit.Button(go, "KawausoButton");
		GameObject newIcon = SceneKit.Sprite(charaSelect.gameObject, "NewIcon", "new").gameObject;
		UILabel share = SceneKit.Label(go, "ShareLabel", "シェアで100ポイント");
		UILabel shareEnd = SceneKit.Label(go, "ShareLabelEnd", "シェアありがとう");

		// Help panel: four pages, left/right, close, and the start button for the very first game.
		GameObject helpGo = SceneKit.Obj("Help", go);
		GameObject helpWaku = SceneKit.Obj("HelpWaku", helpGo);
		// The start button for a first game lives inside the help frame, yet it is wired to the
		// screen as startHelpButton, not to the help panel.
		UIButton startHelp = SceneKit.Button(helpWaku, "StartHelpButton");
		DifficuktyHelp helpPanel = SceneKit.Add<DifficuktyHelp>(helpGo,
			"optionWaku", helpWaku,
			"closeButton", SceneKit.Button(helpWaku, "HelpClose"),
			"LeftButton", SceneKit.Button(helpWaku, "HelpLeft"),
			"RightButton", SceneKit.Button(helpWaku, "HelpRight"),
			"labelHelp", SceneKit.Label(helpWaku, "HelpText"),
			"pointmaruObj", SceneKit.PointMaru(helpWaku, "HelpPages", 4));

		// Endless stage picker: stage buttons named by number (stage n starts at opponent n*10).
		GameObject endGo = SceneKit.Obj("Endless", go);
		GameObject endWaku = SceneKit.Obj("EndlessWaku", endGo);
		UIButton startEndless = SceneKit.Button(endWaku, "StartEndlessButton");
		// Ten stage buttons named '0' to '9'. The page dots are sized from the same stages.Length,
		// so the two counts stay equal.
		UIButton[] stages = new UIButton[10];
		for (int i = 0; i < stages.Length; i++)
		{
			stages[i] = SceneKit.Button(endWaku, i.ToString());
		}
		DifficuktyEndless endPanel = SceneKit.Add<DifficuktyEndless>(endGo,
			"optionWaku", endWaku,
			"closeButton", SceneKit.Button(endWaku, "EndlessClose"),
			"stageButtons", stages,
			"pointmaruObj", SceneKit.PointMaru(endWaku, "EndlessPages", stages.Length));

		// All top-level buttons, both panels and the options prefab go to DifficultyUI in this one
		// call.
		SceneKit.Set(ui,
			"HelpButton", help,
			"RankingButton", ranking,
			"OsusumeButton", osusume,
			"OptionButton", option,
			"normalButton", normal,
			"hardButton", hard,
			"endlessButton", endless,
			"very_hardButton", veryHard,
			"startButton", start,
			"startHelpButton", startHelp,
			"startEndelessButton", startEndless,
			"HomeButton", home,
			"charaButton", chara,
			"TwitterButton", twitter,
			"FaceBockButton", facebook,
			"LineButton", line,
			"CharaSelectButton", charaSelect,
			"CharaSelectButtonIcon", charaSelectIcon,
			"KawausoButton", kawauso,
			"optionObjOriginal", OptionPanel(),
			"topAnchor", top,
			"helpObj", helpPanel,
			"endlessObj", endPanel,
			"NewIcon", newIcon,
			"ShareLabel", share,
			"ShareLabelEnd", shareEnd);
		return SceneKit.Prefab(ui);
	}

	/// <summary>The options panel prefab (the difficulty menu makes its own copy).</summary>
	static DifficuktyOption OptionPanel()
	{
		// The component is added before its children so the bars below can be given it as their
		// target.
		GameObject go = SceneKit.Obj("Option");
		DifficuktyOption opt = go.AddComponent<DifficuktyOption>();
		GameObject waku = SceneKit.Obj("OptionWaku", go);
		UIButton on = SceneKit.Button(waku, "CutInOn", spriteName: "opson");
		UIButton off = SceneKit.Button(waku, "CutInOff", spriteName: "opsoff");
		SceneKit.Set(opt,
			"optionWaku", waku,
			"closeButton", SceneKit.Button(waku, "OptionClose"),
			"BgmBar", SceneKit.Bar<UIScrollBar>(waku, "BgmBar", opt, "bgmChange"),
			"SeBar", SceneKit.Bar<UIScrollBar>(waku, "SeBar", opt, "seChange"),
			"firstSettingButton", SceneKit.Button(waku, "DefaultButton"),
			"CutInOn", on,
			"CutinOnSprite", on.GetComponent<UISprite>(),
			"CutInOnLabel", SceneKit.Label(on.gameObject, "CutInOnLabel", "ON"),
			"CutInOff", off,
			"CutinOffSprite", off.GetComponent<UISprite>(),
			"CutInOffLabel", SceneKit.Label(off.gameObject, "CutInOffLabel", "OFF"));
		return SceneKit.Prefab(opt);
	}

	// ---------------------------------------------------------------- CHARA_SELECT_UI

	static CharaChangeUI CharaSelectScreen()
	{
		CharaChangeUI ui = SceneKit.Screen<CharaChangeUI>("CharaChangeUI", UIEnum.UI_TYPE.CHARA_SELECT_UI);
		GameObject go = ui.gameObject;
		// WearBase holds the wear button, its icon and two 'koma' pops; seven more pops sit on the
		// screen object itself.
		GameObject wear = SceneKit.Obj("WearBase", go);
		UIButton wearButton = SceneKit.Button(wear, "WearSelectButton");
		GameObject wearIcon = SceneKit.Sprite(wearButton.gameObject, "WearSelectIcon", "wear").gameObject;
		UISprite[] wearPop = new UISprite[2];
		for (int i = 0; i < wearPop.Length; i++) wearPop[i] = SceneKit.Sprite(wear, "WearPop" + i, "koma");
		UISprite[] underPop = new UISprite[7];
		for (int i = 0; i < underPop.Length; i++) underPop[i] = SceneKit.Sprite(go, "CharaPop" + i, "koma");
		// Seven portraits, one per pop index, each a textuerMove over its own UITexture.
		textuerMove[] portraits = new textuerMove[7];
		for (int i = 0; i < portraits.Length; i++)
		{
			GameObject p = SceneKit.Obj("Portrait" + i, go);
			portraits[i] = SceneKit.Add<textuerMove>(p, "TextureObj", SceneKit.Texture(p, "PortraitTexture" + i));
		}
		UISprite[] clear = new UISprite[3];
		GameObject[] clearS = new GameObject[3];
		// Three clear icons, 'clear0' to 'clear2', each with a 'clearS' child.
		for (int i = 0; i < 3; i++)
		{
			clear[i] = SceneKit.Sprite(go, "ClearIcon" + i, "clear" + i);
			clearS[i] = SceneKit.Sprite(clear[i].gameObject, "ClearIconS" + i, "clearS").gameObject;
		}
		ViewLabels prof = SceneKit.View(go, "Profile", labels: 5);
		string[] profNames = { "ProfName", "ProfBirthday", "ProfHeight", "ProfWeight", "ProfDetail" };
		// The five profile labels are renamed so commands and Show can tell them apart. Their
		// order fixes which index holds the name, birthday, height, weight and detail.
		for (int i = 0; i < 5; i++) prof.labels[i].name = profNames[i];
		SceneKit.Set(ui,
			"WearBase", wear,
			"WearSelectButton", wearButton,
			"WearSelectButtonIcon", wearIcon,
			"WearUnderPop", wearPop,
			"charaAnimeButton", SceneKit.Button(go, "CharaAnimeButton"),
			"ReturnButton", SceneKit.Button(go, "CharaReturnButton"),
			"ProfWaku", prof,
			"UnderPop", underPop,
			"LeftButton", SceneKit.Button(go, "CharaLeft"),
			"RightButton", SceneKit.Button(go, "CharaRight"),
			"charaTextuer", portraits,
			"ClearIcon", clear,
			"ClearIconS", clearS);
		return SceneKit.Prefab(ui);
	}

	// ---------------------------------------------------------------- RANKING_UI

	static RankingUI RankingScreen()
	{
		RankingUI ui = SceneKit.Screen<RankingUI>("RankingUI", UIEnum.UI_TYPE.RANKING_UI);
		GameObject go = ui.gameObject;
		UIButton topTab = SceneKit.Button(go, "TopRankButton");
		UIButton myTab = SceneKit.Button(go, "MyRankButton");
		// Each tab holds an on and an off sprite, passed in that order.
		GameObject[] topSprites = {
			SceneKit.Sprite(topTab.gameObject, "TopTabOn", "tab_on").gameObject,
			SceneKit.Sprite(topTab.gameObject, "TopTabOff", "tab_off").gameObject };
		GameObject[] mySprites = {
			SceneKit.Sprite(myTab.gameObject, "MyTabOn", "tab_on").gameObject,
			SceneKit.Sprite(myTab.gameObject, "MyTabOff", "tab_off").gameObject };
		// Both ranking lists hang under one UIScrollView so they scroll together.
		GameObject scroll = SceneKit.Obj("ScrollView", go);
		UIScrollView scView = scroll.AddComponent<UIScrollView>();
		GameObject topBase = SceneKit.Obj("TopList", scroll);
		GameObject myBase = SceneKit.Obj("MyList", scroll);

		// One ranking row: medal (objs[0]) or rank digits (objs[1]), name, kills, character icon.
		ViewLabels row = SceneKit.View(go, "RankRow", labels: 2, sprites: 1);
		row.labels[0].name = "RowName";
		row.labels[1].name = "RowKill";
		row.sprites[0].name = "RowIcon";
		GameObject medal = SceneKit.Sprite(row.gameObject, "RowMedal", "rk1").gameObject;
		number rank = SceneKit.Number(row.gameObject, "RowRank", 3);
		// objs is replaced by the medal and then the rank digits, matching the indices the row
		// comment gives.
		row.objs = new GameObject[] { medal, rank.gameObject };

		// Own panel with the name input (on the rename button) and its error dialog.
		GameObject mine = SceneKit.Obj("MyData", go);
		RankingUI_MyData my = mine.AddComponent<RankingUI_MyData>();
		UIButton nameButton = SceneKit.Button(mine, "NameChangeButton");
		UILabel inputText = SceneKit.Label(nameButton.gameObject, "InputText");
		// The UIInput sits on the rename button itself, with InputText as its label. Submitting
		// calls checkKeyboard on RankingUI_MyData by name, which the runner's type command
		// triggers.
		UIInput input = nameButton.gameObject.AddComponent<UIInput>();
		input.label = inputText;
		input.onSubmit.Add(new EventDelegate(my, "checkKeyboard"));
		GameObject dialog = SceneKit.Obj("NameDialog", mine);
		GameObject diaWindow = SceneKit.Obj("NameDialogWindow", dialog);
		// rankClass points back at the RankingUI, so the panel and the screen each hold the other.
		SceneKit.Set(my,
			"rankClass", ui,
			"NameChangeButton", nameButton,
			"PlayerIcon", SceneKit.Sprite(mine, "PlayerIcon"),
			"myName", SceneKit.Label(mine, "MyName"),
			"InputText", inputText,
			"endlesNum", SceneKit.Number(mine, "MyEndless", 3),
			"MyRankNum", SceneKit.Number(mine, "MyRank", 6),
			"AllScore", SceneKit.Label(mine, "AllScore"),
			"DialogObj", dialog,
			"DiaOkButton", SceneKit.Button(diaWindow, "NameDialogOk"),
			"DiaWindow", diaWindow,
			"DiaLabel", SceneKit.Label(diaWindow, "NameDialogText"));

		// The row goes in as OriginalObj while staying a child of the screen object rather than
		// becoming a separate prefab.
		SceneKit.Set(ui,
			"scView", scView,
			"scBar", SceneKit.Bar<UIScrollBar>(go, "RankScrollBar"),
			"ReturnButton", SceneKit.Button(go, "RankReturnButton"),
			"TopRankButton", topTab,
			"TopButtons", topSprites,
			"MyRankButton", myTab,
			"MyButtons", mySprites,
			"OriginalObj", row,
			"topBase", topBase,
			"myRankBase", myBase,
			"mydata", my);
		return SceneKit.Prefab(ui);
	}
}
