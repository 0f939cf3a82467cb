// Stand-in for the Unity engine's 2D physics (not the real engine): Rigidbody2D (gravity, AddForce, velocity moving
// the object, isKinematic) and BoxCollider2D boxes; two enabled boxes that start to overlap both get OnCollisionEnter2D.
// The 3D BoxCollider is only a field type.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static readonly List<BoxCollider2D> boxes = new List<BoxCollider2D>();
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		static bool Live(Component c) { return c.hostGo != null && !c.hostDestroyed && !c.hostGo.isPrefab; }

		internal static void Step(float dt)
		{
			bodies.RemoveAll(b => b.hostDestroyed);
			boxes.RemoveAll(b => b.hostDestroyed);
			foreach (Rigidbody2D body in bodies.Where(Live).ToList()) body.Step(dt);

			// Any two enabled boxes on different active objects count as colliding here, with or
			// without a Rigidbody2D, and they pass through each other; Unity needs a Rigidbody2D
			// on at least one of them and pushes dynamic bodies apart.
			var live = boxes.Where(b => Live(b) && b.enabled && b.hostGo.activeInHierarchy).OrderBy(b => b.hostOrder).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
					if (live[i].hostGo != live[j].hostGo && live[i].Overlaps(live[j])) now.Add((live[i], live[j]));
			var started = now.Where(p => !contacts.Contains(p)).ToList();
			contacts.Clear();
			contacts.UnionWith(now);
			foreach (var (a, b) in started)
			{
				Send(a, b);
				Send(b, a);
			}
		}

		static void Send(BoxCollider2D to, BoxCollider2D other)
		{
			if (!Live(to) || !Live(other)) return;
			var collision = new Collision2D(other);
			foreach (Component c in to.hostGo.components.ToList())
				if (c is MonoBehaviour && !c.hostDestroyed) Host.Call(c, "OnCollisionEnter2D", collision);
		}

		internal static void Reset() { bodies.Clear(); boxes.Clear(); contacts.Clear(); gravity = new Vector2(0, -9.81f); }
	}

	public class Rigidbody2D : Component
	{
		[SerializeField] bool _isKinematic;
		[SerializeField] float _mass = 1f;
		[SerializeField] float _gravityScale = 1f;
		Vector2 _velocity;
		Vector2 force;

		public Rigidbody2D() { Physics2D.bodies.Add(this); }

		public bool isKinematic { get { return _isKinematic; } set { _isKinematic = value; } }
		public float mass { get { return _mass; } set { _mass = value; } }
		public float gravityScale { get { return _gravityScale; } set { _gravityScale = value; } }

		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse) _velocity += f / _mass;
			else force += f;
		}

		// Force is applied over one fixed physics step, as the engine does; velocity then moves the object by frame time.
		internal void Step(float dt)
		{
			if (!hostGo.activeInHierarchy) { _velocity = Vector2.zero; force = Vector2.zero; return; }
			// A kinematic body does not move at all here, whereas in Unity a kinematic Rigidbody2D
			// still moves by its velocity and only gravity and forces leave it alone.
			if (_isKinematic) { force = Vector2.zero; return; }
			_velocity += force / _mass * Time.fixedDeltaTime;
			force = Vector2.zero;
			_velocity += Physics2D.gravity * _gravityScale * dt;
			transform.position = transform.position + (Vector3)(_velocity * dt);
		}
	}

	public class Collider2D : Behaviour
	{
		[SerializeField] Vector2 _offset;
		public Vector2 offset { get { return _offset; } set { _offset = value; } }
		public Rigidbody2D attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody2D>(); if (r != null) return r; } return null; }
		}
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 _size = Vector2.one;

		public BoxCollider2D() { Physics2D.boxes.Add(this); }

		public Vector2 size { get { return _size; } set { _size = value; } }

		// World box: centre = position + offset scaled by lossy scale, size scaled by |lossy scale| (rotation ignored).
		internal Rect WorldBox()
		{
			Vector3 s = transform.lossyScale;
			Vector3 p = transform.position;
			float w = _size.x * Mathf.Abs(s.x), h = _size.y * Mathf.Abs(s.y);
			float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
			return new Rect(cx - w / 2, cy - h / 2, w, h);
		}
		internal bool Overlaps(BoxCollider2D other)
		{
			Rect a = WorldBox(), b = other.WorldBox();
			return a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax;
		}
	}

	public class Collision2D
	{
		internal Collision2D(Collider2D other)
		{
			collider = other;
			gameObject = other.gameObject;
			rigidbody = other.attachedRigidbody;
		}
		public GameObject gameObject { get; }
		public Collider2D collider { get; }
		public Rigidbody2D rigidbody { get; }
	}
}

namespace UnityEngine
{
	// the 3D collider: only named as a field type by src/
	public class Collider : Component { }
	public class BoxCollider : Collider { }
}
