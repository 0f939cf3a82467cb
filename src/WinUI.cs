/*
 * Plays the victory overlay. OpenMove resets the white screen, the line fill and the positions of
 * WinObjs (y = -300), and stops their tweens. Move then steps through scenes: 0 fades the white to
 * half and fills the line; 1 holds; 2 to 4 each bounce one WinObj up to y = 0 at 0.3 s intervals.
 * Scene 5 waits for a click, then hides the objects, fades the white out and closes.
 */
using UnityEngine;

public class WinUI : UIBase {

	public static WinUI main;
	#region SerializeField
	[SerializeField]
	private UISprite WhiteObj;

	[SerializeField]
	private UISprite WinLine;

	[SerializeField]
	private GameObject[] WinObjs;
	[SerializeField]
	private GameObject WinObjBase;
	#endregion

	private int scene;
	private float timer;
	private int indexWin;
	private bool closeOk;

	public override void OnStart () {
		main = this;
		type = UIEnum.UI_TYPE.VICTORY_UI;
		base.OnStart ();
	}

	public override void CloseMove ()
	{
		base.CloseMove ();
	}
	public override void OpenMove ()
	{
		closeOk = false;
		WinLine.fillAmount = 0;
		scene = 0;
		timer = 0;
		WhiteObj.alpha = 0;
		foreach(GameObject obj in WinObjs)
		{
			Vector3 setPos = obj.transform.localPosition;
			setPos.y = -300;
			obj.transform.localPosition = setPos;
			iTween.Stop(obj);
		}
		WinObjBase.SetActive(true);
		SoundManager.main.Play (SoundManager.SOUND_TYPE.titleKirakira);
		base.OpenMove ();
	}


	public override void Move ()
	{
		base.Move ();
		switch(scene)
		{
		case 0:
			WhiteObj.alpha += Time.deltaTime;
			WinLine.fillAmount += Time.deltaTime * 2;
			if(WhiteObj.alpha >= 0.5f)
			{
				WhiteObj.alpha = 0.5f;
				WinLine.fillAmount = 1;
				scene++;
				timer = 0;
			}
			break;
		case 1:
			WhiteObj.alpha += Time.deltaTime;
			if(WhiteObj.alpha >= 0.5f)
			{
				WhiteObj.alpha = 0.5f;
				scene++;
				timer = 0;
				indexWin = 0;
				// Starting the timer at 0.3 makes the first object rise on the very next frame.
				timer = 0.3f;
			}
			break;
		case 2:
		// These three scenes use WinObjs indices 0, 1 and 2 in turn, so the array needs at least
		// three entries.
		case 3:
		case 4:
				timer+= Time.deltaTime;
				if(timer >= 0.3f)
				{
					scene++;
					timer = 0;
					iTween.MoveTo(WinObjs[indexWin],iTween.Hash("y",0,"time",2.0f,"easetype",iTween.EaseType.easeOutElastic,"islocal",true));
					indexWin++;
				}
			break;
		case 5:
			// After the click, the white fades over about 0.5 s from its 0.5 alpha before close is
			// called.
			if(Input.GetMouseButtonDown(0))
			{
				WinObjBase.SetActive(false);
				closeOk = true;
			}
			if(closeOk)
			{
				WhiteObj.alpha -= Time.deltaTime;
				if(WhiteObj.alpha <= 0.0f)
				{
					close();
				}
			}
			break;
		}

	}

}
