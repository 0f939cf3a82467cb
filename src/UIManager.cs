/*
 * Creates screens on demand from the UIBaseData prefabs and keeps one instance per type in UIs,
 * opening each directly or behind a fade. It also provides the UI camera, a one-at-a-time dialog
 * and a full-screen black object. main is set in Awake so other scripts can reach it during their
 * own Start.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIManager : MonoBehaviour
{
	[SerializeField]
	Camera
	cameraBase;

	[SerializeField]
	ViewLabels
		DialogOriginal;
	private ViewLabels 
		dialogObj;
	
		//黒で全画面フェードアウトさせて入る
	[SerializeField]
	GameObject
		BlackObj;
	
	public static UIManager
		main;
	[SerializeField]
	private UIBase[] UIBaseData;
	private List <UIBase> UIs;//OPENしているUIスクリプト
	private bool
		firstClose;

	void Awake(){
		main = this;
		UIs = new List <UIBase> ();

		BlackObj.SetActive (false);

		firstClose = false;
	} 


	void Start (){
		
	}
	// Update is called once per frame
	void Update (){
		if (!firstClose) {
			firstClose = true;
		}
	}

	//新規にUI画面をOpenする。基本データは本体系統のUIから取ってくる
	private int
		now_UI_Index;
	
	
	public void UI_Open (UIEnum.UI_TYPE type,bool fead = true)
	{
		bool alreadyCreated = false;
		// Prefabs are copied only for types not yet in UIs, and every prefab matching the type is
		// copied.
		for (int i=0; i<UIs.Count; i++) {
			if (UIs [i].type == type) {
				alreadyCreated = true;
			}
		}

		if(!alreadyCreated){
			foreach (UIBase def in UIBaseData) {
				if (def.type == type) {
					GameObject obj = (GameObject)GameObject.Instantiate(def.gameObject);
					obj.transform.parent = transform;
					obj.transform.transform.localPosition = new Vector3(0,0,0);
					obj.transform.transform.localScale = new Vector3(1,1,1);
					obj.SetActive(false);

					UIBase ui = obj.GetComponent<UIBase>();
					// OnStart runs while the copy is still inactive, before its first open.
					ui.OnStart ();
					UIs.Add(ui);
				}
			}
		}
		//オープンモーション

		for (int i=0; i< UIs.Count; i++) {
			if (UIs [i].type == type) {
				now_UI_Index = i;
				// The direct open leaves other screens up. The faded path closes every active
				// screen 0.5 s later and then opens this one. now_UI_Index is shared, so a second
				// faded open within that half second replaces the first target.
				if(!fead){
					UIs [now_UI_Index].open ();
				}else{
					FeadMove.getInstance().startFead();
					Invoke("openUIFead",0.5f);
				}
				return;
			}
		}
		
		Debug.LogError ("NotOpen!!!!!!!"+type.ToString ());		
	}
	
	private void openUIFead(){
		UI_Clear ();
		FeadMove.getInstance().OutFead();
		UIs [now_UI_Index].open ();
	}
	
	
	//UIを閉じる
	public void UI_Close (UIEnum.UI_TYPE type)
	{
		for (int i=0; i<UIs.Count; i++) {
			if (UIs [i].type == type) {
				UIs [i].close ();

				return;
			}
		}
		Debug.LogError ("NotClose!!!!!!!"+type.ToString ());
	}

	//今開いてるUIを記録してて、指定したUIが開いていたらtrueを返す
	public bool is_UI_Open (UIEnum.UI_TYPE type)
	{
		for (int i=0; i<UIs.Count; i++) {
			if (UIs [i].type == type) {
				// Only the first match counts; a type never created returns false.
				return UIs [i].Active;
			}
		}
		return false;
	}
	
	//全部のUIを閉じる
	public void UI_Clear ()
	{
		for (int i=0; i < UIs.Count; i++) {
			if (UIs [i].Active) {
				UIs [i].close ();
			}
		}
	}
	
	//*************//カメラを受け渡す仕様に変更した
	public Camera getCamera (){	
		return cameraBase;
	}
	
	//*************//基本ダイアログ開きたいときに
	public void DialogCreate (string msg)
	{
		// Only one dialog exists at a time. Its button destroys it, and Unity's equality then
		// treats the destroyed reference as null, so a new dialog can be made.
		if (dialogObj != null) {
			return;
		}
		dialogObj = (ViewLabels)GameObject.Instantiate (DialogOriginal);
		dialogObj.transform.parent = transform;
		dialogObj.transform.localPosition = new Vector3 (0, 0, 0);
		dialogObj.transform.localScale = new Vector3 (1, 1, 1);
		
		dialogObj.labels [0].text = msg;

		dialogObj.buttons [0].onClick.Clear ();
		dialogObj.buttons [0].enabled = true;
		dialogObj.buttons [0].onClick.Add (new EventDelegate (delegate() {
			Destroy(dialogObj.gameObject);
		}));
	}

    public void onBlack(){
        BlackObj.SetActive(true);
    }
	
	public void offBlack(){
		BlackObj.SetActive(false);
	}
}
