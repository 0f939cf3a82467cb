/*
 * On Awake, fills in PagSDK start parameters, sets the fromPagView preference to Title, and
 * launches the SDK in its no-incentive mode.
 */
using UnityEngine;
using PagSDK;

public class pagStart : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		PagSDK.SetStartPagParam startPagParam = new PagSDK.SetStartPagParam();
		startPagParam.DomainPag = "https://www.point-ad-game.com/sdk/url_get.php";
		startPagParam.Key = "YOUR_PAG_KEY";
		startPagParam.MediaName = "YOUR_PAG_MEDIA_NAME";
		//開始のパグホーム画面でないと、都合の悪いデータが戻ってくるのでひとまずタイトルにやっとく
		PlayerPrefs.SetString("fromPagView","Title");

		//PagSDKの起動
		startPagParam.SubmitNoIncentivePag();
	}
	
	// Update is called once per frame
	void Update () {
	}

}
