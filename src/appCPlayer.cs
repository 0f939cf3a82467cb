/*
 * Polls static request flags each frame and turns each set flag into one call to the matching AppC
 * show or close method, clearing the flag first. Nothing is processed unless the saved system data
 * reports isIosTrader, so flags set before then stay pending until it does. With adNot set, the
 * object destroys itself in Awake.
 */
using UnityEngine;

public class appCPlayer : MonoBehaviour {

	public bool adNot;
	
	//	AppCCloudメンバー変数
	AppCCloud appCCloud = null;

	public static int PLAYCOUNTER = 0;
	
	//カットイン広告の開始時
	public static bool OpenApcFlag;
	
	//カットイン広告をアルゴリズムにより開始するとき
	public static bool OpenCutInFlag;

	//画面上部にアイコン広告を表示する
	public static bool OpenMoveIconTopFlag;
	//画面下部にアイコン広告を表示する
	public static bool OpenMoveIconBottomFlag;

	//リザルト画面でアイコン広告を消す
	public static bool CloseMoveIconFlag;

	public static bool isOpenCutIn = false;

	public static bool BackKeyOpenWindow = false;
	
		void Awake () {

			if(adNot)
		{	
			Destroy(this.gameObject);
			return;
		}
		}
	
		// アイコンの表示。3.0用
		private void OpenAppC ()
		{
	}
	
	// カットイン広告を作る
	
	private void OpenCutInAppC ()
	{
	}
	
	private void OpenMoveIconAppC_Bottom ()
	{
	}
	private void OpenMoveIconAppC_Top ()
	{
	}
	private void CloseMoveIconAppC ()
	{
	}
	
		// Update is called once per frame
		void Update () 
		{
		if(!SaveLoad.MySystemData.isIosTrader())
		{	return;
		}
		
		// Several flags can be handled in the same frame, always in this order.
		if(OpenApcFlag)
		{
		OpenApcFlag =false;
		OpenAppC();
			}
		
		if(OpenCutInFlag)
		{
		OpenCutInFlag =false;
		OpenCutInAppC();
			}
	
		if(OpenMoveIconBottomFlag)
		{
		OpenMoveIconBottomFlag =false;
		OpenMoveIconAppC_Bottom();			
		}
		if(OpenMoveIconTopFlag)
		{
		OpenMoveIconTopFlag =false;
		OpenMoveIconAppC_Top();			
		}
		if(CloseMoveIconFlag)
		{
		CloseMoveIconFlag=false;
		CloseMoveIconAppC();			
		}

		}
}
