/*
 * Shows an options popup for BGM and SE volume and a cut-in on/off switch, all held in
 * SaveLoad.MySystemData. optionInit loads the stored volumes into the scroll bars, wires close
 * (which saves everything), a reset-to-defaults button and the two cut-in buttons, then refreshes
 * the cut-in visuals and sets initOK. bgmChange and seChange write bar positions back as whole
 * percentages. Closing shrinks the frame, and iTween's oncomplete callback then re-runs optionInit
 * and hides the panel.
 */
using UnityEngine;

public class DifficuktyOption : UIBase{
	#region SerializeField
	[SerializeField]
	private GameObject optionWaku;
	[SerializeField]
	private UIButton closeButton;
	[SerializeField]
	private UIScrollBar BgmBar;
	[SerializeField]
	private UIScrollBar SeBar;
	[SerializeField]
	private UIButton firstSettingButton;

	/// <summary>
	/// カットインON
	/// </summary>
	[SerializeField]
	private UIButton CutInOn;
	[SerializeField]
	private UISprite CutinOnSprite;
	[SerializeField]
	private UILabel CutInOnLabel;

	/// <summary>
	/// カットインOFF
	/// </summary>
	[SerializeField]
	private UIButton CutInOff;
	[SerializeField]
	private UISprite CutinOffSprite;
	[SerializeField]
	private UILabel CutInOffLabel;
	#endregion
	/// <summary>
	/// Stays false until the first optionInit finishes. bgmChange and seChange ignore any call made
	/// before then, so setting the bars during that first setup doesn't write to the save data.
	/// After that it stays true.
	/// </summary>
	private bool initOK;
	// Use this for initialization
	void Start () {
		optionInit ();
	
	}

	private void adCreate()
	{
		Library.OpenGameFeatIcon ();

	}
	
	private void adClose()
	{
		GameFeatObserver.CloseTopIcon = true;

	}

	private void optionInit()
	{
		optionWaku.transform.localScale = new Vector3 (0, 0, 0);
		// Stored volumes run from 0 to 100 and bar values from 0 to 1, so a stored 70 becomes 0.7.
		BgmBar.value = (float)SaveLoad.MySystemData.getbgm () / 100;
		SeBar.value = (float)SaveLoad.MySystemData.getse () / 100;


		closeButton.onClick.Clear ();
		closeButton.enabled = true;
		firstSettingButton.onClick.Clear ();
		firstSettingButton.enabled = true;

		closeButton.onClick.Add (new EventDelegate (
			() => {
				// Settings are written to storage here when the panel closes. The reset and cut-in
				// buttons only change the in-memory data.
				SaveLoad.SaveAll();
			closeButton.enabled = false;
			Lib_MoveBase.buttonShake(closeButton.gameObject);
			SoundManager.main.Play (SoundManager.SOUND_TYPE.cancel);
			optionClose();
		})); 

		firstSettingButton.onClick.Add (new EventDelegate (
			() => {
			SaveLoad.MySystemData.setse(GameConst.SE_FIRST);
			SaveLoad.MySystemData.setbgm(GameConst.BGM_FIRST);
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

			// Cut-in value 0 means ON, as onOffButtonUpdate shows, so the reset turns cut-in on.
			SaveLoad.MySystemData.setCutIn(0);
			onOffButtonUpdate();
			SeBar.value = (float)SaveLoad.MySystemData.getse () / 100;
			BgmBar.value = (float)SaveLoad.MySystemData.getbgm () / 100;

		}));

		CutInOn.onClick.Clear();
		CutInOn.enabled = true;
		CutInOn.onClick.Add(new EventDelegate(() =>{

			SaveLoad.MySystemData.setCutIn(0);
			SoundManager.main.Play (SoundManager.SOUND_TYPE.select);
			onOffButtonUpdate();
			
		}));
		CutInOff.onClick.Clear();
		CutInOff.enabled = true;
		CutInOff.onClick.Add(new EventDelegate(() =>{

			SaveLoad.MySystemData.setCutIn(1);
			SoundManager.main.Play (SoundManager.SOUND_TYPE.select);

			onOffButtonUpdate();
			
		}));
		onOffButtonUpdate();
		initOK = true;
	}





	public void bgmChange()
	{

		if(!initOK)
			return;
		// The bar position is floored to a whole percentage: 0.756 becomes 75.6 and then 75, and a
		// full bar of 1.0 gives 100.
		SaveLoad.MySystemData.setbgm (Mathf.FloorToInt (BgmBar.value *100));
		// BGM volume is applied to the playing music at once. seChange only stores its value.
		SoundBgm.main.UpdateVoluem ();

	}

	public void seChange()
	{

		if(!initOK)
			return;

		SaveLoad.MySystemData.setse (Mathf.FloorToInt (SeBar.value *100));

	}
	



	/// <summary>
	/// This method neither activates the GameObject nor disables anything, so the caller must make
	/// sure the panel is active.
	/// </summary>
	public void openOption()
	{
		adCreate ();
		
		optionWaku.transform.localScale = new Vector3 (0, 0, 0);
		iTween.ScaleTo (optionWaku, iTween.Hash ("x", 0.85f, "y", 0.85f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutElastic,"ignoretimescale",true,"islocal",true));
	}
	private void optionClose()
	{
		adClose ();
		// The reset runs from iTween's oncomplete rather than a timed Invoke, so cb_iTweenComplete
		// fires when the shrink actually ends.
		iTween.ScaleTo (optionWaku, iTween.Hash ("x", 0, "y", 0, "time", 0.5f, "ignoretimescale",true,"easetype", iTween.EaseType.easeInBack,"islocal",true,"oncomplete","cb_iTweenComplete","oncompletetarget",gameObject));
	}
	private void cb_iTweenComplete(){
		optionInit ();
		
		gameObject.SetActive (false);
	}



	/// <summary>
	/// Ons the off button update.
	/// </summary>
	private void onOffButtonUpdate()
	{
		int nowCutIn = SaveLoad.MySystemData.getCutIn();

		// Only 0 counts as ON; any other stored value shows the OFF state.
		if(nowCutIn == 0){
			//ON
			//blue
			CutinOnSprite.spriteName = "opson";
			CutinOffSprite.spriteName = "opsoff";
			CutInOnLabel.color = Color.blue;
			CutInOffLabel.color = new Color (1, 1, 1);

		}else{
			//OFF
			CutinOnSprite.spriteName = "opsoff";
			CutinOffSprite.spriteName = "opson";
			CutInOnLabel.color = new Color (1, 1, 1);
			CutInOffLabel.color = Color.blue;

		}
	}
}
