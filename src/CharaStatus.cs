/*
 * Lists the action states that CharaBase dispatches on each frame; NORMAL is 0 and the rest count
 * upward.
 */
using UnityEngine;

/**
 * キャラのステータス
 * 
 * 備考欄
 * ・キャラの状態を記録
 */
public class CharaStatus{
	//=================================================
	// 宣言
	//=================================================
	public enum CHARA_ACT_STATUS{
		NORMAL=0,
		TARGET,
		SHOT,
		WALK,
		DAMAGE,
		DEAD,
		NEXT,
		HIKIZURI,
		SPECIAL,
	}

}
