// Stand-in for the iTween tweening plug-in (not the real library): each tween is an iTween component
// on its target, updated by the engine every frame. It moves, scales or rotates over "time" after
// "delay" (local or world, in real frame time when "ignoretimescale" is set), follows a "path" as a
// polyline, loops by "looptype", shakes then restores, and sends "oncomplete" to "oncompletetarget".
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutExpo,
		easeInBack,
		easeOutBack,
		easeOutBounce,
		easeInOutBounce,
		easeOutElastic,
		easeInOutElastic,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	private enum Kind
	{
		Move,
		Scale,
		Rotate,
		ShakePosition,
		ShakeScale,
	}

	private Kind kind;
	private Hashtable args;
	private float time;
	private float delay;
	private float elapsed;
	private bool islocal;
	private bool realTime;
	private EaseType easeType;
	private LoopType loopType;
	private bool started;
	private bool stopped;
	private bool reverse;        // pingPong on its way back
	private Vector3 from;        // start value; for a shake, the value it rests at
	private Vector3 to;          // end value; for a shake, the amount
	private List<Vector3> points; // MoveTo along a path

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.ShakePosition, args); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, Kind.ShakeScale, args); }

	// Called every frame by the caller: moves part of the way toward the target (more for a short "time").
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		bool local = GetBool(args, "islocal");
		Vector3 current = local ? target.transform.localPosition : target.transform.position;
		Vector3 next = Vector3.Lerp(current, Target(args, current, "position"), UpdateFraction(args));
		if (local) target.transform.localPosition = next;
		else target.transform.position = next;
	}

	public static void ScaleUpdate(GameObject target, Hashtable args)
	{
		Vector3 current = target.transform.localScale;
		target.transform.localScale = Vector3.Lerp(current, Target(args, current, "scale"), UpdateFraction(args));
	}

	// Removes every tween on the object; a shake puts its value back first.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Kill();
		}
	}

	// Nothing to prepare in this stand-in.
	public static void Init(GameObject target)
	{
	}

	// A new tween replaces a running one of the same kind on the object.
	private static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind) old.Kill();
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = GetFloat(args, "time", 1f);
		tween.delay = GetFloat(args, "delay", 0f);
		tween.islocal = GetBool(args, "islocal");
		tween.realTime = GetBool(args, "ignoretimescale");
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.loopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
	}

	private void Kill()
	{
		if (stopped) return;
		if (started && (kind == Kind.ShakePosition || kind == Kind.ShakeScale)) Set(from);
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		if (args == null)
		{
			// A copy made by Instantiate carries no tween.
			Kill();
			return;
		}
		float dt = realTime ? Host.FrameTime : Time.deltaTime;
		if (!started)
		{
			delay -= dt;
			if (delay > 0f) return;
			Begin();
			started = true;
			dt = -delay;
		}
		elapsed += dt;
		if (time > 0f && elapsed < time)
		{
			Apply(elapsed / time);
			return;
		}
		if (loopType == LoopType.none || time <= 0f)
		{
			Apply(1f);
			Complete();
			return;
		}
		while (elapsed >= time)
		{
			elapsed -= time;
			if (loopType == LoopType.pingPong) reverse = !reverse;
		}
		Apply(elapsed / time);
	}

	// Start values are taken when the delay is over.
	private void Begin()
	{
		switch (kind)
		{
			case Kind.Move:
				Vector3 position = islocal ? transform.localPosition : transform.position;
				if (args.ContainsKey("path"))
				{
					points = new List<Vector3>((Vector3[])args["path"]);
					if (points.Count > 0 && points[0] != position) points.Insert(0, position);
				}
				from = position;
				to = Target(args, position, "position");
				break;
			case Kind.Scale:
				from = transform.localScale;
				to = Target(args, from, "scale");
				break;
			case Kind.Rotate:
				from = islocal ? transform.localEulerAngles : transform.eulerAngles;
				Vector3 goal = Target(args, from, "rotation");
				// Turns the short way round.
				to = from + new Vector3(DeltaAngle(from.x, goal.x), DeltaAngle(from.y, goal.y), DeltaAngle(from.z, goal.z));
				break;
			case Kind.ShakePosition:
				from = transform.localPosition;
				to = Target(args, Vector3.zero, "amount");
				break;
			case Kind.ShakeScale:
				from = transform.localScale;
				to = Target(args, Vector3.zero, "amount");
				break;
		}
	}

	private void Apply(float percent)
	{
		if (kind == Kind.ShakePosition || kind == Kind.ShakeScale)
		{
			// The jitter fades out over the time; the rest value comes back at the end.
			if (percent >= 1f)
			{
				Set(from);
				return;
			}
			Vector3 amount = to * (1f - percent);
			Set(from + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z)));
			return;
		}
		float e = Ease(easeType, reverse ? 1f - percent : percent);
		if (points != null)
		{
			Set(PointOnPath(e));
			return;
		}
		Set(from + (to - from) * e);
	}

	private void Set(Vector3 value)
	{
		switch (kind)
		{
			case Kind.Move:
			case Kind.ShakePosition:
				if (islocal || kind == Kind.ShakePosition) transform.localPosition = value;
				else transform.position = value;
				break;
			case Kind.Scale:
			case Kind.ShakeScale:
				transform.localScale = value;
				break;
			case Kind.Rotate:
				if (islocal) transform.localEulerAngles = value;
				else transform.eulerAngles = value;
				break;
		}
	}

	private void Complete()
	{
		stopped = true;
		Destroy(this);
		if (!args.ContainsKey("oncomplete")) return;
		string method = (string)args["oncomplete"];
		GameObject target = args["oncompletetarget"] as GameObject;
		if (target == null) target = gameObject;
		if (args.ContainsKey("oncompleteparams")) target.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	// Distance along the polyline, in proportion to its length.
	private Vector3 PointOnPath(float percent)
	{
		if (points.Count == 0) return transform.localPosition;
		float total = 0f;
		for (int i = 1; i < points.Count; i++) total += Vector3.Distance(points[i - 1], points[i]);
		if (total <= 0f) return points[points.Count - 1];
		float left = Mathf.Clamp01(percent) * total;
		for (int i = 1; i < points.Count; i++)
		{
			float length = Vector3.Distance(points[i - 1], points[i]);
			if (left <= length && length > 0f) return points[i - 1] + (points[i] - points[i - 1]) * (left / length);
			left -= length;
		}
		return points[points.Count - 1];
	}

	// The whole value from a Vector3 under key, then single axes from "x", "y", "z".
	private static Vector3 Target(Hashtable args, Vector3 current, string key)
	{
		Vector3 v = args.ContainsKey(key) ? (Vector3)args[key] : current;
		v.x = GetFloat(args, "x", v.x);
		v.y = GetFloat(args, "y", v.y);
		v.z = GetFloat(args, "z", v.z);
		return v;
	}

	private static float UpdateFraction(Hashtable args)
	{
		float t = GetFloat(args, "time", 1f);
		float dt = GetBool(args, "ignoretimescale") ? Host.FrameTime : Time.deltaTime;
		return t > 0f ? Mathf.Clamp01(dt * 4f / t) : 1f;
	}

	// Numbers may come as int, float or double.
	private static float GetFloat(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	private static bool GetBool(Hashtable args, string key)
	{
		return args.ContainsKey(key) && (bool)args[key];
	}

	private static float DeltaAngle(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	private static float Ease(EaseType type, float t)
	{
		const float back = 1.70158f;
		switch (type)
		{
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInBack:
				return t * t * ((back + 1f) * t - back);
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * ((back + 1f) * t + back) + 1f;
			case EaseType.easeOutBounce:
				return OutBounce(t);
			case EaseType.easeInOutBounce:
				return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) * 0.5f : OutBounce(2f * t - 1f) * 0.5f + 0.5f;
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			case EaseType.easeInOutElastic:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				float u = 2f * t - 1f;
				float wave = Mathf.Sin((u - 0.1125f) * (2f * Mathf.PI) / 0.45f);
				return u < 0f ? -0.5f * Mathf.Pow(2f, 10f * u) * wave : 0.5f * Mathf.Pow(2f, -10f * u) * wave + 1f;
			default:
				return t;
		}
	}

	private static float OutBounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
