/*
 * Builds fixed pools of effect objects at Awake and hands them out in round-robin order; the
 * static Instance must exist before any effect calls InitEffect, because that call reparents
 * effects under it.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{

	public EffectMain[,] EffectData;
	public static EffectManager Instance;

	//エフェクトのカウント　
	public int[] createIndex;

	void Awake ()
	{
		Instance = this;
		EffectData = new EffectMain[(int)EffectConst.EFFECT_TYPE.Num, EffectConst.Effect_MAX_One];
		
		//エフェクトのカウント　タイプごとに見た
		createIndex = new int[(int)EffectConst.EFFECT_TYPE.Num];
		
		//0はなし扱いにする
		for (int type = 1; type < (int)EffectConst.EFFECT_TYPE.Num; type++) {
			// Enum.Parse of the numeric string maps the loop index back to its EFFECT_TYPE, so its
			// name can form the Resources path; for example, 1 gives "Effect/HitEf".
			EffectConst.EFFECT_TYPE effType = (EffectConst.EFFECT_TYPE)System.Enum.Parse (typeof(EffectConst.EFFECT_TYPE), type.ToString ());
			string ImportPath = "Effect/" + effType.ToString ();
			
			GameObject defObj = (GameObject)Resources.Load (ImportPath);
			
			if (defObj == null) {
				Debug.LogError ("EffectManager ERR " + ImportPath);
			}
			
			// Only EffectMax[type] slots are filled, so for HitEf, slots 30 to 34 of the 35-wide
			// row stay null.
			for (int i = EffectConst.EffectMax [type], j = 0; j < i; j++) {
			
				GameObject effObj = (GameObject)GameObject.Instantiate (defObj);
				effObj.transform.parent = transform;
				effObj.name = effType.ToString () + j;
				
				EffectData [type, j] = effObj.GetComponent<EffectMain> ();
				EffectData [type, j].InitEffect ();
			}
		}
	}
	
	void Update ()
	{

	}



	//エフェクトデータのクリエイトしたい
	public EffectMain effectAdd (EffectConst.EFFECT_TYPE type)
	{
		int MAXNUMBER = EffectConst.EffectMax [(int)type];
		int index = createIndex [(int)type];
		createIndex [(int)type]++;
		// Wraps the cursor: with 30 HitEf slots, a call at index 29 returns slot 29 and the next
		// call returns slot 0, reusing the oldest effect.
		if (createIndex [(int)type] >= MAXNUMBER) {
			createIndex [(int)type] = 0;	
		}
		
		// Reset first, then activate, then EffectStart, so OnStart runs on an active, reparented
		// object.
		EffectData [(int)type, index].InitEffect ();
		EffectData [(int)type, index].gameObject.active = true;

			EffectData [(int)type, index].EffectStart ();
		
		
		return EffectData [(int)type, index];
	}
	
	//エフェクトデータの初期化
	public void EffectDataDel (int index, int id)
	{
		EffectData [index, id].gameObject.SetActive (false);
	}
	
	public void EffectDataClear ()
	{
		for (int i = 0; i < EffectData.GetLength (0); i++) {
			for (int j = 0; j < EffectData.GetLength (1); j++) {
				if (EffectData [i, j] != null) {
					EffectDataDel (i, j);
				}
			}
		}
	}

}
