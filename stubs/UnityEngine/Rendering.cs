// Stand-in for the Unity engine's camera, textures and legacy particle emitter (not the real engine): plain data, nothing is rendered.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		float? _aspect;

		// width / height of the camera's part of the screen, unless set
		public float aspect
		{
			get { return _aspect ?? Screen.width * rect.width / (Screen.height * rect.height); }
			set { _aspect = value; }
		}
		public void ResetAspect() { _aspect = null; }
	}

	public class Texture : Object
	{
		[SerializeField] int _width, _height;
		public Texture() { }
		internal Texture(int width, int height) { _width = width; _height = height; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
	}

}

namespace UnityEngine
{
	// the legacy particle component: only named as a field type by src/
	public class ParticleEmitter : Component { }
}
