using UnityEngine;

//カメラだけ、動的に変更しないといけないので、
// Startで、２回位アップデートを行うのだ
public class AspectHelp : MonoBehaviour
{

	private AspectCamera help;
	private float timer;
	// Use this for initialization
	void Start ()
	{
		help = GetComponent<AspectCamera> ();
		help.enabled = true;


	}
	
	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;
		if(timer >= 1f){
			help.enabled = false;
			enabled = false;
		}
	}
}
