// Stand-in for NGUI's UIInput (not the real plug-in): the typed value, shown on its label, and the
// onSubmit list run by Submit (the runner types a name and submits).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] private string mValue = string.Empty;

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? string.Empty;
			if (label != null) label.text = mValue;
		}
	}

	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}
}
