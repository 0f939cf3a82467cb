// Stand-in for NGUI's UIButtonActivate (not the real plug-in): a click (OnClick, sent by the
// runner's tap) sets the target object's active state, as a scene wires it.
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null) target.SetActive(state);
	}
}
