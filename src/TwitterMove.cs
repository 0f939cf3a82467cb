/*
 * Runs a small state machine for posting a message: TweetGo stores the message and the GameObject
 * to answer, then enters a login or post state, and Update handles the post state once before
 * parking in PostWait. The result callbacks return the machine to WaitScene and pass the outcome
 * to the stored GameObject with SendMessage. Because isLogIn returns false, every accepted TweetGo
 * goes through Login first, and only loginSucceeded moves it on to PostScene.
 */
using UnityEngine;
using System.Collections;
using System.Threading;

public class TwitterMove : MonoBehaviour
{
	private static bool scShotMoveFlag;

	const int WaitScene = 0;

	const int LogInScene = 1;

	const int PostScene = 2;

	const int PostWait = 3;

	bool InitOk;

	bool logInOk;

	int scene;

	GameObject returnObj;

	/// <summary>
	/// Set in Start, so GetInstance returns null until this component's Start has run.
	/// </summary>
	private static TwitterMove main = null;

	private string TwitterMsg =string.Empty;

	private System.Threading.Thread m_Thread = null;

	void Start()
	{
		main = this;
	}

	// Update is called once per frame
	void Update()
	{
		switch (scene)
		{
			case WaitScene:
				break;
			
			case LogInScene:
				break;
			
			case PostScene:
				// PostScene is handled in a single frame: whatever the flag says, scene becomes
				// PostWait, and only TweetUpdateOk or TweetUpdateDame bring it back to WaitScene.
				if (SaveLoad.getScShotOk() == 0)
				{
					scShot();
				}
				scene = PostWait;
				break;

			case PostWait:
				break;
			
			default:
				break;
		}
	}

	//--------------------------------------
	public static TwitterMove GetInstance() 
	{
		return main;
	}

	//ツイートしますよ
	public void TweetGo(GameObject obj,string msg)
	{
		Library.LogNumber("TwitterGO "+msg,15);

		// Any state other than WaitScene drops the call, so a second request while one is pending
		// is ignored rather than queued.
		if (scene != WaitScene)
		{
			return;
		}

		TwitterMsg = msg;

		returnObj = obj;

		if (InitOk == false)
		{
			InitTwitter();
		}

		if (isLogIn())
		{
			//投稿モードに
			scene = PostScene;
		}
		else
		{
			//ログインモードに
			scene = LogInScene;
			Login();
		}
	}
	//--------------------------------------
	public void InitTwitter()
	{
		Library.LogNumber("InitTwitter ",15);
		return;
	}
	//--------------------------------------
	public void scShot()
	{
		if (SaveLoad.getScShotOk() == 0)
		{
			SaveLoad.setScShotOk();

			Library.LogNumber("scShot ",15);
		}
	}
	//--------------------------------------
	public void scShotWait()
	{
		// The flag is static, so only the first call across all instances starts the coroutine.
		if (scShotMoveFlag == false)
		{
			scShotMoveFlag = true;
			
			StartCoroutine(scShotMove());
		}
	}
	//--------------------------------------
	IEnumerator scShotMove()
	{
		yield return new WaitForSeconds(0.4f);
	}

	//--------------------------------------
	void Login()
	{
		Library.LogNumber("Login ",15);
		return;
	}
	//--------------------------------------
	bool isLogIn()
	{
		return false;
	}
	//--------------------------------------
	void twitterInitializedEvent()
	{
		Library.LogNumber("twitterInitializedEvent.isLoggedIn() ",15);
		InitOk = true;
		return;
	}
	//--------------------------------------
	void loginSucceeded()
	{
		Library.LogNumber("loginSucceeded ",15);
		//投稿モードに
		scene = PostScene;
	}
	//--------------------------------------
	void loginFailed()
	{
		Library.LogNumber("loginFailed ",15);
		scene = WaitScene;
		// returnObj is the object passed to the last accepted TweetGo, and the receiver needs a
		// method with exactly this name.
		returnObj.SendMessage("loginFailed");
	}
	//--------------------------------------
	void TweetUpdateOk()
	{
		Library.LogNumber("TweetUpdateOk ",15);
		scene = WaitScene;
		returnObj.SendMessage("TweetUpdateOk");
	}
	//--------------------------------------
	void TweetUpdateDame()
	{
		Library.LogNumber("TweetUpdateDame ",15);
		scene = WaitScene;
		returnObj.SendMessage("TweetUpdateDame");
	}
}
