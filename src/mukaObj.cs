/*
 * Pulses its sprite in a loop: the scale grows one unit per second up to 1.5, shrinks back to 1.0,
 * then holds for 0.5 seconds, with y following x.
 */
using UnityEngine;

public class mukaObj : MonoBehaviour {
	[SerializeField]
	tk2dSprite MukaSprite;

	int mukaTurn;

	float mukaTimer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		mukaMove();
	}
	
	void mukaMove(){
		Vector3 scale = MukaSprite.transform.localScale;
		
		if(mukaTurn == 0){
			scale.x += Time.deltaTime;
			if(scale.x >= 1.5f){
				mukaTurn++;
			}
			scale.y = scale.x;
		}else if(mukaTurn == 1){
			
			scale.x -= Time.deltaTime;
			if(scale.x <= 1.0f){
				mukaTurn++;
			}
			scale.y = scale.x;

		}else if(mukaTurn == 2){
			mukaTimer += Time.deltaTime;
			if(mukaTimer >= 0.5f){
				mukaTurn = 0;
				mukaTimer = 0.0f;
			}
		}




		MukaSprite.transform.localScale = scale;
		
	}
}
