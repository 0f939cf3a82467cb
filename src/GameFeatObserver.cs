/*
 * Holds request flags that other code sets. In Update it clears each set flag and calls the
 * matching load or icon method. Because OpenOnceAllView is static, the all-view popup is loaded at
 * most once per app run. With adNot set, the object destroys itself in Awake before firstOpen is
 * set.
 */
using UnityEngine;

public class GameFeatObserver : MonoBehaviour
{
	public bool adNot;
	private const string IOS_MEDIA_ID = "YOUR_GAMEFEAT_MEDIA_ID";
	private const int popUpNum = 1;		// ポップアップ出現数


	[SerializeField]
	private bool TopFlag = false;		// true の時はTopにアイコン表示。falseの時はバナーの下にアイコン表示
	public static bool openListView;
	public static bool openAllView;

	static bool OpenOnceAllView = false;

	public static bool NowAllViewOpen = false;

	public static bool openTopIcon;
	public static bool CloseTopIcon;
	public static bool firstOpen;
	
	private static bool top = false;
	
	void Awake ()
	{
		// top and CloseTopIcon are assigned before the adNot check, so they change even when the
		// object destroys itself.
		top = TopFlag;
		CloseTopIcon = true;
		if(adNot)
		{
			Destroy(this.gameObject);
			return;		

		}
		firstOpen = true;
	}
	
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		if(openListView)
		{
			openListView=false;
			loadGF();		

		}

		if(openAllView)
		{
			openAllView=false;
			if(!OpenOnceAllView)
			{
				OpenOnceAllView = true;
				loadPoupGF();		
			}

		}


		
		if(openTopIcon)
		{
			openTopIcon=false;
			startIconAd();		
			
		}
		
		if(CloseTopIcon)
		{
			CloseTopIcon=false;
		}
	}
	
	void OnDisable()
	{
	}
	
	void	stopIconAd() 
    {
	}

	void	startIconAd() 
    {
	}
	
	
	void	invisibleIconAd()
	{
	}
	
	void	visibleIconAd()
	{
	}
	

	void	loadGF() 
    {
	}



	void	loadExitPoupGF() 
    {
	}
	
	void	loadPoupGF() 
    {
	}
	
	
	private void	didShowGameFeat (string msg) 
    {
	}
	private void	didCloseGameFeat (string msg) 
    {
	}
	
	private void	didShowGameFeatPopup (string msg) 
    {
	}
	private void	didCloseGameFeatPopup (string msg) 
    {
	}
	
	private void	failGameFeatPopupData (string msg) 
    {
	}
}
