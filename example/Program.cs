/*
 * Drives the game without a screen: Main registers the scenes, loads the first one and feeds each
 * line of standard input to Commands.Run, printing an echo and the reply. Commands turns each
 * command into calls on Host (touches, waits, scene loads, GUI presses) or into direct changes of
 * NGUI widgets found by name. It then calls Host.Step so the change takes effect before the reply.
 * FindObject resolves names against Host.Objects and prefers drawn objects; Show walks the same
 * objects to print the screen as text. The touch point is kept between commands so release reuses
 * the last press or drag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The runner's entry: registers the scenes, loads "Logo", then runs one typed command per line
/// from standard input until its end (or "quit").
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// UTF-8 output, so the Japanese label texts that Show prints come out intact.
		Console.OutputEncoding = Encoding.UTF8;
		Scenes.RegisterAll();
		// The first scene loads before any input is read, and its report prints first.
		Console.WriteLine(Commands.Run("load Logo"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with '#' are skipped without an echo, so a command
			// script can carry its own notes.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Console.WriteLine(Commands.Run(line));
			// Checked after the reply, so 'quit' still prints before the loop ends.
			if (Commands.Quit) break;
		}
		// Reached both at the end of input and after quit.
		Host.Quit();
	}
}

/// <summary>
/// The commands a person (or a test) gives the runner. Each returns the text it prints.
///   tap NAME | press X Y | drag X Y | release | wait SECONDS | bar NAME VALUE | type NAME TEXT |
///   gui CAPTION | debug on | load SCENE | show | quit
/// NAME is an object's name; "Parent/Name" picks the one under an object called Parent.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Set only by the quit command; Main reads it after every line.
	/// </summary>
	public static bool Quit;
	/// <summary>
	/// The last point given by press or drag. Release sends it again with the touch no longer held.
	/// </summary>
	static Vector2 touch;

	public static string Run(string line)
	{
		// Splits at the first run of spaces into at most two parts, so names and typed text keep
		// their inner spaces. 'type MyName hello world' gives cmd 'type' and rest 'MyName hello
		// world'.
		string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// Command words ignore case; their arguments do not.
		string cmd = w[0].ToLowerInvariant();
		string rest = w.Length > 1 ? w[1].Trim() : "";
		// Any exception, from a bad number to one thrown inside game code, becomes an error reply,
		// so the input loop carries on.
		try
		{
			switch (cmd)
			{
				case "tap": return Tap(rest);
				// press and drag both send a held touch; only the reply's wording differs.
				case "press": return Touch(rest, true, "pressed");
				case "drag": return Touch(rest, true, "dragged to");
				case "release":
					// Uses the stored point, so a release before any press sends (0,0).
					Host.Touch(touch, false);
					Host.Step();
					return "released at " + touch.x + " " + touch.y;
				case "wait":
					// Invariant culture, so '0.5' parses the same under any machine locale.
					float s = float.Parse(rest, CultureInfo.InvariantCulture);
					Host.Wait(s);
					return "waited " + s + " s (scene " + Host.SceneName + ")";
				case "bar": return Bar(rest);
				case "type": return TypeText(rest);
				case "gui": return Gui(rest);
				case "debug":
					// Any argument but 'off' turns the flag on, so a bare 'debug' sets it true.
					Library.DEBUG = rest != "off";
					return "Library.DEBUG = " + Library.DEBUG;
				case "load":
					// Runs the scene's first frame (and that of a scene it goes on to at once).
					Host.LoadScene(rest);
					// Steps until a step leaves the name unchanged. If scene A moves to B in its
					// first frame: null vs A, so step to B; A vs B, so step again; B vs B, so
					// stop, after two steps.
					for (string was = null; was != Host.SceneName; ) { was = Host.SceneName; Host.Step(); }
					return "loaded scene " + Host.SceneName;
				case "show": return Show();
				case "quit":
					Quit = true;
					return "quit";
			}
			return "unknown command: " + cmd + " (tap, press, drag, release, wait, bar, type, gui, debug on, load, show, quit)";
		}
		catch (Exception e)
		{
			return "error: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
		}
	}

	// ---------------------------------------------------------------- finding objects

	/// <summary>Live objects matching NAME or Parent/NAME; visible ones first.</summary>
	public static GameObject FindObject(string path)
	{
		// The last part names the object. Each earlier part must match some ancestor, searched
		// upward in order from the nearest, and need not be a direct parent. For example,
		// 'Help/HelpClose' finds HelpClose anywhere below an object called Help.
		string[] parts = path.Split('/');
		string name = parts[parts.Length - 1];
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject go in Host.Objects)
		{
			if (!SameName(go.name, name)) continue;
			Transform t = go.transform.parent;
			bool ok = true;
			for (int i = parts.Length - 2; i >= 0; i--)
			{
				while (t != null && !SameName(t.name, parts[i])) t = t.parent;
				if (t == null) { ok = false; break; }
				t = t.parent;
			}
			if (ok) found.Add(go);
		}
		// The first drawn match wins, else the first match at all, else null.
		return found.FirstOrDefault(OnScreen) ?? found.FirstOrDefault();
	}

	// As in the engine, an inactive object, or one under a zero scale, is not drawn and cannot be touched.
	static bool OnScreen(GameObject go)
	{
		Vector3 scale = go.transform.lossyScale;
		return go.activeInHierarchy && scale.x != 0f && scale.y != 0f;
	}

	// Copies made by Instantiate carry "(Clone)" after the prefab's name.
	static bool SameName(string objName, string name)
	{
		// 'TitleUI' also matches 'TitleUI(Clone)', but not a copy of a copy, which carries two
		// suffixes.
		return objName == name || objName == name + "(Clone)";
	}

	static string Tap(string name)
	{
		GameObject go = FindObject(name);
		if (go == null) return "no object named " + name;
		// Checks run in order: found, drawn, then button enabled. An object with no UIButton can
		// still be tapped.
		if (!OnScreen(go)) return name + " is not on screen (" + (go.activeInHierarchy ? "zero scale)" : "inactive)");
		UIButton b = go.GetComponent<UIButton>();
		if (b != null && !b.enabled) return name + ": button is disabled";
		// Sends OnClick, the message NGUI delivers on a click; DontRequireReceiver keeps an object
		// with no handler from raising an error.
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Step();
		return "tapped " + name;
	}

	static string Touch(string rest, bool held, string what)
	{
		string[] xy = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Needs two numbers. With fewer, the indexing throws and Run reports it; extra words are
		// ignored.
		touch = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		Host.Touch(touch, held);
		Host.Step();
		return what + " " + touch.x + " " + touch.y;
	}

	static string Bar(string rest)
	{
		// The value is the last word, so the name may hold spaces: 'bar BgmBar 0.5' gives name
		// 'BgmBar' and value 0.5. With no space at all, Substring throws and Run reports the
		// error.
		int sp = rest.LastIndexOf(' ');
		string name = rest.Substring(0, sp);
		float v = float.Parse(rest.Substring(sp + 1), CultureInfo.InvariantCulture);
		GameObject go = FindObject(name);
		UISlider bar = go != null ? go.GetComponent<UISlider>() : null;
		if (bar == null) return "no bar named " + name;
		bar.value = v;
		Host.Step();
		// The value is read back after the step, so the reply shows what the slider holds at that
		// point.
		return name + " = " + bar.value;
	}

	static string TypeText(string rest)
	{
		// The name is the first word and the text is the rest; with no space, the text is empty.
		int sp = rest.IndexOf(' ');
		string name = sp < 0 ? rest : rest.Substring(0, sp);
		string text = sp < 0 ? "" : rest.Substring(sp + 1);
		GameObject go = FindObject(name);
		UIInput input = go != null ? go.GetComponent<UIInput>() : null;
		if (input == null) return "no input named " + name;
		input.value = text;
		// Submit fires the input's onSubmit delegates, such as the rename field's checkKeyboard
		// hook built in TitleScene.
		input.Submit();
		Host.Step();
		return "typed \"" + text + "\" into " + name + " and submitted";
	}

	static string Gui(string caption)
	{
		// The caption may be given by its start (captions can hold changing numbers).
		if (!Host.GuiTexts.Any(t => t.StartsWith(caption))) return "no GUI button \"" + caption + "\" on screen";
		Host.PressGui(caption);
		Host.Step();
		// GuiPressed stays null when a caption matched on screen but no button took the press.
		return Host.GuiPressed != null ? "pressed GUI button \"" + Host.GuiPressed + "\"" : "no GUI button \"" + caption + "\" took the press";
	}

	// ---------------------------------------------------------------- show

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene: " + Host.SceneName + "   time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, timeScale " + Time.timeScale);
		if (UIManager.main != null)
		{
			// Reads the UIManager's private UIs list by field name and lists the types of the
			// screens that are Active.
			List<UIBase> uis = Host.Get<List<UIBase>>(UIManager.main, "UIs");
			if (uis != null)
			{
				sb.AppendLine("screens open: " + string.Join(", ", uis.Where(u => u != null && u.Active).Select(u => u.type.ToString())));
			}
		}
		// Labels, buttons, sprites, bars, numbers and characters come only from drawn objects. The
		// equipment, life, stage and sound lines below search the scene by type instead.
		List<GameObject> live = Host.Objects.Where(OnScreen).ToList();
		StringBuilder labels = new StringBuilder();
		foreach (GameObject go in live)
		{
			foreach (UILabel l in go.GetComponents<UILabel>())
			{
				// Line breaks print as ' / ' so each label stays on one line.
				if (!string.IsNullOrEmpty(l.text)) labels.AppendLine("  [" + go.name + "] " + l.text.Replace("\n", " / "));
			}
		}
		if (labels.Length > 0) sb.Append("labels:\n" + labels);
		List<string> buttons = new List<string>();
		List<string> sprites = new List<string>();
		foreach (GameObject go in live)
		{
			if (go.GetComponent<UIButton>() != null && go.GetComponent<UIButton>().enabled)
			{
				// Buttons parked beyond the screen's edge (|x| of 800 or more) are marked.
				float x = go.transform.localPosition.x;
				buttons.Add(go.name + (x <= -800f || x >= 800f ? "(off screen)" : ""));
			}
			foreach (UISprite s in go.GetComponents<UISprite>())
			{
				// An alpha below 1 is appended, for example '(a0.50)'.
				if (!string.IsNullOrEmpty(s.spriteName)) sprites.Add(go.name + "=" + s.spriteName + (s.alpha < 1f ? "(a" + s.alpha.ToString("0.00", CultureInfo.InvariantCulture) + ")" : ""));
			}
			foreach (UITexture tx in go.GetComponents<UITexture>())
			{
				// A texture is marked black only when its colour's red, green and blue sum to
				// zero.
				sprites.Add(go.name + "=texture" + (tx.color.r + tx.color.g + tx.color.b == 0f ? "(black)" : "") + (tx.alpha < 1f ? "(a" + tx.alpha.ToString("0.00", CultureInfo.InvariantCulture) + ")" : ""));
			}
			foreach (tk2dBaseSprite s in go.GetComponents<tk2dBaseSprite>())
			{
				if (!string.IsNullOrEmpty(s.spriteName)) sprites.Add(go.name + "=" + s.spriteName);
			}
		}
		List<string> bars = new List<string>();
		foreach (GameObject go in live)
		{
			foreach (UISlider b in go.GetComponents<UISlider>()) bars.Add(go.name + "=" + b.value.ToString("0.00", CultureInfo.InvariantCulture));
		}
		if (bars.Count > 0) sb.AppendLine("bars: " + string.Join(", ", bars));
		if (buttons.Count > 0) sb.AppendLine("buttons: " + string.Join(", ", buttons));
		if (sprites.Count > 0) sb.AppendLine("sprites: " + string.Join(", ", sprites));
		List<string> numbers = new List<string>();
		foreach (GameObject go in live)
		{
			// The shown value is each digit display's private oldNum field, read by name.
			foreach (number n in go.GetComponents<number>()) numbers.Add(go.name + "=" + Host.Get<int>(n, "oldNum"));
			foreach (numberTk n in go.GetComponents<numberTk>()) numbers.Add(go.name + "=" + Host.Get<int>(n, "oldNum"));
		}
		if (numbers.Count > 0) sb.AppendLine("numbers: " + string.Join(", ", numbers));
		List<string> charas = new List<string>();
		foreach (GameObject go in live)
		{
			animeBase a = go.GetComponent<animeBase>();
			if (a == null) continue;
			TitleCharaMove t = go.GetComponent<TitleCharaMove>();
			string look = "";
			if (a.charaAnimation != null)
			{
				string tex;
				Color col;
				// The look is the Body bone's texture path up to its first '/', plus a mark when
				// the Body colour is black.
				if (a.charaAnimation.boneTextures.TryGetValue("Body", out tex)) look += " " + tex.Split('/')[0];
				if (a.charaAnimation.boneColors.TryGetValue("Body", out col) && col.r + col.g + col.b == 0f) look += " (black)";
			}
			// Title characters add '#' and their number; x is the local position rounded to a
			// whole unit.
			charas.Add(go.name + (t != null ? "#" + t.number : "") + " " + a.getAnimeName() + look + " x=" + go.transform.localPosition.x.ToString("0", CultureInfo.InvariantCulture));
		}
		if (charas.Count > 0) sb.AppendLine("characters: " + string.Join(", ", charas));
		foreach (InvEquipment eq in UnityEngine.Object.FindObjectsOfType<InvEquipment>())
		{
			sb.AppendLine("equipped on " + eq.name + ": " + string.Join(", ", eq.equippedItems.Select(i => i.baseItem.name + " (" + i.quality + ", lv " + i.itemLevel + ")")));
		}
		foreach (PlayerBase p in UnityEngine.Object.FindObjectsOfType<PlayerBase>())
		{
			sb.AppendLine("player life " + p.getLife() + "/" + p.getLifeMax());
		}
		foreach (EnemyBase e in UnityEngine.Object.FindObjectsOfType<EnemyBase>())
		{
			sb.AppendLine("enemy " + e.name + " life " + e.getLife() + "/" + e.getLifeMax());
		}
		// The stage line appears only in the Game scene, even when a StageManager exists
		// elsewhere.
		if (StageManager.GetInstance() != null && Host.SceneName == "Game")
		{
			sb.AppendLine("stage: " + StageManager.GetInstance().getScene() + ", score " + StageManager.GetInstance().getScore());
		}
		List<string> sounds = new List<string>();
		if (SoundBgm.main != null && SoundBgm.main.audios != null)
		{
			foreach (AudioSource a in SoundBgm.main.audios)
			{
				if (a != null && a.isPlaying) sounds.Add("BGM " + a.clip.name + " vol " + a.volume.ToString("0.00", CultureInfo.InvariantCulture));
			}
		}
		if (SoundManager.main != null)
		{
			foreach (AudioSource a in SoundManager.main.GetComponentsInChildren<AudioSource>(true))
			{
				if (a.isPlaying && a.clip != null) sounds.Add("SE " + a.clip.name + " vol " + a.volume.ToString("0.00", CultureInfo.InvariantCulture));
			}
		}
		if (sounds.Count > 0) sb.AppendLine("sound: " + string.Join(", ", sounds));
		if (Host.GuiTexts.Count > 0) sb.AppendLine("GUI: " + string.Join(" | ", Host.GuiTexts));
		// TrimEnd drops the last line break, so Main's WriteLine adds no blank line.
		return sb.ToString().TrimEnd();
	}
}
