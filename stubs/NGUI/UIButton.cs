// Stand-in for NGUI's UIButton (not the real plug-in): OnClick (sent by the runner's tap) runs the
// onClick list while the button is enabled and its object is active.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public void OnClick()
	{
		if (enabled && gameObject.activeInHierarchy)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
