/*
 * Turns on the AspectCamera on this object at Start, then switches off both it and itself once one
 * second of frame time has accumulated.
 */
using UnityEngine;

//カメラだけ、動的に変更しないといけないので、
// Startで、２回位アップデートを行うのだ
public class AspectHelp : MonoBehaviour
{

	private AspectCamera aspectCamera;
	private float timer;
	// Use this for initialization
	void Start ()
	{
		aspectCamera = GetComponent<AspectCamera> ();
		aspectCamera.enabled = true;


	}
	
	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;
		if(timer >= 1f){
			aspectCamera.enabled = false;
			enabled = false;
		}
	}
}
