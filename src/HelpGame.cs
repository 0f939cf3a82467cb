/*
 * Shows tutorial hints on this label, but only when the difficulty is TUTORIAL; on any other
 * difficulty it destroys itself. During active play Update steps scene from 0 to 7. Steps 0, 2, 4
 * and 6 wait five seconds, set a hint and slide the label up. Steps 2, 4 and 6 first wait until
 * the stage number exceeds 0, 1 and 2. Odd steps wait five seconds and slide the label back down.
 * After step 7 nothing more happens.
 */
using UnityEngine;

public class HelpGame : MonoBehaviour
{
	private float timer;

	int scene;
	UILabel label;
	void Start(){
		label = GetComponent<UILabel> ();
		// Starts below view at y -25; moveGo and moveOut tween it between -25 and 25.
		transform.localPosition = new Vector3(0,-25,0);
	}

	void Update(){
	
		if (StageManager.GAME_DIFFICULTY == StageManager.DIFFICULTY_TYPE.TUTORIAL) {

			if (StageManager.GetInstance ().getScene () == StageManager.STAGE_SCENE.GAME_SCENE) {

				if (scene == 0) {					
					timer += Time.deltaTime;					
					if (timer >= 5) {					
						label.text = "タッチしてるほうにねらいをつけるよ☆";
						moveGo ();
					}
				} else if (scene == 1) {					
					timer += Time.deltaTime;
					if (timer >= 5) {				
						moveOut ();
					}
				} else if (scene == 2) {
					// Time does not accumulate while held here, so the five seconds count only
					// from the stage change.
					if (StageManager.GetInstance ().getnowStage () <= 0) {
						return;
					}

					timer += Time.deltaTime;	
					if (timer >= 5) {																
						label.text = "押しっぱなしでチャージできるよ☆";
						moveGo ();
					}
				} else if (scene == 3) {					
					timer += Time.deltaTime;		
					if (timer >= 5) {
						moveOut ();
					}
				} else if (scene == 4) {
					if (StageManager.GetInstance ().getnowStage () <= 1) {
						return;
					}


					timer += Time.deltaTime;	
					if(timer >= 5){																
						label.text = "ハートにあてるとかいふく☆";
						moveGo();
					}
				} else if (scene == 5) {
					
					timer += Time.deltaTime;		
					if (timer >= 5) {
						moveOut ();
					}
				} else if (scene == 6) {
				
					if (StageManager.GetInstance ().getnowStage () <= 2) {
						return;
					}
					
					
					timer += Time.deltaTime;	
					if(timer >= 5){																
						label.text = "必殺技はキャラアイコンタッチ☆";
						moveGo();
					}
				} else if (scene == 7) {					
					timer += Time.deltaTime;		
					if (timer >= 5) {
						moveOut ();
					}
				}
			} 
		}else{
			Destroy(gameObject);
		}
	}

	void moveGo(){
		timer = 0;
		// Each move resets the timer and advances the step, so every hint stays up for five
		// seconds.
		scene ++;
		iTween.MoveTo(gameObject,iTween.Hash("y",25,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
	}

	void moveOut(){
		timer = 0;
		scene ++;
		iTween.MoveTo (gameObject, iTween.Hash ("y", -25, "time", 0.5f, "easetype", iTween.EaseType.easeInBack, "islocal", true));
	}
}
