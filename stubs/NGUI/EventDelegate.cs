// Stand-in for NGUI's EventDelegate (not the real plug-in): a callback, either a C# delegate or a
// method found by name on a MonoBehaviour, and running a list of them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	private Callback callback;

	// A method by name, kept as a scene keeps it, so Instantiate points the copy at the copied target.
	[SerializeField] private MonoBehaviour target;
	[SerializeField] private string methodName;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (callback != null)
		{
			callback();
			return;
		}
		if (target == null) return;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo method = t.GetMethod(methodName, flags | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(target, null);
				return;
			}
		}
		Debug.LogWarning("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
	}

	// Runs by index, so a callback that clears or refills the list ends the run cleanly.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
		{
			list[i].Execute();
		}
	}
}
