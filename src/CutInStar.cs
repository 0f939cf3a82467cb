/*
 * Gives a star a random start position, size, spin and opacity, then moves it in a straight line
 * to local x 1000 after a random delay of about 0.12 to 1.64 seconds.
 */
using UnityEngine;

public class CutInStar : MonoBehaviour {
	
	private UISprite sprite;

	private bool turnAlphe;
	
	void Start () {
		transform.localPosition = new Vector3(Random.Range(-320,-360),Random.Range(60,-60));
		float scale =  Random.Range(0.8f,1.8f);

		transform.localScale = new Vector3(scale,scale);

		iTween.MoveTo(gameObject, iTween.Hash("x",1000,
		                                      "time",Random.Range(0.95f,1.05f),
		                                      "easetype",iTween.EaseType.linear,"islocal",true,
		                                      "delay",Random.Range(0.12f,1.64f)));
		transform.localRotation = Quaternion.Euler(0,0,Random.Range(0,360));

		sprite = GetComponent<UISprite> ();

		sprite.alpha = Random.Range(0.45f,1f);

	}

	void Update () {

	}
}
