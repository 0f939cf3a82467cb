/*
 * Builds the whole Game scene in code. Build registers four Resources prefabs first, then makes
 * the camera, the UIManager with its seven screen prefabs, the fader and the service objects, and
 * last the managers, the aiming arrow and the enemy throw paths. Each builder makes objects
 * through SceneKit and fills private serialized fields by the name strings given to SceneKit.Add
 * or SceneKit.Set. Whatever a manager copies is turned into a prefab with SceneKit.Prefab. The
 * field strings name the components' fields as they stand, so renaming such a field means renaming
 * its string here too.
 */
using UnityEngine;

/// <summary>
/// The Game scene (battle, pause, win/lose, results) built as its scene file would hold it: the
/// managers with their serialized fields, the screen prefabs, the character, pillow and effect
/// prefabs, the Resources prefabs and the enemy throw paths. Art is blank placeholders.
///
/// World layout (CharacterManager, ShotManager and EffectManager sit at the origin, scale 1, so
/// their local positions are world positions): the player stands at (-520,-325), the enemy at
/// (520,-325) at scale 2. A character's box is 80x140 raised by 50, so the player's box spans
/// x -560..-480, y -345..-205 and the enemy's x 440..600, y -365..-85. Items appear at y 0..200,
/// clear of both.
/// Aim: the throw leaves in the direction from the arrow's base point, screen (100,300), to the
/// touch; pressing at about (540,340) aims at the enemy for every charge level.
/// Pillow bodies: mass 0.5 and gravity scale 40, so launch speeds run 930 to 2670 units a second
/// under a fall of about 390 units a second squared.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Local units of the character box. The enemy's scale of 2 doubles them to 160 wide and 280
	/// high, raised by 100, so with its feet at y -325 the box centre is at -225 and it spans
	/// -365..-85.
	/// </summary>
	const float CharaBoxWidth = 80, CharaBoxHeight = 140, CharaBoxRaise = 50;
	/// <summary>
	/// Shared by pillows and heart items. Under the engine's default gravity of 9.81, a scale of 40
	/// gives 40 x 9.81, about 392 units a second squared.
	/// </summary>
	const float PillowMass = 0.5f, PillowGravityScale = 40;

	/// <summary>
	/// Each step below relies on objects made by the steps before it, as the comments on the
	/// ordered calls say. Moving a call can leave a component without what it looks for when it
	/// wakes.
	/// </summary>
	public static void Build()
	{
		// Resources first: EffectManager loads its effect prefab in Awake.
		RegisterResources();

		// The MainCamera tag makes this the camera that Camera.main returns. The same Camera is
		// also handed to the UIManager and to the arrow, which takes it as its camecame field.
		GameObject cameraObj = SceneKit.Obj("Main Camera");
		cameraObj.tag = "MainCamera";
		Camera camera = cameraObj.AddComponent<Camera>();
		cameraObj.AddComponent<backCharaColor>();

		// UIManager before StageManager: StageManager.Awake opens GAME_UI through it.
		SceneKit.UIManagerObj(null, camera,
			GameUIPrefab(), StartUIPrefab(), SerifuUIPrefab(), CutInUIPrefab(),
			WinUIPrefab(), LoseUIPrefab(), ResultUIPrefab());
		// The Title scene passes its UI Root as the parent here and to UIManagerObj; this scene
		// passes null for both.
		SceneKit.Fead(null);
		SceneKit.AnimeDataBaseObj();
		SceneKit.Obj("WebApi").AddComponent<WebApi>();
		SceneKit.Obj("TwitterMove").AddComponent<TwitterMove>();
		SceneKit.Obj("FaceBookMove").AddComponent<FaceBookMove>();
		BackObj();

		SceneKit.Add<StageManager>(SceneKit.Obj("StageManager"),
			"bgmObj", SceneKit.SoundBgmPrefab(),
			"seObj", SceneKit.SoundManagerPrefab());
		SceneKit.Add<CharacterManager>(SceneKit.Obj("CharacterManager"), "originalPlayer", CharaPrefab());
		ShotManagerObj();
		SceneKit.Obj("EffectManager").AddComponent<EffectManager>();
		ArrowObj(camera);
		SceneKit.Obj("DebugPanel").AddComponent<DebugANime>();
		// Ad glue the results screen asks (AdfurikunUtility comes from the title and stays).
		SceneKit.Obj("GameFeatObserver").AddComponent<GameFeatObserver>();
		SceneKit.Obj("appCPlayer").AddComponent<appCPlayer>();
		Paths();
	}

	// ---------------------------------------------------------------- small builders

	static UIButton ButtonOn(UISprite sprite, string name)
	{
		// Renames the sprite's object so a tap command can find it by name. It then adds the
		// BoxCollider NGUI needs for a widget to take clicks, and the UIButton. Callers here
		// ignore the returned button.
		sprite.name = name;
		sprite.gameObject.AddComponent<BoxCollider>();
		return sprite.gameObject.AddComponent<UIButton>();
	}

	/// <summary>
	/// Creates a named child of parent with a tk2dSprite showing spriteName; every caller in this
	/// file passes a sprite name.
	/// </summary>
	static tk2dSprite Tk(GameObject parent, string name, string spriteName = "")
	{
		tk2dSprite s = SceneKit.Obj(name, parent).AddComponent<tk2dSprite>();
		s.SetSprite(spriteName);
		return s;
	}

	static Texture2D[] CharaTextures(string prefix)
	{
		// num sizes the array with one texture per animeBase.CharaAnimeName value below it, so
		// index i pairs with enum value i. Each 1x1 texture is named prefix plus that value's
		// name: for prefix 'kao_' and a value printing X, the name is 'kao_X'.
		Texture2D[] textures = new Texture2D[(int)animeBase.CharaAnimeName.num];
		for (int i = 0; i < textures.Length; i++)
		{
			textures[i] = new Texture2D(1, 1);
			textures[i].name = prefix + (animeBase.CharaAnimeName)i;
		}
		return textures;
	}

	// ---------------------------------------------------------------- Resources

	static void RegisterResources()
	{
		// Each block builds one object, makes it a prefab and registers it with Host under a
		// Resources path, so path-based loads inside the scene find it.
		GameObject hit = SceneKit.Obj("HitEf");
		// The hit effect carries four particle prefabs as its fields, each a lone tk2dSprite named
		// after its object.
		SceneKit.Add<HartEf>(hit,
			"particleOriginal", ParticlePrefab("HitParticleText"),
			"particleOriginalNormal", ParticlePrefab("HitParticleNormal"),
			"particleOriginalBig", ParticlePrefab("HitParticleBig"),
			"particleHart", ParticlePrefab("HitParticleHart"));
		Host.RegisterResource("Effect/HitEf", SceneKit.Prefab(hit));

		GameObject tame = SceneKit.Obj("TameObj");
		tame.AddComponent<tk2dSprite>().SetSprite("tame");
		Host.RegisterResource("Chara/TameObj", SceneKit.Prefab(tame));

		GameObject timer = SceneKit.Obj("EnemyTimer");
		numberTk digits = timer.AddComponent<numberTk>();
		// numbers holds a single digit sprite preset to '3', and NumScaleObj points back at the
		// timer root itself.
		digits.numbers = new tk2dSprite[] { Tk(timer, "EnemyTimerDigit", "3") };
		SceneKit.Set(digits, "NumScaleObj", timer);
		Host.RegisterResource("Chara/EnemyTimer", SceneKit.Prefab(timer));

		GameObject muka = SceneKit.Obj("mukaObj");
		SceneKit.Add<mukaObj>(muka, "MukaSprite", Tk(muka, "MukaSprite", "muka"));
		Host.RegisterResource("Chara/mukaObj", SceneKit.Prefab(muka));
	}

	static GameObject ParticlePrefab(string name)
	{
		GameObject go = SceneKit.Obj(name);
		go.AddComponent<tk2dSprite>().SetSprite(name);
		return SceneKit.Prefab(go);
	}

	// ---------------------------------------------------------------- world objects

	static void BackObj()
	{
		// Both pieces hang under one Back object: the UITexture as spriteBack and the
		// 'result_back' sprite's object as ResultBack.
		GameObject go = SceneKit.Obj("Back");
		UITexture back = SceneKit.Texture(go, "BackTexture");
		GameObject result = SceneKit.Sprite(go, "ResultBack", "result_back").gameObject;
		SceneKit.Add<Back>(go, "spriteBack", back, "ResultBack", result);
	}

	/// <summary>The character body both sides are instantiated from; CharacterManager adds PlayerBase or EnemyBase.</summary>
	static GameObject CharaPrefab()
	{
		GameObject go = SceneKit.Obj("Chara");
		SceneKit.AnimeChara(go);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(CharaBoxWidth, CharaBoxHeight);
		box.offset = new Vector2(0, CharaBoxRaise);
		// Kinematic, so gravity and pillow hits never move the body, while its box still meets the
		// dynamic pillow bodies.
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		return SceneKit.Prefab(go);
	}

	static void ShotManagerObj()
	{
		GameObject go = SceneKit.Obj("ShotManager");
		// ZanzouBase is a child of ShotManager and becomes its ZanzouBase field. The trail
		// original below is a separate root object.
		GameObject zanzouBase = SceneKit.Obj("ZanzouBase", go);

		// One trail original, with sprite 'makura', is shared by both shot prefabs as
		// zanzouOriginal.
		GameObject zanzouObj = SceneKit.Obj("Zanzou");
		tk2dSprite zanzouSprite = zanzouObj.AddComponent<tk2dSprite>();
		zanzouSprite.SetSprite("makura");
		ShotZanzou zanzou = SceneKit.Add<ShotZanzou>(zanzouObj, "sprite", zanzouSprite);
		SceneKit.Prefab(zanzou);

		// MakuraOriginal is the pillow and ItemOriginal the heart item, both made by ShotPrefab
		// from the same trail.
		SceneKit.Add<ShotManager>(go,
			"MakuraOriginal", ShotPrefab("Makura", zanzou, false),
			"ZanzouBase", zanzouBase,
			"ItemOriginal", ShotPrefab("Item", zanzou, true));
	}

	/// <summary>A pooled pillow (or heart item): sprite, shadow child, body and box.</summary>
	static ShotBase ShotPrefab(string name, ShotZanzou zanzou, bool item)
	{
		GameObject go = SceneKit.Obj(name);
		tk2dSprite sprite = Tk(go, name + "Sprite", item ? "item_heart" : "makura");
		tk2dSprite shadow = Tk(go, name + "Shadow", "shadow");
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		body.mass = PillowMass;
		body.gravityScale = PillowGravityScale;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		// Heart items get a square 60x60 box, pillows a flat 60x40 one.
		box.size = item ? new Vector2(60, 60) : new Vector2(60, 40);
		ShotBase shot = SceneKit.Add<ShotBase>(go, "sprite", sprite, "shadowOriginal", shadow, "zanzouOriginal", zanzou);
		// Only items fill ItemSprites, holding just the main sprite.
		if (item)
		{
			SceneKit.Set(shot, "ItemSprites", new tk2dSprite[] { sprite });
		}
		return SceneKit.Prefab(shot);
	}

	static void ArrowObj(Camera camera)
	{
		GameObject go = SceneKit.Obj("ArrowMove");
		// Compared with Input.mousePosition, so in screen pixels: where the player stands on screen.
		GameObject basePoint = SceneKit.Obj("ArrowBase", go, 100, 300);
		GameObject arrow = SceneKit.Obj("Arrow", basePoint);
		tk2dSlicedSprite sprite = SceneKit.Obj("ArrowSprite", arrow).AddComponent<tk2dSlicedSprite>();
		// The throw direction runs from the base at (100,300) to the touch. A press at (540,340)
		// gives (440,40), a shallow rise toward the enemy.
		SceneKit.Add<ArrowMove>(go, "ArrowObj", arrow, "arrowSprite", sprite, "camecame", camera, "basePoint", basePoint);
	}

	/// <summary>
	/// One path per EnemyBase.ENEMY_AI, from the enemy's hand (440,-180) to past the player. Hitting
	/// throws cross the player's box (x -560..-480, y -345..-205) near their third node; misses drop
	/// short; the wall pieces arrive together in a column at five heights.
	/// </summary>
	static readonly (EnemyBase.ENEMY_AI ai, Vector3[] nodes)[] PathData = {
		(EnemyBase.ENEMY_AI.NORMAL_SHOT,    Nodes(440,-180, 0,100,   -520,-270, -900,-420)),
		(EnemyBase.ENEMY_AI.NORMAL_SHOT2,   Nodes(440,-180, 0,150,   -520,-240, -900,-380)),
		(EnemyBase.ENEMY_AI.NORMAL_SHOT3,   Nodes(440,-180, 0,50,    -520,-300, -900,-460)),
		(EnemyBase.ENEMY_AI.STRAIGHT_SHOT,  Nodes(440,-200, -40,-240, -520,-270, -900,-300)),
		(EnemyBase.ENEMY_AI.STRAIGHT_SHOT2, Nodes(440,-160, -40,-200, -520,-235, -900,-260)),
		(EnemyBase.ENEMY_AI.STRAIGHT_SHOT3, Nodes(440,-240, -40,-280, -520,-310, -900,-340)),
		(EnemyBase.ENEMY_AI.NORMAL_UNDER,   Nodes(440,-200, 0,-60,   -520,-330, -900,-420)),
		(EnemyBase.ENEMY_AI.MISS_SHOT,      Nodes(440,-180, 150,50,  -200,-420, -300,-1100)),
		(EnemyBase.ENEMY_AI.MISS_SHOT2,     Nodes(440,-180, 100,100, -300,-400, -400,-1100)),
		(EnemyBase.ENEMY_AI.MISS_SHOT3,     Nodes(440,-180, 200,0,   -100,-450, -150,-1100)),
		(EnemyBase.ENEMY_AI.GUNEGUNE,       Nodes(440,-180, 250,0, 0,-320, -250,-20, -520,-270, -900,-300)),
		(EnemyBase.ENEMY_AI.WALL,           Nodes(440,-180, 0,-100,  -520,-130, -900,-130)),
		(EnemyBase.ENEMY_AI.WALL2,          Nodes(440,-180, 0,-150,  -520,-200, -900,-200)),
		(EnemyBase.ENEMY_AI.WALL3,          Nodes(440,-180, 0,-200,  -520,-270, -900,-270)),
		(EnemyBase.ENEMY_AI.WALL4,          Nodes(440,-180, 0,-250,  -520,-340, -900,-340)),
		(EnemyBase.ENEMY_AI.WALL5,          Nodes(440,-180, 0,-300,  -520,-410, -900,-410)),
		(EnemyBase.ENEMY_AI.KOHARU,         Nodes(440,-180, 300,300, -100,450, -520,-270, -900,-500)),
		(EnemyBase.ENEMY_AI.MISS_BAD,       Nodes(440,-180, 330,-100, 200,-500, 150,-1100)),
	};

	/// <summary>
	/// Reads the floats as x,y pairs, each becoming a point with z 0. For example, Nodes(440,-180,
	/// 0,100) gives (440,-180,0) and (0,100,0). Length / 2 rounds down, so an odd count leaves its
	/// last value out.
	/// </summary>
	static Vector3[] Nodes(params float[] xy)
	{
		Vector3[] nodes = new Vector3[xy.Length / 2];
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i] = new Vector3(xy[i * 2], xy[i * 2 + 1], 0);
		}
		return nodes;
	}

	static void Paths()
	{
		// All paths hang under one Paths object. Each is named exactly as its ENEMY_AI value
		// prints, such as 'WALL3', and keeps its node list in order.
		GameObject go = SceneKit.Obj("Paths");
		foreach (var p in PathData)
		{
			SceneKit.Path(go, p.ai.ToString(), p.nodes);
		}
	}

	// ---------------------------------------------------------------- screens

	static GameUI GameUIPrefab()
	{
		GameUI ui = SceneKit.Screen<GameUI>("GameUI", UIEnum.UI_TYPE.GAME_UI);
		GameObject go = ui.gameObject;

		// Each life bar is a UISlider with its 'lif2' bar sprite as a child; the bar sprites also
		// go to GameUI as their own fields.
		UISlider playerLife = SceneKit.Bar<UISlider>(go, "PlayerLife");
		UISprite playerBar = SceneKit.Sprite(playerLife.gameObject, "PlayerLifeBar", "lif2");
		UISlider enemyLife = SceneKit.Bar<UISlider>(go, "EnemyLife");
		UISprite enemyBar = SceneKit.Sprite(enemyLife.gameObject, "EnemyLifeBar", "lif2");
		UISprite playerIcon = SceneKit.Sprite(go, "PlayerIcon");
		UISprite enemyIcon = SceneKit.Sprite(go, "EnemyIcon");

		GameObject normal = SceneKit.Obj("NormalDestroy", go);
		UILabel destroyLabel = SceneKit.Label(normal, "DestroyLabel");
		GameObject endless = SceneKit.Obj("EndlessDestroy", go);
		UILabel endlessLabel = SceneKit.Label(endless, "EndlessDestroyLabel");

		// One sprite per StageManager.DIFFICULTY_TYPE value 0..3, in enum order. A value printing
		// X gives object 'Difficulty_X' with sprite 'difficulty_x'.
		GameObject[] difficulties = new GameObject[4];
		for (int i = 0; i < difficulties.Length; i++)
		{
			string name = ((StageManager.DIFFICULTY_TYPE)i).ToString();
			difficulties[i] = SceneKit.Sprite(go, "Difficulty_" + name, "difficulty_" + name.ToLower()).gameObject;
		}

		UISprite starLight = SceneKit.Sprite(go, "StarLight", "star_light");
		// Fills every GameUI field in one call. The pause menu goes in as optionObjOriginal, a
		// separate prefab rather than a HUD child, and the SP gauge goes in as playerSp.
		SceneKit.Set(ui,
			"sliderPlayerLife", playerLife, "playerBarSprite", playerBar,
			"sliderEnemyLife", enemyLife, "enemyBarSprite", enemyBar,
			"PlayerIcon", playerIcon, "EnemyIcon", enemyIcon,
			"scoreNumber", SceneKit.Number(go, "ScoreNumber", 6),
			"timerNumber", SceneKit.Number(go, "TimerNumber", 2),
			"normalModeDestroy", normal, "destroyLabel", destroyLabel,
			"endlessModeDestroy", endless, "endlessDestroyLabel", endlessLabel,
			"DifficultyObjs", difficulties,
			"StopButton", SceneKit.Button(go, "StopButton", null, null, "stop"),
			"optionObjOriginal", GameTimeOptionPrefab(),
			"specialPush", SceneKit.Button(go, "SpecialButton", null, null, "special"),
			"specialPushArrow", SceneKit.Sprite(go, "SpecialArrow", "special_arrow"),
			"playerSp", SpGage(go),
			"StarLight", starLight);

		// The tutorial hint label; it removes itself outside the tutorial.
		SceneKit.Label(go, "HelpGameLabel").gameObject.AddComponent<HelpGame>();
		return SceneKit.Prefab(ui);
	}

	static SpGageMove SpGage(GameObject parent)
	{
		// Five pips, each a 'sp_maru' object and a 'sp_light' sprite at the same index, share
		// SpPips with the burst sprite. moveToObj sits 300 above the gauge origin and SpBase at
		// that origin.
		GameObject go = SceneKit.Obj("SpGage", parent);
		GameObject pips = SceneKit.Obj("SpPips", go);
		GameObject[] maru = new GameObject[5];
		UISprite[] lights = new UISprite[5];
		for (int i = 0; i < maru.Length; i++)
		{
			maru[i] = SceneKit.Sprite(pips, "SpMaru" + i, "sp_maru").gameObject;
			lights[i] = SceneKit.Sprite(pips, "SpLight" + i, "sp_light");
		}
		return SceneKit.Add<SpGageMove>(go,
			"SP_Maru", maru,
			"SP_Maru_SpriteLight", lights,
			"sp_Birst", SceneKit.Sprite(pips, "SpBirst", "sp_birst"),
			"moveToObj", SceneKit.Obj("SpMoveTo", go, 0, 300),
			"Base", SceneKit.Obj("SpBase", go));
	}

	/// <summary>The pause menu (resume, retire with its confirmation); shown by scale.</summary>
	static GameTimeOption GameTimeOptionPrefab()
	{
		// Two frames sit under one root: OptionWaku with the pause label and the resume and retire
		// buttons, and RitaiaWaku with the confirmation and its yes and no buttons.
		GameObject go = SceneKit.Obj("GameTimeOption");
		GameObject waku = SceneKit.Obj("OptionWaku", go);
		SceneKit.Label(waku, "PauseLabel", "PAUSE");
		GameObject ritaia = SceneKit.Obj("RitaiaWaku", go);
		SceneKit.Label(ritaia, "RitaiaLabel", "リタイアしますか？");
		GameTimeOption option = SceneKit.Add<GameTimeOption>(go,
			"optionWaku", waku,
			"CancelButton", SceneKit.Button(waku, "CancelButton", null, null, "resume"),
			"RetireButton", SceneKit.Button(waku, "RetireButton", null, null, "retire"),
			"RitaiaWaku", ritaia,
			"Ritaia_OK_Button", SceneKit.Button(ritaia, "RitaiaOkButton", null, null, "yes"),
			"Ritaia_NO_Button", SceneKit.Button(ritaia, "RitaiaNoButton", null, null, "no"));
		return SceneKit.Prefab(option);
	}

	static StartUI StartUIPrefab()
	{
		StartUI ui = SceneKit.Screen<StartUI>("StartUI", UIEnum.UI_TYPE.START_UI);
		SceneKit.Set(ui,
			"startObj", SceneKit.Sprite(ui.gameObject, "StartObj", "start"),
			"WhiteObj", SceneKit.Sprite(ui.gameObject, "StartWhite", "white"));
		return SceneKit.Prefab(ui);
	}

	static SerifuUI SerifuUIPrefab()
	{
		SerifuUI ui = SceneKit.Screen<SerifuUI>("SerifuUI", UIEnum.UI_TYPE.SERIHU_UI);
		GameObject go = ui.gameObject;
		GameObject texObj = SceneKit.Obj("SerifuChara", go);
		textuerMove tex = SceneKit.Add<textuerMove>(texObj, "TextureObj", SceneKit.Texture(texObj, "SerifuCharaTexture"));
		GameObject serifu = SceneKit.Obj("SerifuWindow", go);
		UILabel line = SceneKit.Label(serifu, "SerifuLabel");
		UILabel name = SceneKit.Label(serifu, "SerifuName");
		// The dialogue window and its line and name labels start inactive.
		serifu.SetActive(false);
		SceneKit.Set(ui,
			"WhiteObj", SceneKit.Sprite(go, "SerifuWhite", "white"),
			"Textures", CharaTextures("serifu_"),
			"texObj", tex,
			"serifuObj", serifu, "serifuLabel", line, "nameLabel", name);
		return SceneKit.Prefab(ui);
	}

	static CutInUI CutInUIPrefab()
	{
		CutInUI ui = SceneKit.Screen<CutInUI>("CutInUI", UIEnum.UI_TYPE.CUT_IN_UI);
		GameObject go = ui.gameObject;
		UIPanel panel = SceneKit.Obj("CutInPanel", go).AddComponent<UIPanel>();
		// NGUI reads the Vector4 as centre x, centre y, width and height, so this is a 640x250
		// region centred on the panel's origin.
		panel.baseClipRegion = new Vector4(0, 0, 640, 250);
		UISprite star = SceneKit.Sprite(panel.gameObject, "CutInStar", "star");
		// The star sprite gets CutInStar, and that component, not the sprite, is passed on as
		// OriginalStar.
		star.gameObject.AddComponent<CutInStar>();
		SceneKit.Set(ui,
			"WhiteObj", SceneKit.Sprite(go, "CutInWhite", "white"),
			"Obi", SceneKit.Sprite(panel.gameObject, "CutInObi"),
			"Kao", new UITexture[] { SceneKit.Texture(panel.gameObject, "CutInKao0"), SceneKit.Texture(panel.gameObject, "CutInKao1") },
			"charaKaoMaterial", CharaTextures("kao_"),
			"CutInPanel", panel,
			"OriginalStar", star.gameObject.GetComponent<CutInStar>());
		return SceneKit.Prefab(ui);
	}

	static WinUI WinUIPrefab()
	{
		WinUI ui = SceneKit.Screen<WinUI>("WinUI", UIEnum.UI_TYPE.VICTORY_UI);
		GameObject go = ui.gameObject;
		GameObject winBase = SceneKit.Obj("WinObjBase", go);
		GameObject[] objs = Letters(winBase, "Win", -100, -300, "W", "I", "N");
		SceneKit.Set(ui,
			"WhiteObj", SceneKit.Sprite(go, "WinWhite", "white"),
			"WinLine", SceneKit.Sprite(go, "WinLine", "win_line"),
			"WinObjs", objs, "WinObjBase", winBase);
		return SceneKit.Prefab(ui);
	}

	// The big letters of the win and lose screens, 100 apart from x: sprites "win_W", "lose_L", ...
	static GameObject[] Letters(GameObject parent, string word, float x, float y, params string[] letters)
	{
		// Object names keep the word's case while sprite names lower it. Word 'Win' with letter
		// 'N' gives object 'Win_N' and sprite 'win_N'.
		GameObject[] objs = new GameObject[letters.Length];
		for (int i = 0; i < objs.Length; i++)
		{
			objs[i] = SceneKit.Sprite(parent, word + "_" + letters[i], word.ToLowerInvariant() + "_" + letters[i], x + i * 100, y).gameObject;
		}
		return objs;
	}

	static LoseUI LoseUIPrefab()
	{
		LoseUI ui = SceneKit.Screen<LoseUI>("LoseUI", UIEnum.UI_TYPE.LOSE_UI);
		GameObject go = ui.gameObject;
		GameObject loseBase = SceneKit.Obj("LoseObjBase", go);
		// Four letters from x -150 at y 400: L at -150, O at -50, S at 50, E at 150, centred on 0.
		GameObject[] objs = Letters(loseBase, "Lose", -150, 400, "L", "O", "S", "E");
		SceneKit.Set(ui,
			"WhiteObj", SceneKit.Sprite(go, "LoseWhite", "white"),
			"LoseLine", SceneKit.Sprite(go, "LoseLine", "lose_line"),
			"LoseObjs", objs, "LoseObjBase", loseBase);
		return SceneKit.Prefab(ui);
	}

	static ResultUI ResultUIPrefab()
	{
		ResultUI ui = SceneKit.Screen<ResultUI>("ResultUI", UIEnum.UI_TYPE.RESULT_UI);
		GameObject go = ui.gameObject;

		// Score panel
		GameObject result = SceneKit.Obj("StageResultBase", go);
		// The rank sprite starts as 'c', with its 'kirakira' sprite beside it in the score panel.
		UISprite lank = SceneKit.Sprite(result, "LankObj", "c");
		GameObject kirakira = SceneKit.Sprite(result, "LankKirakira", "kirakira").gameObject;
		GameObject next = SceneKit.Sprite(go, "NextGoObj", "tap_next").gameObject;
		// The tap-to-continue prompt and the point panel below both start hidden.
		next.SetActive(false);

		// Point panel
		GameObject point = SceneKit.Obj("StagePointGetBase", go);
		point.SetActive(false);

		// Level-up reward popup: sprites 0 icon, 1 close, 2 Facebook, 3 Twitter, 4 LINE; objs 0 before share, 1 shared.
		ViewLabels itemGet = SceneKit.View(go, "ItemGetPopUp", objs: 2, labels: 1, sprites: 5);
		// ItemGetWindow is an extra empty child of the popup, passed as popUpItemGetWindow.
		GameObject itemWindow = SceneKit.Obj("ItemGetWindow", itemGet.gameObject);
		ButtonOn(itemGet.sprites[0], "ItemGetIcon");
		ButtonOn(itemGet.sprites[1], "ItemGetClose");
		ButtonOn(itemGet.sprites[2], "ItemGetFacebook");
		ButtonOn(itemGet.sprites[3], "ItemGetTwitter");
		ButtonOn(itemGet.sprites[4], "ItemGetLine");

		// Retry / title / recommended popup
		ViewLabels nextPopUp = SceneKit.View(go, "NextPopUp", objs: 1, sprites: 3);
		ButtonOn(nextPopUp.sprites[0], "RetryButton");
		ButtonOn(nextPopUp.sprites[1], "TitleButton");
		ButtonOn(nextPopUp.sprites[2], "OsusumeButton");

		// Review window: sprites 0 review, 1 close; objs 0 before review, 1 reviewed.
		ViewLabels share = SceneKit.View(go, "ShareWindow", objs: 2, sprites: 2);
		ButtonOn(share.sprites[0], "ReviewButton");
		ButtonOn(share.sprites[1], "ShareCloseButton");
		// The popup's review button opens that window through NGUI's UIButtonActivate, as the scene wires it.
		UISprite reviewOpen = SceneKit.Sprite(nextPopUp.gameObject, "ReviewOpenButton", "review");
		// Without this collider the sprite could not take the click that UIButtonActivate acts on.
		reviewOpen.gameObject.AddComponent<BoxCollider>();
		reviewOpen.gameObject.AddComponent<UIButtonActivate>().target = share.gameObject;

		SceneKit.Set(ui,
			"StageResultBase", result,
			"suuzi_Score", SceneKit.Number(result, "ResultScore", 7),
			"suuzi_HIGHSCORE", SceneKit.Number(result, "ResultHighScore", 7),
			"scoreLabel", SceneKit.Label(result, "ScoreUnitLabel"),
			"NewRecodeObj", SceneKit.Sprite(result, "NewRecord", "new_record").gameObject,
			"NextGoObj", next,
			"LankObj", lank, "LankKirakira", kirakira,
			"StagePointGetBase", point,
			"getPointNumber", SceneKit.Number(point, "GetPoint", 6),
			"AllPointNumber", SceneKit.Number(point, "AllPoint", 7),
			"nextPointNumber", SceneKit.Number(point, "NextPoint", 6),
			"popUpItemGet", itemGet, "popUpItemGetWindow", itemWindow,
			"nextPopUp", nextPopUp,
			"ShareWindow", share);
		return SceneKit.Prefab(ui);
	}
}
