/*
 * Drives the aim arrow during battle. While the arrow is active and the left button is held, each
 * frame reads the pointer, turns hold time into a power level from 0 to 3, and points the arrow at
 * the pointer within a clamped range. Releasing the button resets everything. OnArrow activates
 * the arrow, and other code reads the angle and power through the static instance.
 */
using UnityEngine;

public class ArrowMove : MonoBehaviour {
	
	//矢を放つ場所
	private Vector2 NowtouchPoint;

	//矢の角度
	private float arrowAngle;
	
	//矢を放った瞬間のデータ
	[SerializeField]
	private GameObject ArrowObj;
	
	//矢の画像を変更するスプライト
	[SerializeField]
	private tk2dSlicedSprite arrowSprite;

	//画面のカメラを取得
	[SerializeField]
	private Camera camecame;
	//矢の角度調整するので、それの基準になる場所
	[SerializeField]
	private GameObject basePoint;
	
	//矢の強さを測るデータ
	private int arrowPower;
	
	/// <summary>
	/// Seconds the button has been held since OnArrow. initArrow resets it to 0.
	/// </summary>
	private float arrowTimer = 0;

	private static ArrowMove main;

	void Start () {
		//ゲーム開始時に登録する
		main = this;

		//対象の矢の消す
		ArrowObj.gameObject.SetActive(false);
		//矢の形を初期の弱い弓に変更する
		arrowSprite.SetSprite("bou2");
	}
	
	void Update () {
		
		//バトル中以外はタッチしても効果がない
		if(!StageManager.GetInstance().GetNowBattle())
		{
			ArrowObj.gameObject.SetActive(false);
			return;
		}

		if(ArrowObj.activeSelf)
		{
			if(Input.GetMouseButton(0))
			{
				updateArrow();
			}
			else{
				initArrow();
			}
		}
	}
	
	private void updateArrow()
	{
		//マウスの位置を取得
		NowtouchPoint = Input.mousePosition;
		
		//矢の強さを初期化
		arrowPower = 0;
		
		//マウスを押した時間を記録
		arrowTimer += Time.deltaTime;
		
		float SpdReduction = 0;
		
		//矢の形を変更して、矢の強さを調整

		if(arrowTimer <= 0.3f)
		{
			arrowPower = 0;
			arrowSprite.SetSprite("bou2");
		}

		else if(arrowTimer <= 1f)
		{
			arrowPower = 1;
			
			arrowSprite.SetSprite("bou3");
		}
		else if(arrowTimer <= 2f)
		{
			arrowPower = 2;
			
			arrowSprite.SetSprite("bou");
		}
		else{
			arrowPower = 3;
			
			arrowSprite.SetSprite("bou");
		}
		
		//矢の角度を取得
		arrowAngle = Lib_MoveBase.getTargetAngle2d(basePoint.transform.localPosition,NowtouchPoint);

		CharacterManager.GetInstance().getPlayer().setTameObjScale(arrowTimer*3);
		
		//矢の角度を調整
		arrowAngle += 180;
		
		// After adding 180 the angle is clamped to 90..270. For example, a raw -100 becomes 80 and
		// is raised to 90.
		if(arrowAngle>=270)
		{
			arrowAngle = 270;
		}
		else if(arrowAngle <=90)
		{
			arrowAngle = 90;
		}
		
		ArrowObj.transform.localEulerAngles = new Vector3(0,0,arrowAngle+90);	
		
		// Length keeps growing with hold time. After 2 s the target y-scale is 3 + 3 = 6.
		float arrowLength = 3+(arrowTimer*1.5f);
		iTween.ScaleUpdate(ArrowObj,iTween.Hash("y",arrowLength,"time",0.2f));
	}
	
	//矢を初期に戻す
	public void initArrow()
	{
		ArrowObj.gameObject.SetActive(false);
		CharacterManager.GetInstance().getPlayer().offTameObj();
		arrowTimer = 0;
		arrowSprite.SetSprite("bou2");
	}
	
	public void OnArrow()
	{
		ArrowObj.gameObject.SetActive(true);
		updateArrow();
	}

	public static ArrowMove getInstance()
	{
		return main;
	}

	public float getAngle()
	{
		// Returns the same +90 offset that is applied to the arrow's rotation.
		return arrowAngle+90;
	}
	
	public int getArrowPower()
	{
		return arrowPower;
	}
}
