/*
 * Runs a small state machine for a Facebook posting request: FaceBookGo accepts a request only
 * while idle and remembers the caller, and the event handlers return to idle and report back to
 * that caller by SendMessage.
 */
using UnityEngine;


public class FaceBookMove : MonoBehaviour
{
	const int WaitScene = 0;
	const int LogInScene = 1;
	const int PostScene = 2;
	const int PostWait = 3;
	/// <summary>
	/// This is set in Start, so GetInstance returns null until this component has started.
	/// </summary>
	private static FaceBookMove main;

	private bool InitOk;
	private bool logInOk;
	private int scene;
	private GameObject returnObj;

	// Use this for initialization
	void Start ()
	{
		main = this;
	}
	
	// Update is called once per frame
	void Update ()
	{

		switch (scene) {
		case WaitScene:
			break;
		case LogInScene:
			break;
		case PostScene:
			// PostScene lasts one frame before it moves on to PostWait.
			scene = PostWait;
			break;
		case PostWait:
			break;

		}
	}

	public static FaceBookMove GetInstance ()
	{
		return main;
	}
	
	public void FaceBookGo (GameObject obj)
	{
		// While a request is in progress, further calls return without changing the state or the
		// caller.
		if (scene != WaitScene)
			return;

		returnObj = obj;
		
		if (!InitOk) {
			InitFaceBook ();
		}
		
		
		// isLogIn always returns false, so this path always goes to LogInScene and Login.
		if (isLogIn ()) {
			scene = PostScene;
		} else {
			scene = LogInScene;
			Login ();
		}
		
	}
	
	public void InitFaceBook ()
	{
		Library.LogNumber ("InitFaceBook ", 15);
		


	}

	private void Login ()
	{
		Library.LogNumber ("Login ", 15);


	}
	
	private bool isLogIn ()
	{
		return false;
	}
	
	//ok
	private void sessionOpenedEvent ()
	{
		Library.LogNumber ("FB_sessionOpenedEvent ", 15);
		
		scene = PostScene;

		
	}
	
	//しっぱいしました
	private void loginFailedEvent ()
	{

		Library.LogNumber ("FB_loginFailedEvent ", 15);
		
		scene = WaitScene;

		returnObj.SendMessage ("FB_loginFailedEvent");

	}
	
	//ほぼOK
	private void dialogCompletedWithUrlEvent ()
	{

		Library.LogNumber ("FB_dialogCompletedWithUrlEvent ", 15);
		
		scene = WaitScene;
		returnObj.SendMessage ("FB_FacebookUpdateOk");

		
	}
	
	private void dialogFailedEvent ()
	{
		Library.LogNumber ("FB_dialogFailedEvent ", 15);
		
		scene = WaitScene;
		
		returnObj.SendMessage ("FB_dialogFailedEvent");
	}
	
	
}
