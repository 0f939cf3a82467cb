/*
 * Base for screens managed by UIManager. open activates the object and runs the OpenMove hook.
 * close runs CloseMove once until CloseEnd clears the guard, and closeEnd deactivates the object.
 * Update forwards to the virtual Move, so an override that skips base.Move also skips the timed
 * close check.
 */
using UnityEngine;

// BaseのUI制御クラス
public class UIBase : MonoBehaviour
{
	public bool 
		Active;

	public UIEnum.UI_TYPE
		type;
	private bool
		noreTime = false;

	void Start ()
	{
		noreTime = false;
	}

	void Update ()
	{
		Move ();
	}

	public virtual void OnStart ()
	{
	}

	private bool
		nawCloseMove;

	private float closeTimer = 0;

	public virtual void Move ()
	{
		if (closeTimer > 0) {
			if(noreTime){
				float testTime = closeTimer -  Time.realtimeSinceStartup;
				if(testTime < -0.5f){
					closeTimer = 0;
					closeEnd();
				}
			}else{
				closeTimer -= Time.deltaTime;
				if (closeTimer <= 0) {
					closeTimer = 0;
					closeEnd ();
				}
			}
		}
	}

	// openUIで開く処理はここで
	public virtual void OpenMove ()
	{
		//NGUIのカメラが何故か取れていない不具合がある時が合ったのでカメラをいれこんでやる-----------////////////
		UIAnchor[] anchors = FindObjectsOfType<UIAnchor> ();
		foreach (UIAnchor anchor in anchors) {
			anchor.uiCamera = UIManager .main .getCamera();
		}
		//---------------------------------------------------------------------------------
	}
	
	public void open ()
	{
		gameObject.active = true;
		Active = true;
		OpenMove ();
		nawCloseMove = false;
	}

	public void close ()
	{
		// This guard lets repeated close calls run the close motion only once per open.
		if(!nawCloseMove){
			CloseMove ();
			nawCloseMove = true;
		}

	}



	private void closeEnd(){
		CloseEnd ();		
		gameObject.active = false;
		Active = false;
	}

	public virtual void CloseEnd(){
		nawCloseMove = false;
	}

	//CloseUIで閉じる処理はここで
	public virtual void CloseMove ()
	{
		// The default close finishes at once; subclasses override CloseMove to animate first.
		bool
			movieEnd = true;
		if(movieEnd){
			closeEnd();
		}
	}
}
