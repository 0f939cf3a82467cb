/*
 * Builds the endless-mode stage picker: Start calls optionInit, which collapses the frame to zero
 * scale, wires the close button and shows only the stage buttons that the saved endless high score
 * has unlocked. Picking a stage stores it in nowStage, which getStage returns, and moves the
 * pointMaru marker. openOption grows the frame with iTween, and optionClose shrinks it and then
 * calls optionEnd to rewire the buttons and hide the panel.
 */
using UnityEngine;

public class DifficuktyEndless : MonoBehaviour {

	#region SerializeField
	[SerializeField]
	private GameObject optionWaku;
	[SerializeField]
	private UIButton closeButton;
	//何番目ののどの世界観選んだか(shift + number）
	private int nowStage;
	[SerializeField]
	private UIButton[] stageButtons;
	[SerializeField]
	private pointMaru pointmaruObj;
	#endregion


	// Use this for initialization
	void Start () {
		optionInit ();
	
	}

	private void optionInit()
	{
        optionWaku.transform.localScale = new Vector3(0, 0, 0);
		closeButton.onClick.Clear ();
		closeButton.enabled = true;

		closeButton.onClick.Add (new EventDelegate (
			() => {
			// Turning the close button off stops repeated taps during the shrink, and optionEnd
			// turns it back on through optionInit.
			closeButton.enabled = false;
			Lib_MoveBase.buttonShake(closeButton.gameObject);
			SoundManager.main.Play (SoundManager.SOUND_TYPE.cancel);
			optionClose();
		}));




		int loadHigh = SaveLoad.MySystemData.getHighScoreEndless();
		for(int i = 0; i < stageButtons.Length;++i)
		{
			// Button i unlocks at a high score of i * 10. With a high score of 25, buttons 0, 1
			// and 2 stay active and button 3 (which needs 30) is hidden.
			if(loadHigh >= i * 10)
			{
				

			}else{
				stageButtons[i].gameObject.SetActive(false);
				continue;
			}
			UIButton button = stageButtons[i];
			button.onClick.Clear();
			button.enabled = true;
			button.onClick.Add(new EventDelegate(
				() =>{
					SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
					Lib_MoveBase.buttonShake(button.gameObject);
					// The stage number comes from the button's GameObject name, not from the loop
					// index, so each name must parse as an int or int.Parse throws.
					nowStage = int.Parse(button.name);
					pointmaruObj.updateNowPoint(nowStage);
					
				}));
		}

	}

	public int getStage()
	{
		return nowStage;
	}



	public void openOption()
	{
		gameObject.SetActive (true);
		adCreate ();
		TitleManager.main.helpManagerOff ();

		optionWaku.transform.localScale = new Vector3 (0, 0, 0);
		iTween.ScaleTo (optionWaku, iTween.Hash ("x", 0.85f, "y", 0.85f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutElastic,"islocal",true,"ignoretimescale",true));

		Invoke ("updateHelp", 0.5f);
	}
	public void optionClose()
	{
		TitleManager.main.helpManagerOff ();
		adClose ();
		iTween.ScaleTo (optionWaku, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInBack,"islocal",true,"ignoretimescale",true));
		// The 0.6 s delay outlasts the 0.5 s shrink, so the reset and hiding happen after the
		// frame has fully closed.
		Invoke ("optionEnd", 0.6f);
	}
	private void optionEnd (){
		optionInit ();
		gameObject.SetActive (false);
	}

	private void adCreate()
	{
		Library.OpenGameFeatIcon ();

	}
	
	private void adClose()
	{
		GameFeatObserver.CloseTopIcon = true;
	}
}
