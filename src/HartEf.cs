/*
 * An effect that, on its first frame after EffectStart, spawns one of four particle prefabs chosen
 * by setParticleType under itself, then after 0.7 seconds destroys it and returns itself to the
 * pool.
 */
using UnityEngine;

public class HartEf : EffectMain
{
	private ParticleEmitter[] Particles;
	
	//パーティクルのオリジナル
	[SerializeField]
	private GameObject particleOriginal;
	
	[SerializeField]
	private GameObject particleOriginalNormal;
	
	[SerializeField]
	private GameObject particleOriginalBig;

	[SerializeField]
	private GameObject particleHart;

	//エフェクトタイプごとに切り替えるのにいる
	private int particleType;

	public override void OnAwake ()
	{
		base.OnAwake ();
	}
	
	public void setParticleType (int type)
	{
		particleType = type;
	}

	private GameObject cloneObj;
	//クローン保存用　一応

	private float timer;
	
	public override void OnStart (EffectMain main)
	{
		base.OnStart (main);
		
		timer = 0f;
		
	}
	
	public override void OnMove ()
	{
		// timer is zero only on the first frame after OnStart resets it, so the clone is made once
		// per start.
		if (timer == 0f) {
			


			// setParticleType should give 0 to 3 before the first frame, since only those values
			// create a clone.
			if(particleType == 0){
			cloneObj = Instantiate (particleOriginal) as GameObject;
			}else if(particleType == 1){
				cloneObj = Instantiate (particleOriginalNormal) as GameObject;
			}else if(particleType == 2){
				cloneObj = Instantiate (particleOriginalBig) as GameObject;
			}else if(particleType == 3){
				cloneObj = Instantiate (particleHart) as GameObject;
			}

			
			cloneObj.transform.parent = transform;
			
			
			cloneObj.transform.localPosition = Vector3.zero;
		}
		
		
		timer += Time.deltaTime;
		if (timer >= 0.700f) {
			Destroy (cloneObj);
			InitEffect ();
		}
		
		base.OnMove ();
	}

}
