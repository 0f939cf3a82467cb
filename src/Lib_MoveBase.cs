/*
 * Static movement and angle helpers: distances and headings use the XZ plane except in MoveAngle
 * and getTargetAngle2d, which use XY, and all angles are in degrees.
 */
using UnityEngine;

public class Lib_MoveBase : MonoBehaviour
{
	
	
	public const float WORD_SPEED = 51f;

	//せとzを全部見た目の順番にしたかったけどほうほうが見つけらんなくてそうしたんだけど、
	//BigPanelの階層の問題で、Shot間の順番が影響するからゲーム画面だけにする
	public static float DEF_Z = -1.5f;


	public static float DEF_BIG = 1f;


	public bool is_NextMove;

	// 見た目だけを回転させる
	public static Transform setAngleZ (Transform transform, float z)
	{
		return setAngleZ (transform, z, false);
	}

	/// <summary>
	/// When xRock is false the transform is returned untouched, so the two-argument overload never
	/// changes rotation.
	/// </summary>
	public static Transform setAngleZ (Transform transform, float z, bool xRock)
	{
		if (xRock) {
			transform.localEulerAngles = new Vector3 (0, 0, z);
		}
		return transform;
	}

	#region public static bool isTargetOk(Vector3 my,Vector3 target,float size)
	/// <summary>
	/// 自分とターゲットの距離を測り、sizeで指定した範囲内で戻る。
	/// </summary>
	public static bool isTargetOk (Vector3 my, Vector3 target, float size)
	{
		// The y axis is ignored and the bound is strict: from (0,0,0) to (3,9,4) the distance is
		// 5, so size 5 gives false.
		Vector2 vec = new Vector2 (my.x, my.z);
		Vector2 tar = new Vector2 (target.x, target.z);

		float len = Vector2.Distance (vec, tar);

		if (len < size)
			return true;

		return false;
	}
	#endregion
	#region public static Vector3 MoveAngle(Vector3 my,float angle,float speed)
	/// <summary>
	/// My の地点からている角度へ向かう感じの処理
	/// </summary>
	/// <returns>次のmyの値</returns>
	/// <param name="my">My.</param>
	/// <param name="angle">Angle.</param>
	/// <param name="speed">Speed.</param>
	public static Vector3 MoveAngle (Vector3 my, float angle, float speed)
	{
		// Angle 0 moves along +x and 90 along +y; for example, angle 90 with speed 2 adds roughly
		// (0, 2).
		float cos = Mathf.Cos (angle * Mathf.PI / 180) * timerMove (speed);
		float sin = Mathf.Sin (angle * Mathf.PI / 180) * timerMove (speed);


		return new Vector3 (my.x + cos, my.y + sin, my.z);
	}



	#endregion
	#region public static Vector3 GotoTarget(Vector3 my,Vector3 target,float speed)
	/// <summary>
	/// Target情報へ向かう
	/// 今回は敵とプレイヤーを向かせたいので、angle値を返しているけど使わないときは
	/// 省略してください
	/// </summary>
	/// <returns>The target.</returns>
	/// <param name="my">My.</param>
	/// <param name="target">Target.</param>
	public static float getTargetAngle (Vector3 my, Vector3 target)
	{
		float angle2 = Mathf.Atan2 (target.z - my.z, target.x - my.x);
		// The result ranges from -180 to 180, measured from +x toward +z.
		return angle2 * 180 / Mathf.PI;
	}

	public static float getTargetAngle2d (Vector2 my, Vector2 target)
	{
		float angle2 = Mathf.Atan2 (target.y - my.y, target.x - my.x);
		return angle2 * 180 / Mathf.PI;
	}
	
	public static Vector3 gotoTarget (Vector3 my, Vector3 target, float speed)
	{

		return gotoTarget (my, target, speed, false);



	}

	/// <summary>
	/// YMoveは地面走らない限りtrueで
	/// </summary>
	/// <param name="my">My.</param>
	/// <param name="target">Target.</param>
	/// <param name="speed">Speed.</param>
	/// <param name="YMove">If set to <c>true</c> y move.</param>
	public static Vector3 gotoTarget (Vector3 my, Vector3 target, float speed, bool YMove)
	{
		

		float angle2 = Mathf.Atan2 (target.z - my.z, target.x - my.x);
		float angle3 = angle2 * 180 / Mathf.PI;
		

		angle2 = Mathf.Atan2 (target.x - my.x, target.z - my.z);

		// This takes one step of length speed toward the target in XZ: from (0,0,0) to (3,0,4) at
		// speed 1 the angle is about 53.13 degrees, giving (0.6, 0, 0.8); when the target is
		// nearer than speed, the step passes it.
		float cos = Mathf.Cos (angle3 * Mathf.PI / 180) * timerMove (speed);

		float sin = Mathf.Sin (angle3 * Mathf.PI / 180) * timerMove (speed);




		float sin_y = 0;

		if (YMove) {
			angle2 = Mathf.Atan2 (target.x - my.x, target.y - my.y);

			// cos(atan2(dx, dy)) equals dy over the XY distance, so y moves by speed times that
			// share.
			sin_y = Mathf.Cos (angle2) * timerMove (speed);
			

		}
		

		
		return new Vector3 (my.x + cos, my.y + sin_y, my.z + sin);
	}

	#endregion
	#region buttonShake(GameObject obj)
	public static void buttonShake (GameObject obj)
	{
		// ignoretimescale keeps the shake running while Time.timeScale is 0.
		iTween.ShakeScale (obj, iTween.Hash ("x", 0.2f, "y", 0.2f, "time", 0.2f,"ignoretimescale",true));
	}
	#endregion


	#region 基本計算処理
	
	private static float timerMove (float speed)
	{
		// speed is returned unchanged, so every step is per call and not scaled by Time.deltaTime.
		return speed;
	}
	
	#endregion
}
