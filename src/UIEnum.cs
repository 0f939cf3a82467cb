/*
 * Holds the screen types that UIManager matches against each screen's type field, plus a one-value
 * menu enum.
 */
using UnityEngine;

//Enumを定義するクラス
public class UIEnum : MonoBehaviour
{
	// UITypeを定義
	public enum UI_TYPE
	{
		TITLE_START_MENU,		
		TITLE_GAME_START_WAIT,

		START_UI,
		SERIHU_UI,

		VICTORY_UI,
		LOSE_UI,

		GAME_UI,

		END_UI,
				
		CUT_IN_UI,	
		RESULT_UI,
		TITLE_UI,
		DIFFICULTY_UI,
		CHARA_SELECT_UI,
		RANKING_UI,

	}
	
	public enum MenuScene{
		MAIN_MENU
	};
}
