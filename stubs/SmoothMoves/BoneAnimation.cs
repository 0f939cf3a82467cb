// Stand-in for the SmoothMoves bone animation plug-in (BoneAnimation, UserTriggerDelegate,
// UserTriggerEvent), not the real plug-in: nothing is drawn. Clips (length, loop, user triggers) are
// scene data the runner adds; a playing clip sends each trigger to the registered delegate as its
// time passes. Bones are child transforms that a clip may pose (a local position while it plays);
// texture swaps and bone colours are recorded.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SmoothMoves
{
	public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

	public class UserTriggerEvent
	{
		public string tag;
	}

	public class BoneAnimation : MonoBehaviour
	{
		[System.Serializable]
		private class Clip
		{
			public string name;
			public float length;
			public bool loop;
			public (float time, string tag)[] triggers;
			public List<(string bone, Vector3 position)> poses = new List<(string bone, Vector3 position)>();
		}

		[SerializeField] private List<Clip> clips = new List<Clip>();   // copied by Instantiate
		private Clip current;
		private Clip posed;      // the clip whose poses the bones hold
		private float clipTime;
		private bool fresh;      // no frame played yet: triggers at time 0 still due
		private int playCount;   // changes when a trigger's delegate starts another clip
		private UserTriggerDelegate userTrigger;

		// Bone name -> "atlas/texture" last swapped in, and bone name -> colour last set.
		public readonly Dictionary<string, string> boneTextures = new Dictionary<string, string>();
		public readonly Dictionary<string, Color> boneColors = new Dictionary<string, Color>();

		public void AddClip(string name, float length, bool loop, params (float time, string tag)[] triggers)
		{
			clips.RemoveAll(c => c.name == name);
			clips.Add(new Clip { name = name, length = length, loop = loop, triggers = triggers.OrderBy(t => t.time).ToArray() });
		}

		// Where a bone stands while the clip plays; other clips leave it at its rest (zero).
		public void AddBonePose(string clipName, string boneName, Vector3 localPosition)
		{
			clips.Find(c => c.name == clipName).poses.Add((boneName, localPosition));
		}

		// Starts the clip from its beginning, even when it is already playing.
		public void Play(string name)
		{
			Clip clip = clips.Find(c => c.name == name);
			if (posed != null)
			{
				foreach ((string bone, Vector3 position) pose in posed.poses) GetBoneTransform(pose.bone).localPosition = Vector3.zero;
			}
			posed = clip;
			if (clip == null)
			{
				Debug.LogWarning("BoneAnimation " + gameObject.name + ": no clip " + name);
				current = null;
				return;
			}
			foreach ((string bone, Vector3 position) pose in clip.poses) GetBoneTransform(pose.bone).localPosition = pose.position;
			current = clip;
			clipTime = 0f;
			fresh = true;
			playCount++;
		}

		public void RegisterUserTriggerDelegate(UserTriggerDelegate userTriggerDelegate)
		{
			userTrigger = userTriggerDelegate;
		}

		// A direct child of that name, made on demand.
		public Transform GetBoneTransform(string boneName)
		{
			Transform bone = transform.Find(boneName);
			if (bone == null)
			{
				GameObject go = new GameObject(boneName);
				bone = go.transform;
				bone.parent = transform;
				bone.localPosition = Vector3.zero;
			}
			return bone;
		}

		public void SwapBoneTexture(string boneName, string originalTextureAtlasName, string originalTextureName,
			string newTextureAtlasName, string newTextureName)
		{
			boneTextures[boneName] = newTextureAtlasName + "/" + newTextureName;
		}

		public void SetBoneColor(string boneName, Color color, float blendingWeight)
		{
			boneColors[boneName] = color;
		}

		void Update()
		{
			if (current == null) return;
			Clip clip = current;
			int play = playCount;
			float from = clipTime;
			float to = clipTime + Time.deltaTime;
			bool includeFrom = fresh;
			fresh = false;

			while (true)
			{
				float end = Mathf.Min(to, clip.length);
				if (!Fire(clip, play, from, end, includeFrom)) return;
				if (to < clip.length || clip.length <= 0f)
				{
					clipTime = to;
					return;
				}
				if (!clip.loop)
				{
					clipTime = clip.length;
					current = null;
					return;
				}
				// Wraps to the start of the loop; triggers at time 0 fire again.
				to -= clip.length;
				from = 0f;
				includeFrom = true;
			}
		}

		// Sends the triggers with from < time <= to (from itself too when includeFrom). Returns false when
		// a delegate started another clip meanwhile.
		private bool Fire(Clip clip, int play, float from, float to, bool includeFrom)
		{
			if (clip.triggers == null) return true;
			foreach ((float time, string tag) t in clip.triggers)
			{
				bool due = (t.time > from || (includeFrom && t.time == from)) && t.time <= to;
				if (!due) continue;
				if (userTrigger != null) userTrigger(new UserTriggerEvent { tag = t.tag });
				if (playCount != play || current != clip) return false;
			}
			return true;
		}
	}
}
