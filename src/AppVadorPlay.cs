using UnityEngine;

public class AppVadorPlay : MonoBehaviour {
	public bool adNot;
	public static bool OpenAppVador = false;
	public static bool CloseAppVador;
	// Use this for initialization
	void Start () {
		
		// Setting adNot removes this object in the scenes where no ad should run.
		if(adNot)
		{	Destroy(this.gameObject);
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {

	
	}

}
