/*
 * Base for pooled effects: subclasses override OnAwake, OnStart and OnMove, which Awake,
 * EffectStart and each frame's Update call in turn.
 */
using UnityEngine;

public class EffectMain : MonoBehaviour
{
	void Awake ()
	{
		transform.eulerAngles = new Vector3 (0f, 0f, 0f);
		OnAwake ();
	}

	public virtual void OnAwake ()
	{
	
	}
	
	void Update ()
	{
		effectMove ();
	}

	// エフェクト開始
	public void EffectStart ()
	{
		OnStart (this);
	}
	
	public void InitEffect ()
	{	//初期化
		// Parks the effect inactive under the EffectManager, off to the side at x -500, ready for
		// reuse.
		gameObject.active = false;
		transform.parent = EffectManager.Instance.transform;
		transform.localScale = new Vector3 (1f, 1f, 1f);
		transform.localPosition = new Vector3 (-500f, 0f, 0f);

	}



	public void stopEffect ()
	{
	}
	
	void effectMove ()
	{
		normalMove ();
	}
	
	void normalMove ()
	{
		OnMove ();
	}



	public virtual void OnMove ()
	{
	
	}

	public virtual void OnStart (EffectMain main)
	{

	}
}
