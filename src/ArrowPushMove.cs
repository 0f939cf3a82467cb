/*
 * Swings the object left and back along its local x from its start position. It moves toward 40
 * units left until it passes 30 left, then toward 5 units right until it is back at the start, and
 * repeats.
 */
using UnityEngine;

public class ArrowPushMove : MonoBehaviour {

	private bool turn = false;
	
	private float firstX;

	// Use this for initialization
	void Start () {
		firstX = transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		if(!turn)
		{	iTween.MoveUpdate(this.gameObject,iTween.Hash("x",firstX-40,"time",1.5f,"islocal",true,
			                                           "easetype",iTween.EaseType.linear));
			if(transform.localPosition.x <= firstX-30f)
			{
				turn = true;
			}
		}
		else{
			iTween.MoveUpdate(this.gameObject,iTween.Hash("x",firstX+5,"time",1.5f,"islocal",true,
			                                           "easetype",iTween.EaseType.linear));
			if(transform.localPosition.x >= firstX)
			{
				turn = false;
			}
		}
		
	}
}
