/*
 * Enums for background-music kinds and for the title and game flow; TITLE_FLOW.Num counts its ten
 * states.
 */
using UnityEngine;

public class GameEnum : MonoBehaviour
{
	public enum SOUND_TYPE_BGM
	{
		bgm = 0,
		title ,
	};

	public enum TITLE_FLOW
	{
		START_WAIT,
		START,
		GO_GAME_WAIT,
		WAIT_PUSH,
		GAME,
		GAME_END,
		GAME_END_WAIT,
		GAME_RESULT,
		GAME_OVER,
		UP_GRADE,
		Num,
	}
}
