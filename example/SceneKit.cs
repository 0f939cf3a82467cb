using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small builders the scenes share: objects and children, components with their serialized fields
/// (set the way a scene file sets them), prefabs, NGUI widgets, sound clips, the sound objects, the
/// UIManager, animeDataBase and the characters' bone animation clips. Art is blank placeholders.
/// </summary>
public static class SceneKit
{
	// ---------------------------------------------------------------- objects

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>Adds a component and sets fields by name: Add&lt;T&gt;(go, "field", value, "field2", value2, ...).</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		Set(c, fields);
		return c;
	}

	/// <summary>Sets serialized fields by name, in pairs.</summary>
	public static void Set(object target, params object[] fields)
	{
		for (int i = 0; i + 1 < fields.Length; i += 2)
		{
			Host.Set(target, (string)fields[i], fields[i + 1]);
		}
	}

	public static GameObject Prefab(GameObject root)
	{
		return Host.MakePrefab(root);
	}

	public static T Prefab<T>(T component) where T : Component
	{
		Host.MakePrefab(component.gameObject);
		return component;
	}

	public static GameObject Child(GameObject parent, string path)
	{
		Transform t = parent.transform;
		foreach (string part in path.Split('/'))
		{
			Transform next = null;
			foreach (Transform c in t)
			{
				if (c.name == part) { next = c; break; }
			}
			if (next == null) return null;
			t = next;
		}
		return t.gameObject;
	}

	// ---------------------------------------------------------------- NGUI widgets

	public static UISprite Sprite(GameObject parent, string name, string spriteName = "", float x = 0, float y = 0)
	{
		UISprite s = Obj(name, parent, x, y).AddComponent<UISprite>();
		s.spriteName = spriteName;
		return s;
	}

	public static UILabel Label(GameObject parent, string name, string text = "", float x = 0, float y = 0)
	{
		UILabel l = Obj(name, parent, x, y).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	public static UITexture Texture(GameObject parent, string name, float x = 0, float y = 0)
	{
		return Obj(name, parent, x, y).AddComponent<UITexture>();
	}

	/// <summary>A button: sprite + UIButton (+ collider box), optionally calling target.method on click.</summary>
	public static UIButton Button(GameObject parent, string name, MonoBehaviour target = null, string method = null, string spriteName = "")
	{
		UISprite s = Sprite(parent, name, spriteName);
		s.gameObject.AddComponent<BoxCollider>();
		UIButton b = s.gameObject.AddComponent<UIButton>();
		if (target != null && method != null)
		{
			b.onClick.Add(new EventDelegate(target, method));
		}
		return b;
	}

	/// <summary>A bar (UISlider or UIScrollBar) whose onChange calls target.method.</summary>
	public static T Bar<T>(GameObject parent, string name, MonoBehaviour target = null, string method = null) where T : UISlider
	{
		T s = Obj(name, parent).AddComponent<T>();
		if (target != null && method != null)
		{
			s.onChange.Add(new EventDelegate(target, method));
		}
		return s;
	}

	public static UIInput Input(GameObject parent, string name, MonoBehaviour target = null, string method = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>();
		UILabel l = Label(go, "Label");
		UIInput input = go.AddComponent<UIInput>();
		input.label = l;
		if (target != null && method != null)
		{
			input.onSubmit.Add(new EventDelegate(target, method));
		}
		return input;
	}

	/// <summary>A ViewLabels holder with the given numbers of each kind, children named by kind and index.</summary>
	public static ViewLabels View(GameObject parent, string name, int objs = 0, int labels = 0, int sprites = 0, int buttons = 0, int textures = 0)
	{
		GameObject go = Obj(name, parent);
		ViewLabels v = go.AddComponent<ViewLabels>();
		v.objs = new GameObject[objs];
		for (int i = 0; i < objs; i++) v.objs[i] = Obj(name + "_obj" + i, go);
		v.labels = new UILabel[labels];
		for (int i = 0; i < labels; i++) v.labels[i] = Label(go, name + "_label" + i);
		v.sprites = new UISprite[sprites];
		for (int i = 0; i < sprites; i++) v.sprites[i] = Sprite(go, name + "_sprite" + i);
		v.buttons = new UIButton[buttons];
		for (int i = 0; i < buttons; i++) v.buttons[i] = Button(go, name + "_button" + i);
		v.Textures = new UITexture[textures];
		for (int i = 0; i < textures; i++) v.Textures[i] = Texture(go, name + "_texture" + i);
		return v;
	}

	// ---------------------------------------------------------------- cameras, UI root

	public static Camera CameraObj(string name, GameObject parent = null)
	{
		return Obj(name, parent).AddComponent<Camera>();
	}

	/// <summary>The black full-screen fader used by UIManager's fades.</summary>
	public static FeadMove Fead(GameObject parent)
	{
		GameObject go = Obj("FeadMove", parent);
		UISprite black = Sprite(go, "FeadBlack", "black");
		return Add<FeadMove>(go, "feadObj", black);
	}

	/// <summary>
	/// The UIManager with its screen prefabs (each already a prefab with its type set), the dialog
	/// prefab (one label, one button) and the black cover.
	/// </summary>
	public static UIManager UIManagerObj(GameObject parent, Camera camera, params UIBase[] screens)
	{
		GameObject go = Obj("UIManager", parent);
		ViewLabels dialog = View(null, "Dialog", labels: 1, buttons: 1);
		dialog.buttons[0].name = "DialogOk";
		Prefab(dialog.gameObject);
		UISprite black = Sprite(go, "BlackObj", "black");
		return Add<UIManager>(go,
			"cameraBase", camera,
			"DialogOriginal", dialog,
			"BlackObj", black.gameObject,
			"UIBaseData", screens);
	}

	/// <summary>Starts a screen prefab: a root object with a UIBase subclass whose type is set.</summary>
	public static T Screen<T>(string name, UIEnum.UI_TYPE type) where T : UIBase
	{
		GameObject go = Obj(name);
		T ui = go.AddComponent<T>();
		ui.type = type;
		return ui;
	}

	// ---------------------------------------------------------------- digits, page dots

	/// <summary>A digit display: sprites named "s0".."s9" per digit, lowest digit first.</summary>
	public static number Number(GameObject parent, string name, int digits)
	{
		GameObject go = SceneKit.Obj(name, parent);
		UISprite[] sprites = new UISprite[digits];
		for (int i = 0; i < digits; i++) sprites[i] = SceneKit.Sprite(go, name + "_d" + i);
		return SceneKit.Add<number>(go, "numbers", sprites, "NumScaleObj", go);
	}

	/// <summary>Page dots: the current one is drawn "koma2".</summary>
	public static pointMaru PointMaru(GameObject parent, string name, int count)
	{
		GameObject go = SceneKit.Obj(name, parent);
		UISprite[] dots = new UISprite[count];
		for (int i = 0; i < count; i++) dots[i] = SceneKit.Sprite(go, name + "_" + i, "koma");
		return SceneKit.Add<pointMaru>(go, "sprites", dots);
	}

	// ---------------------------------------------------------------- sound

	/// <summary>Clip lengths in seconds; effects are short, BGM long enough to pass their loop points.</summary>
	public static AudioClip Clip(string name, float length)
	{
		return new AudioClip(name, length);
	}

	public static AudioClip[] SeClips()
	{
		List<AudioClip> list = new List<AudioClip>();
		foreach (SoundManager.SOUND_TYPE t in System.Enum.GetValues(typeof(SoundManager.SOUND_TYPE)))
		{
			list.Add(Clip(t.ToString(), 1.0f));
		}
		return list.ToArray();
	}

	public static AudioClip[] BgmClips()
	{
		return new AudioClip[] {
			Clip(GameEnum.SOUND_TYPE_BGM.bgm.ToString(), 60.0f),
			Clip(GameEnum.SOUND_TYPE_BGM.title.ToString(), 23.0f),
		};
	}

	private static SoundManager seOriginal;
	private static SoundBgm bgmOriginal;

	/// <summary>The SoundManager prefab: a pool of 8 sources plus the special source and the effect clips.</summary>
	public static SoundManager SoundManagerPrefab()
	{
		if (seOriginal != null) return seOriginal;
		GameObject go = Obj("SoundManager");
		AudioSource[] pool = new AudioSource[8];
		for (int i = 0; i < pool.Length; i++)
		{
			pool[i] = Obj("Source" + i, go).AddComponent<AudioSource>();
		}
		AudioSource special = Obj("SpecialSource", go).AddComponent<AudioSource>();
		SoundManager se = Add<SoundManager>(go, "audioSources", pool, "specialSource", special, "audioClips", SeClips());
		seOriginal = Prefab(se);
		return seOriginal;
	}

	/// <summary>The SoundBgm prefab: two looping sources, base volume per SOUND_TYPE_BGM, the BGM clips.</summary>
	public static SoundBgm SoundBgmPrefab()
	{
		if (bgmOriginal != null) return bgmOriginal;
		GameObject go = Obj("SoundBgm");
		AudioSource[] audios = new AudioSource[] {
			Obj("Bgm0", go).AddComponent<AudioSource>(),
			Obj("Bgm1", go).AddComponent<AudioSource>(),
		};
		SoundBgm bgm = Add<SoundBgm>(go, "AudioVal", new float[] { 0.6f, 0.6f }, "audios", audios, "clips", BgmClips());
		bgmOriginal = Prefab(bgm);
		return bgmOriginal;
	}

	/// <summary>
	/// Live sound objects for a scene, as a scene file would hold them; an object that already
	/// survived from an earlier scene (DontDestroyOnLoad) is not made twice.
	/// </summary>
	public static void SoundObjects(bool se = true, bool bgm = true)
	{
		if (se && Object.FindObjectOfType<SoundManager>() == null)
		{
			SoundManager s = (SoundManager)Object.Instantiate(SoundManagerPrefab());
			s.name = "SoundManager";
		}
		if (bgm && Object.FindObjectOfType<SoundBgm>() == null)
		{
			SoundBgm b = (SoundBgm)Object.Instantiate(SoundBgmPrefab());
			b.name = "SoundBgm";
		}
	}

	// ---------------------------------------------------------------- characters

	public static animeDataBase AnimeDataBaseObj(GameObject parent = null)
	{
		return Obj("animeDataBase", parent).AddComponent<animeDataBase>();
	}

	/// <summary>
	/// Clip data for every animeBase.AnimeType: length, loop and user triggers. "attack" throws,
	/// "end" finishes a throw/stagger/special step, "walk" is a footstep, "dead"/"dead_mae" start the
	/// death shadow.
	/// </summary>
	public static readonly (string name, float length, bool loop, (float, string)[] triggers)[] Clips = {
		("Wait",          1.0f, true,  new (float, string)[0]),
		("Jump",          0.6f, true,  new (float, string)[0]),
		("Dead",          1.0f, false, new (float, string)[] { (0.3f, "dead"), (1.0f, "end") }),
		("Dead2",         1.0f, false, new (float, string)[] { (0.3f, "dead_mae"), (1.0f, "end") }),
		("Target",        1.0f, true,  new (float, string)[0]),
		("Shot",          0.5f, false, new (float, string)[] { (0.2f, "attack"), (0.5f, "end") }),
		("ShotPower",     0.6f, false, new (float, string)[] { (0.3f, "attack"), (0.6f, "end") }),
		("Walk",          0.6f, true,  new (float, string)[] { (0.3f, "walk") }),
		("Skip",          0.6f, true,  new (float, string)[] { (0.3f, "walk") }),
		("Escapes",       0.6f, true,  new (float, string)[0]),
		("Intimidation",  1.0f, true,  new (float, string)[0]),
		("Damage",        0.5f, false, new (float, string)[] { (0.5f, "end") }),
		("Hikizuri",      1.0f, true,  new (float, string)[0]),
		("OpningRun",     0.5f, true,  new (float, string)[] { (0.25f, "walk") }),
		("Smile",         1.0f, true,  new (float, string)[0]),
		("SpecialJump",   0.6f, false, new (float, string)[] { (0.6f, "end") }),
		("SpecialAttack", 0.3f, true,  new (float, string)[] { (0.1f, "attack"), (0.25f, "end") }),
		("SpecialFall",   0.5f, false, new (float, string)[] { (0.5f, "end") }),
	};

	/// <summary>Where the "Base" bone stands in the clips that lift the character (the special attack's leap).</summary>
	public static readonly (string clip, Vector3 position)[] BasePoses = {
		("SpecialJump",   new Vector3(0, 550, 0)),
		("SpecialAttack", new Vector3(0, 550, 0)),
	};

	/// <summary>
	/// Gives a character object its animeBase: a child "Anime" with the BoneAnimation and every clip,
	/// and a child "shadow" tk2d sprite.
	/// </summary>
	public static animeBase AnimeChara(GameObject chara)
	{
		GameObject animeObj = Obj("Anime", chara);
		SmoothMoves.BoneAnimation bone = animeObj.AddComponent<SmoothMoves.BoneAnimation>();
		foreach (var c in Clips)
		{
			bone.AddClip(c.name, c.length, c.loop, c.triggers);
		}
		foreach (var p in BasePoses)
		{
			bone.AddBonePose(p.clip, animeBase.BASE_NAME, p.position);
		}
		tk2dSprite shadow = Obj("shadow", chara).AddComponent<tk2dSprite>();
		return Add<animeBase>(chara, "charaAnimation", bone, "shadow", shadow);
	}

	/// <summary>An iTweenPath with its nodes, registered under its name when it wakes.</summary>
	public static iTweenPath Path(GameObject parent, string pathName, params Vector3[] nodes)
	{
		iTweenPath p = Obj("Path_" + pathName, parent).AddComponent<iTweenPath>();
		p.pathName = pathName;
		p.nodes = new List<Vector3>(nodes);
		return p;
	}
}
