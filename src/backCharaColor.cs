/*
 * Tints the camera background with a pale color for each character index from 0 to 6. Start
 * publishes the instance as main, and repeat calls with the same index do nothing.
 */
using UnityEngine;

public class backCharaColor : MonoBehaviour {
	public static backCharaColor main;
	/// <summary>
	/// Starting at -1 makes the first call with any real index apply its color.
	/// </summary>
	private int		oldChara = -1;

	// Use this for initialization
	void Start () {
		main = this;
	}
	// 指定したキャラクターのBackGroundColorに設定する
	public void SettingBackColor(int index){
		if( oldChara != index){
			oldChara = index;
			// An index outside 0 to 6 keeps this black, which is still applied and remembered.
			Color	settingColor=new Color(0.0f,0.0f,0.0f);
			switch( oldChara){
			case 0:settingColor=new Color (219.0f/255.0f,237.0f/255.0f,255.0f/255.0f);break;
			case 1:settingColor=new Color (255.0f/255.0f,230.0f/255.0f,230.0f/255.0f);break;
			case 2:settingColor=new Color (219.0f/255.0f,255.0f/255.0f,255.0f/255.0f);break;
			case 3:settingColor=new Color (255.0f/255.0f,254.0f/255.0f,219.0f/255.0f);break;
			case 4:settingColor=new Color (242.0f/255.0f,255.0f/255.0f,219.0f/255.0f);break;
			case 5:settingColor=new Color (255.0f/255.0f,242.0f/255.0f,219.0f/255.0f);break;
			case 6:settingColor=new Color (241.0f/255.0f,219.0f/255.0f,219.0f/255.0f);break;
			}
			GetComponent<Camera>().backgroundColor = settingColor;
		}
	}
}
