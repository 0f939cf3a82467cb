// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (not the real engine):
// components on a GameObject, enabled, Invoke (and CancelInvoke) by name in scaled time, coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject hostGo;
		internal bool hostAwoken, hostStarted;
		internal long hostOrder;

		public GameObject gameObject { get { return hostGo; } }
		public Transform transform { get { return hostGo.transform; } }
		public override string name { get { return hostGo != null ? hostGo.name : base.name; } set { if (hostGo != null) hostGo.name = value; else base.name = value; } }

		public T GetComponent<T>() { return hostGo.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return hostGo.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, SendMessageOptions options) { hostGo.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (hostGo == null || !hostAwoken || !hostGo.activeInHierarchy || hostGo.isPrefab) return;
				Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal void SetEnabledQuiet(bool value) { _enabled = value; }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
	}
}
