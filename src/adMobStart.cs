/*
 * Holds per-platform AdMob ad unit IDs and an inspector choice of top or under-banner placement.
 * It also has public static flags other classes can set to request opening or closing the ad.
 */
using UnityEngine;

public class adMobStart : MonoBehaviour {
		private const string IPHONE_KEY = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";		/* iOS用広告ID */
		private const string ANDROID_KEY = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";	/* Android用広告ID */
	private bool open=false;
	
	[SerializeField]
	private bool TopFlag = false;		// true の時はTopにアイコン表示。falseの時はバナーの下にアイコン表示
	
	private static bool top = false;
	public static bool  firstInit=false;
	public static bool admobOpenFlag;
	public static bool admobCloseFlag;
	void Start () {
		
	}
	 
	// Update is called once per frame
	void Update () {
	}
	
	void openAdmob()
 {
	}

	void closeAdmob()
    {
	}

	
	
	void OnDisable()
	{
	}
}
