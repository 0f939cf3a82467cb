/*
 * Keeps one persistent ad helper across scenes and turns static open and close flags into banner
 * show and hide calls for index 0 on the next frame. For interstitial and wall ads it records a
 * single requesting GameObject. When one of the result methods is later called, it sends that
 * object a SendMessage (close, or not displayed) and clears the slot so a new request can
 * register. The interstitial result methods take the ad index as a string and skip the message
 * when it does not parse.
 */
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour {
	public enum TestMode {
		TEST = 0,
		PRODUCT,
	}
	public TestMode testMode = TestMode.TEST;
	public AdfurikunBannerAd[] bannerAd;
	public AdfurikunIntersAd[] intersAd;
	public AdfurikunWallAd wallAd;
	
	private GameObject intersSrcObject = null;
	private GameObject wallSrcObject = null;
	/// <summary>
	/// Request flags any class can set. Update consumes each one on the next frame and clears it,
	/// so setting a flag twice before that frame still gives a single call.
	/// </summary>
	public static bool openAdfuri;
	public static bool closeAdfuri;
	
	/// <summary>
	/// Static, so only the first Start to run in the app does the initial hide, even if a later
	/// scene holds another copy of this component.
	/// </summary>
	private static bool firstOpen;
	
	private float androidDensity = 1f;
	
	public enum AdSize {
		BANNER = 0,
		ICON,
	}
	
	static AdfurikunUtility mInstance = null;
	
	public static AdfurikunUtility instance {
		get {
			return mInstance;
		}
	}
	
	/// <summary>
	/// Only the first instance becomes the singleton and survives scene loads. A later copy stays
	/// alive but is not what instance returns.
	/// </summary>
	public void Awake() {
		if (mInstance == null) {
			mInstance = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	
	public void OnDestroy() {
		if (Application.isEditor) {
			return;
		}
	}
	
	public void OnApplicationPause(bool pause) {
		if (Application.isEditor) {
			return;
		}
	}
	
	// Use this for initialization
	public void Start () {
		if(firstOpen)
			return;
		
		firstOpen = true;
		// The flag is set before the editor check, so in the editor the initial hide is skipped
		// for the whole run.
		if (Application.isEditor) {
			return;
		}
		
		// 全バナーを非表示に初期化
		hideBannerAd(0);
	}
	
	// Update is called once per frame
	void Update () {
		if(openAdfuri)
		{
			openAdfuri=false;
			showBannerAd(0);		
		}

		if(closeAdfuri)
		{
			closeAdfuri=false;
			hideBannerAd(0);		
		}
	}
	
	public void hideBannerAd(int index) { // 指定バナーを非表示
		if (index < bannerAd.Length) {
		}
	}
	
	public void showBannerAd(int index) { // 指定バナーを表示
		if (index < bannerAd.Length) {
		}
	}
	
	public void addCustomSizeAd(string appid, float x, float y, 
		AdSize adsize, AdfurikunBannerAd.AndroidTransition transition, bool visible) {
	}
	public void addCustomSizeAd(string appid, float x, float y, float width, float height, 
		AdfurikunBannerAd.AndroidTransition transition, bool visible) {
	}
	
	public void hideCustomSizeAd(int index) { 
	}
	public void showCustomSizeAd(int index) { 
	}
	
	public void cancelIntersAd ()
	{
	}
	
	/// <summary>
	/// A requester is stored only if none is pending and the index is within intersAd. While one is
	/// pending, a second caller is ignored and receives no callback.
	/// </summary>
	public void showIntersAd (GameObject intersSrcObject, int index) {
		if (index < intersAd.Length) {
			if(this.intersSrcObject == null)
			{
				this.intersSrcObject = intersSrcObject;
			}
		}
	}
	
	public void IntersAdClose(string str_index)
	{
		if(intersSrcObject!=null)
		{
			int index = -1;
			// A string that fails int.Parse leaves index at -1, so no message is sent, but the
			// pending requester is still cleared below.
			try{index = int.Parse(str_index);}catch{}
			
			if(index != -1)
			{
				intersSrcObject.SendMessage ("AdfurikunIntersAdClose", index);
			}
			intersSrcObject = null;
		}
	}


	/// <summary>
	/// Ends the pending interstitial request without messaging the requester, whatever index
	/// arrives.
	/// </summary>
	public void IntersAdCustomClose(string str_index)
	{
		if(intersSrcObject!=null)
		{
			int index = -1;
			try{index = int.Parse(str_index);}catch{}
			
			if(index != -1)
			{
				// inters見送り
			}
			intersSrcObject = null;
		}
	}

	
	/// <summary>
	/// Error, max-end and skip results all reach the requester as AdfurikunIntersAdNotDisplayed.
	/// Only IntersAdClose sends the close message.
	/// </summary>
	public void IntersAdError(string str_index)
	{
		if(intersSrcObject!=null)
		{
			int index = -1;
			try{index = int.Parse(str_index);}catch{}
			
			if(index != -1)
			{
				intersSrcObject.SendMessage ("AdfurikunIntersAdNotDisplayed", index);
			}
			intersSrcObject = null;
		}
	}
	
	public void IntersAdMaxEnd(string str_index)
	{
		if(intersSrcObject!=null)
		{
			int index = -1;
			try{index = int.Parse(str_index);}catch{}
			
			if(index != -1)
			{
				intersSrcObject.SendMessage ("AdfurikunIntersAdNotDisplayed", index);
			}
			intersSrcObject = null;
		}
	}
	
	public void IntersAdSkip(string str_index)
	{
		if(intersSrcObject!=null)
		{
			int index = -1;
			try{index = int.Parse(str_index);}catch{}
			
			if(index != -1)
			{
				intersSrcObject.SendMessage ("AdfurikunIntersAdNotDisplayed", index);
			}
			intersSrcObject = null;
		}
	}
	
	/// <summary>
	/// Same single-slot rule as interstitials: the first caller is kept until WallAdClose or
	/// WallAdError messages it and clears the slot.
	/// </summary>
	public void showWallAd(GameObject wallSrcObject) {	
		if(this.wallSrcObject == null)
		{
			this.wallSrcObject = wallSrcObject;
		}

	}
	
	public void WallAdClose()
	{
		if(wallSrcObject!=null)
		{
			wallSrcObject.SendMessage ("AdfurikunWallAdClose");
			wallSrcObject = null;
		}
	}
	
	public void WallAdError()
	{
		if(wallSrcObject!=null)
		{
			wallSrcObject.SendMessage ("AdfurikunWallAdNotDisplayed");
			wallSrcObject = null;
		}
	}
}
