/*
 * Mirrors this UILabel's text into all child UILabels in subColor each frame while updateFlag is
 * set.
 */
using UnityEngine;

public class LabelChanger : MonoBehaviour
{
	public bool updateFlag = true;

	private UILabel myLael;
	
	public Color MainColor;

	private UILabel[] subLabel;
	public Color subColor;

	// Use this for initialization
	void Start ()
	{
		myLael = this.GetComponent<UILabel> ();
		subLabel = this.gameObject.GetComponentsInChildren<UILabel> ();
		updateFlag = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (updateFlag) {
			foreach (UILabel l in subLabel) {
				l.text = myLael.text;
				l.color = subColor;
			}

			updateFlag = true;

			// This comes after the loop because GetComponentsInChildren also returns this object's
			// own label, which the loop has just set to subColor.
			myLael.color = MainColor;
		}
	
	}
}
