/*
 * Animates the special gauge through a state machine in Update. In NORMAL, sp_PowerNow eases
 * toward sp_Power at 0.5 per second and fills the SP_Maru marks in turn. Reaching GameConst.maxSP
 * switches to SPUP, where the light sprites flash one at a time. SP_SHOT_WAIT then grows the burst
 * sprite, SP_SHOT tweens it up to moveToObj, and SP_FLASH_END fades it out and settles in SP_NOT.
 * Only InitMove leaves SP_NOT, returning to NORMAL.
 */
using UnityEngine;

public class SpGageMove : MonoBehaviour {
	//SP_MARK達の大きさを変化させるスクリプト


	[SerializeField]
	private GameObject[] SP_Maru;
	[SerializeField]
	private UISprite[] SP_Maru_SpriteLight;
	
	/// <summary>
	/// One flag per mark, allocated afresh on reaching max; upSpMove sets each flag as its flash
	/// finishes.
	/// </summary>
	private bool[] spMoveEnd;
	[SerializeField]
	private UISprite
		sp_Birst;

	[SerializeField]
	private GameObject
		moveToObj;
	
	[SerializeField]
	private GameObject
		Base;

	private float spTimer;

	private float
	sp_Power;
	
	private float
	sp_PowerNow;
	
	private const float speed = 0.5f;

	public enum SP_SCENE{
		NORMAL,
		SPUP,
		SP_SHOT_WAIT,
		SP_SHOT,
		SP_FLASH_END,
		SP_NOT,

	};
	
	private SP_SCENE scene;
	// Use this for initialization
	void Start () {
		InitMove ();
	}
	
	// Update is called once per frame
	void Update () {
		switch (scene) {
		case SP_SCENE.NORMAL:
			if (sp_PowerNow == sp_Power) {
			} else if (sp_PowerNow > sp_Power) {
				sp_PowerNow -= Time.deltaTime * speed;
				if (sp_PowerNow <= sp_Power) {
					sp_PowerNow = sp_Power;
				}
			} else if (sp_PowerNow < sp_Power) {
				sp_PowerNow += Time.deltaTime * speed;
				if (sp_PowerNow >= sp_Power) {
					sp_PowerNow = sp_Power;
				}
			}
			spMove ();		

			break;
		case SP_SCENE.SPUP:
			upSpMove ();
			break;
		case SP_SCENE.SP_SHOT_WAIT:
			spShotWaitMove();
			break;
		case SP_SCENE.SP_SHOT:			
			spShotMove();			
			break;
		case SP_SCENE.SP_FLASH_END:
			sp_Birst.alpha -=Time.deltaTime;
			if(sp_Birst.alpha <= 0){
				sp_Birst.alpha = 0;
				scene = SP_SCENE.SP_NOT;
			}
			break;
		}
	}

	public SP_SCENE getScene(){
		return scene;
	}

	//SP足す
	public void addPower (float power)
	{
		sp_Power += power;
	}
	
	//SP固定
	public void setPower (float power)
	{
		sp_Power = power;
	}

	//指定したSPたまりぐあいを返す
	public float getSpPower(){
		return sp_Power;
	}

	//動き
	void spMove ()
	{
		float power = sp_PowerNow;
		
		// The max check uses the target rather than the shown value, so flashing can start before
		// the marks finish filling.
		if (sp_Power >= GameConst.maxSP) {
			sp_Power = GameConst.maxSP;
			scene = SP_SCENE.SPUP;
			spMoveEnd = new bool[SP_Maru.Length];

			SoundManager.main.Play(SoundManager.SOUND_TYPE.titleKirakira,true,false);
		}
		
		
		for (int i=0; i<SP_Maru.Length; i++) {
			GameObject obj = SP_Maru [i];
			
			// Each mark owns an equal slice. With 4 marks and power 0.6, marks 0 and 1 clamp to 1,
			// mark 2 gets (0.6 - 0.5) * 4 = 0.4, and mark 3 stays at 0.
			if (sp_PowerNow >= (float)1 / SP_Maru.Length * i) {
				float scaleVal = (power - (float)1 / SP_Maru.Length * i) * SP_Maru.Length;
				if (scaleVal >= 1) {
					scaleVal = 1;				
				}
				obj.transform.localScale = new Vector3 (scaleVal, scaleVal, 1f);
			} else {
				obj.transform.localScale = new Vector3 (0f, 0f, 1f);
			}
		}
	}

	void upSpMove(){
		bool upMoveNow = false;

		// The loop bound excludes the last light. The break lets only the first unfinished light
		// grow each frame, so they flash in order, each taking about 0.21 s to grow from 0 to 2.5
		// at 12 per second.
		for (int i=0; i<SP_Maru_SpriteLight.Length - 1; i++) {
			GameObject obj = SP_Maru_SpriteLight[i].gameObject;

			if(!spMoveEnd[i]){
				Vector3 scale = obj.transform.localScale;
				scale.x += Time.deltaTime * 12;
				if(scale.x >= 2.5f){
					scale.x = 2.5f;
				
					//元の大きさに戻す
					iTween.ScaleTo(obj,iTween.Hash("x",1,"y",1,"time",0.25f));

					//フラッシュ終了フラグ
					spMoveEnd[i] = true;

					SoundManager.main.Play(SoundManager.SOUND_TYPE.titleKirakira,true,false);
				}
				scale.y = scale.x;
				obj.transform.localScale = scale;
				upMoveNow = true;
				break;
			}
		}


		// Reached once every light in the loop range has flagged its flash done.
		if (!upMoveNow) {

			scene = SP_SCENE.SP_SHOT_WAIT;
			spTimer = 0;
		}
	}





	
	void spShotWaitMove(){
		spTimer += Time.deltaTime;

		Vector3 scale = sp_Birst.transform.localScale;
		// The burst grows 2.5 per second for 0.5 s, about 1.25 in total from zero.
		scale.x += Time.deltaTime * 2.5f;
		scale.y = scale.x;
		sp_Birst.transform.localScale = scale;

		if (spTimer >= 0.5f) {
			scene = SP_SCENE.SP_SHOT;				
			// After reparenting, the tween's local y target taken from moveToObj applies in Base's
			// space.
			sp_Birst.transform.parent = Base.transform;

			SoundManager.main.Play(SoundManager.SOUND_TYPE.swing,true,false);

			iTween.MoveTo (sp_Birst.gameObject, iTween.Hash ("y", moveToObj.transform.localPosition.y, "time", 0.35f, "islocal", true, "easetype", iTween.EaseType.linear));

			spTimer = 0;
		}
	}

	void spShotMove(){
		spTimer += Time.deltaTime;
		// Waits the same 0.35 s as the move tween before the final scale-up and fade.
		if(spTimer >= 0.35f){
			spTimer = 0;
			scene = SP_SCENE.SP_FLASH_END;
			iTween.ScaleTo(sp_Birst.gameObject,iTween.Hash("x",3,"y",3,"time",1f));

			SoundManager.main.Play(SoundManager.SOUND_TYPE.decision,true,false);
		}
	}



	
//初期化
	public void InitMove ()
	{
		spTimer = 0;
		sp_Power = 0;
		int i = 0;
		foreach (GameObject maru in SP_Maru) {
			maru.transform.localScale = new Vector3 (0, 0, 1);
			// Indexes the lights by the marks' count, so SP_Maru_SpriteLight must be at least as
			// long as SP_Maru.
			SP_Maru_SpriteLight[i].alpha = 0.5f;
			SP_Maru_SpriteLight[i].transform.localScale = new Vector3 (0, 0, 0);
			i++;
		}

		
		scene = SP_SCENE.NORMAL;			
		// Puts the burst back under the marks' parent at its origin, undoing the reparenting done
		// for the shot.
		sp_Birst.transform.parent = SP_Maru [SP_Maru.Length - 1].transform.parent;
		sp_Birst.gameObject.transform.localPosition = Vector3.zero;		
		sp_Birst.transform.localScale = new Vector3 (0, 0, 1);		
		sp_Birst.alpha = 1;
	}
}
