// Stand-in for NGUI's UISlider and UIScrollBar (not the real plug-in): a value from 0 to 1; a change
// runs the onChange list that the scene wires.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] private float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIScrollBar : UISlider
{
}
