// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (not the real engine):
// components on a GameObject, enabled, Invoke by name in scaled time, coroutines.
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
		public string tag { get { return hostGo.tag; } set { hostGo.tag = value; } }

		public T GetComponent<T>() { return hostGo.GetComponent<T>(); }
		public Component GetComponent(Type type) { return hostGo.GetComponent(type); }
		public T[] GetComponents<T>() { return hostGo.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return hostGo.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return hostGo.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return hostGo.GetComponentsInChildren<T>(includeInactive); }
		public T AddComponent<T>() where T : Component { return hostGo.AddComponent<T>(); }

		public void SendMessage(string methodName) { hostGo.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { hostGo.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { hostGo.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { hostGo.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { hostGo.BroadcastMessage(methodName, value, options); }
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
		public bool isActiveAndEnabled { get { return _enabled && hostGo != null && hostGo.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Host.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? Host.FindMethod(GetType(), methodName, -1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Host.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c.Holds(routine)); }
		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

		public static void print(object message) { Debug.Log(message); }
	}
}
