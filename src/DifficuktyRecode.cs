/*
 * Shows the player's total points and the points needed for the next level. Start sets both at
 * once from the save data. Update then counts the shown total up by 2 each frame toward the stored
 * value, clamps it at that value, plays the point sound at most about every 0.3 s of counting, and
 * recomputes the next-level figure from the shown count.
 */
using UnityEngine;

public class DifficuktyRecode : MonoBehaviour {

	#region SerializeField
	[SerializeField]
	private number AllPointNumber;
	[SerializeField]
	private number nextPointNumber;
	#endregion
	private int nowPoint;
	/// <summary>
	/// Starting at 0.3 makes the sound play on the first counting frame.
	/// </summary>
	private float timer = 0.3f;
	// Use this for initialization
	void Start () {
		nowPoint = SaveLoad.MySystemData.getPoint ();
		AllPointNumber.setNumber (SaveLoad.MySystemData.getPoint ());
		int nowLv = SaveLoad.MySystemData.getLv ();
		nextPointNumber.setNumber (SaveLoad.getCharaRelease().getNextPoint (nowPoint, nowLv));




	}
	
	// Update is called once per frame
	void Update () {
		if(SaveLoad.MySystemData.getPoint () != nowPoint)
		{
			//２上げる
			nowPoint += 2;
			timer += Time.deltaTime;
			//人間の慣れを考え0.3秒待ってから音を出す
			if(timer >= 0.3f){
				timer = 0;
				SoundManager.main.Play(SoundManager.SOUND_TYPE.point);
			}
			if(nowPoint >= SaveLoad.MySystemData.getPoint ())
			{
				nowPoint = SaveLoad.MySystemData.getPoint ();
			}

			AllPointNumber.setNumber (nowPoint);

			int nowLv = SaveLoad.MySystemData.getLv ();
			nextPointNumber.setNumber (SaveLoad.getCharaRelease().getNextPoint (nowPoint, nowLv));
		}
	}
}
