/*
 * Draws debug buttons over the title only when Library.DEBUG is set; each button edits the shared
 * SaveLoad data and then saves it.
 */
using UnityEngine;

public class DebugTitle : MonoBehaviour
{
	public static string Log = "";
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnGUI ()
	{

		if (!Library.DEBUG)
			return;

		float TopY = 90;
		float RowY = 0;

		int MyLv = SaveLoad.MySystemData.getLv ();
		if (GUI.Button (new Rect (10, TopY + RowY, 210, 20), "ポイント加算 LV " + MyLv)) {
			SaveLoad.MySystemData.addPoint (SaveLoad.nextPoint (), false);
			SaveLoad.SaveAll ();
		}

		// Each button row sits 60 pixels below the previous one, starting at y 90.
		RowY += 60;

		if (GUI.Button (new Rect (10, TopY + RowY, 210, 20), "むずかしいクリア")) {
			SaveLoad.MySystemData.addClearChara (0, SaveLoad.CLEAR_BIT_HARD);
			SaveLoad.SaveAll ();
		}

		RowY += 60;
		if (GUI.Button (new Rect (10, TopY + RowY, 210, 20), "エンドレス３０クリア")) {
				SaveLoad.MySystemData.setHighScoreEndless (30);
				SaveLoad.SaveAll ();
		}

		RowY += 60;
		if (GUI.Button (new Rect (10, TopY + RowY, 110, 20), "セーブデータ初期化")) {

			SaveLoad._InitializeSaveData ();
			SaveLoad.SaveAll ();
		}
		
		
		
		RowY += 60;
		// The edited text returned by TextField is discarded, so the box only shows the static Log
		// string.
		GUI.TextField (new Rect (10, TopY + RowY, 510, 220), "" + Log);
		
	}

}
