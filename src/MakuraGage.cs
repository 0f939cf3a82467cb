/*
 * Tracks a power value capped at the number of clipped sprites, regaining one unit every three
 * seconds in Update and clipping each sprite to its share.
 */
using UnityEngine;

public class MakuraGage : MonoBehaviour {
	[SerializeField]
	tk2dClippedSprite[] makuraClippeds;
	
	public float power;
	// Use this for initialization
	void Start () {
		power = makuraClippeds.Length;
	}
	
	// Update is called once per frame
	void Update () {
		if(power < makuraClippeds.Length){
			power += Time.deltaTime/3.0f;
			if(power >= makuraClippeds.Length){
				power = makuraClippeds.Length;
			}
			for(int i = 0;i < makuraClippeds.Length;i++){
				// Sprite i shows power minus i, capped at 1: with power 2.4 sprites 0 and 1 are
				// full and sprite 2 is 40% shown.
				float fill = power - i;
				if(fill >= 1.0f){fill = 1.0f;}
			makuraClippeds[i].ClipRect = new Rect(0,0,1,fill);
			}
		
		}else{
			power = makuraClippeds.Length;
		}
		
	}
	
	public void addPower(float pw){
		power += pw;
		if(power > makuraClippeds.Length){
			power = makuraClippeds.Length;
			for(int i = 0;i < makuraClippeds.Length;i++){
				makuraClippeds[i].ClipRect = new Rect(0,0,1,1);
			}
		}
	}
	public void delPower(float pw){
		power -= pw;
	}
	
	public float getMakuraNum(){
		return power;
	}
	
}
