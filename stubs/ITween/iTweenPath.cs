// Stand-in for iTween's iTweenPath component (not the real library): a named list of points that the
// runner places in a scene; iTweenPath.GetPath(name) returns a copy of them.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	private static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void Awake()
	{
		paths[pathName] = this;
	}

	void OnEnable()
	{
		paths[pathName] = this;
	}

	void OnDestroy()
	{
		iTweenPath registered;
		if (paths.TryGetValue(pathName, out registered) && ReferenceEquals(registered, this)) paths.Remove(pathName);
	}

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (paths.TryGetValue(requestedName, out path)) return path.nodes.ToArray();
		Debug.LogWarning("iTweenPath: no path named " + requestedName);
		return null;
	}
}
