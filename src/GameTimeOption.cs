/*
 * Runs the pause panel that GameUI opens. openOption scales the main frame in with an elastic
 * tween that ignores time scale, so it still animates while the game is frozen. Cancel tweens the
 * frame back out, and cb_iTweenComplete then rebinds every button and deactivates the object.
 * Retire shows a confirm frame: confirming restores time scale to 1, starts the screen fade and
 * loads the Title scene one second later through Invoke, while declining only hides the confirm
 * frame. Frames are hidden by zero scale, not by deactivation.
 */
using UnityEngine;

public class GameTimeOption : MonoBehaviour
{
	[SerializeField]
	private GameObject optionWaku;
	[SerializeField]
	private UIButton CancelButton;
	[SerializeField]
	private UIButton RetireButton;

	[SerializeField]
	private GameObject RitaiaWaku;
	[SerializeField]
	private UIButton Ritaia_OK_Button;
	[SerializeField]
	private UIButton Ritaia_NO_Button;

	// Use this for initialization
	void Start ()
	{
		optionInit ();
	}

	void adCreate(){
		Library.OpenGameFeatIcon();
		AdfurikunUtility.openAdfuri = true;
	}

	void adClose(){
		GameFeatObserver.CloseTopIcon = true;
		AdfurikunUtility.closeAdfuri = true;
	}
	

	private void optionInit ()
	{
		// Both frames start at zero scale, so they stay invisible until a tween or RitaiaOpen
		// scales them up; this also resets the confirm frame after a close.
		optionWaku.transform.localScale = new Vector3 (0, 0, 0);
		RitaiaWaku.transform.localScale  = new Vector3 (0, 0, 0);

		// Clearing before Add keeps handlers from piling up, because optionInit runs again after
		// every close.
		CancelButton.onClick.Clear ();
		CancelButton.enabled = true;
		CancelButton.onClick.Add (new EventDelegate (delegate() {
			SoundManager.main.Play (SoundManager.SOUND_TYPE.cancel, false, false);
			optionClose ();
		}));

		RetireButton.onClick.Clear ();
		RetireButton.enabled = true;
		RetireButton.onClick.Add (new EventDelegate (delegate() {
			RitaiaOpen();
			SoundManager.main.Play (SoundManager.SOUND_TYPE.select, false, false);
		}));

		Ritaia_OK_Button.onClick.Clear ();
		Ritaia_OK_Button.enabled = true;
		Ritaia_OK_Button.onClick.Add (new EventDelegate (delegate() {
			SoundManager.main.Play (SoundManager.SOUND_TYPE.decision, false, false);
			// Time scale goes back to 1 before the Invoke below, since Invoke counts scaled time
			// and would never fire at scale 0.
			Library.timeScaleChange (1f);
			adClose();
			FeadMove.main.startFead();
			Invoke ("ritaia", 1f);
		}));

		Ritaia_NO_Button.onClick.Clear ();
		Ritaia_NO_Button.enabled = true;
		Ritaia_NO_Button.onClick.Add (new EventDelegate (delegate() {
			SoundManager.main.Play (SoundManager.SOUND_TYPE.cancel, false, false);
			RitaiaClose();
		}));
	}

	public void openOption ()
	{
		adCreate ();
		optionWaku.transform.localScale = new Vector3 (0, 0, 0);
		iTween.ScaleTo (optionWaku, iTween.Hash ("x", 0.85f, "y", 0.85f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutElastic, "ignoretimescale", true,"islocal",true));
	}
	private void optionClose ()
	{
		adClose ();
		// The oncomplete settings make iTween call cb_iTweenComplete on this object once the
		// shrink finishes.
		iTween.ScaleTo (optionWaku, iTween.Hash ("x", 0, "y",0, "time", 0.5f,"ignoretimescale",true, "easetype", iTween.EaseType.easeInBack,"islocal",true,"oncomplete", "cb_iTweenComplete", "oncompletetarget", this.gameObject));
	}

	private void RitaiaOpen(){
		RitaiaWaku.gameObject.SetActive (true);	
		RitaiaWaku.transform.localScale = new Vector3 (1, 1, 1);
	}

	private void RitaiaClose(){
		RitaiaWaku.transform.localScale = new Vector3 (0, 0, 0);
	}

	private void cb_iTweenComplete ()
	{
		optionInit ();
		// GameUI.Move polls whether this object is active, so deactivating it here is what resumes
		// play.
		this.gameObject.SetActive (false);
	}

	private void ritaia(){
		Application.LoadLevel ("Title");
	}
}
