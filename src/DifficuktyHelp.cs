/*
 * Runs a help popup that pages in a loop through the helpMsg texts. optionInit clears the label,
 * collapses the frame and wires the close, left and right buttons, with close left disabled.
 * openOption scales the frame in and runs updateHelp after 0.5 s. updateHelp enables close, wraps
 * nowHelp into range and shows that page on the label, on TitleManager and on the pointMaru
 * marker. optionClose shrinks the frame, and optionEnd then rewires the buttons and hides the
 * panel. nowHelp is not reset, so reopening the popup shows the page that was last seen.
 */
using UnityEngine;

public class DifficuktyHelp : UIBase{
	#region SerializeField
	[SerializeField]
	private GameObject optionWaku;
	[SerializeField]
	private UIButton closeButton;
	[SerializeField]
	private UIButton LeftButton;
	[SerializeField]
	private UIButton RightButton;

	private int nowHelp;

	[SerializeField]
	private UILabel labelHelp;
	[SerializeField]
	private pointMaru pointmaruObj;
	#endregion

	/// <summary>
	/// The array index is the page number sent to helpManagerOn and pointMaru, so the array order
	/// must match those pages.
	/// </summary>
	private string[] helpMsg = new string[]{"タッチでまくらをかまえる！","タッチしてスライドでかくどちょうせい\nまくらを投げるむきがかわる！ ","はなすと投げる！\nさらに押しっぱなしでチャージ！\nパワーとスピードがアップ！","まくらを当てたりあてられると\nゲージがたまる。たまったときに上の\nキャラアイコンをタッチで必殺技だ☆"};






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
		labelHelp.text = string.Empty;

		optionWaku.transform.localScale = new Vector3 (0, 0, 0);
		closeButton.onClick.Clear ();
		// Close stays off until updateHelp runs 0.5 s after opening, so the panel can't be closed
		// while it is still growing.
		closeButton.enabled = false;
		
		closeButton.onClick.Add (new EventDelegate (
			() => {
			closeButton.enabled = false;
			Lib_MoveBase.buttonShake(closeButton.gameObject);
			SoundManager.main.Play (SoundManager.SOUND_TYPE.cancel);
			optionClose();
		})); 
		LeftButton.onClick.Clear();
		LeftButton.enabled = true;
		LeftButton.onClick.Add(new EventDelegate(() =>{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			Lib_MoveBase.buttonShake(LeftButton.gameObject);
			// This can push nowHelp out of range for a moment; updateHelp wraps it before it is
			// used.
			nowHelp -= 1;
			updateHelp();
			
		}));
		RightButton.onClick.Clear();
		RightButton.enabled = true;
		RightButton.onClick.Add(new EventDelegate(() =>{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			Lib_MoveBase.buttonShake(RightButton.gameObject);
			nowHelp += 1;
			updateHelp();
		}));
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
		Invoke ("optionEnd", 0.6f);
	}
	private void optionEnd (){
		optionInit ();
		
		gameObject.SetActive (false);
	}




	private void updateHelp()
	{


		closeButton.enabled = true;
		// Wrap example with four messages: pressing Left on page 0 gives -1, which becomes 3;
		// pressing Right on page 3 gives 4, which becomes 0.
		if(nowHelp < 0){
			nowHelp = helpMsg.Length - 1;
		}else if(nowHelp >= helpMsg.Length){
			nowHelp = 0;
		}
		TitleManager.main.helpManagerOn (nowHelp);


		labelHelp.text = helpMsg [nowHelp];
		pointmaruObj.updateNowPoint (nowHelp);


	}

}
