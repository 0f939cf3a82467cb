/*
 * Keeps the camera's view fitted to a fixed target aspect: Start computes the ratio and sizes the
 * camera, and Update re-sizes it whenever the camera's aspect differs from the target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AspectCamera : MonoBehaviour
{
	/// <summary>
	/// The aspect.
	/// </summary>
	public Vector2 aspect = new Vector2 (4, 3);

	[SerializeField]
	private bool sizeChange = false;

	/// <summary>
	/// The size value 設定値
	/// </summary>
	[SerializeField]
	private int sizeVal = 470;

	/// <summary>
	/// 設定するアスペクト比.
	/// </summary>
	private float aspectRate;
	
	/// <summary>
	/// 対象のカメラ.
	/// </summary>
	private Camera _camera;

	void Start ()
	{
		aspectRate = aspect.x / aspect.y;
		
		_camera = GetComponent<Camera> ();
		UpdateScreenRate ();
	}
	
	/// <summary>
	/// スクリーンの比率更新.
	/// </summary>
	void UpdateScreenRate ()
	{
		// Ratios here are height over width: for the default 4:3 on a 640x960 screen, target 0.75
		// is below screen 1.5, so the else branch gives wakusize 0.5 and orthographicSize 470 /
		// 0.5 = 940.
		float targetRatio = aspect.y / aspect.x;
		float screenRatio = (float)Screen.height / (float)Screen.width;
		if (targetRatio > screenRatio) {
			float wakusize = screenRatio / targetRatio;
			
			_camera.rect = new Rect (0, 0, 1, 1);			
			_camera.orthographicSize = sizeVal * wakusize;
		} else {
			float wakusize = targetRatio / screenRatio;
			
			_camera.rect = new Rect (0, 0, 1, 1);
_camera.orthographicSize = sizeVal / wakusize;
		}
		
	}
	
	// 比較
	bool IsSameAspect ()
	{
		_camera = GetComponent<Camera> ();
		// This is an exact float comparison of width over height, so any screen that is not
		// exactly 4:3 re-runs the resize every frame.
		return _camera.aspect == aspectRate;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsSameAspect ())
			return;

		// 比率を変更して、カメラをリセットする
		UpdateScreenRate ();
		_camera.ResetAspect ();
	}
}
