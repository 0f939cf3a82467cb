/*
 * Plays the start cue: Move slides the start image from an off-screen spot to the centre, fades a
 * white overlay to half alpha, waits 0.5 s, slides the image out, and closes once the white has
 * faded back to zero.
 */
using UnityEngine;

public class StartUI : UIBase {

	public static StartUI main;//自分自身
	
	[SerializeField] UISprite startObj; //スタートの画像
	[SerializeField] UISprite WhiteObj; //しろ
	
	int scene; //現在のシーン
	float timer;//タイマー
	
	public override void OnStart ()
	{
		main = this;
		type = UIEnum.UI_TYPE.START_UI;
		base.OnStart ();
	}
	public override void CloseMove ()
	{

		base.CloseMove ();
	}
	public override void OpenMove ()
	{
		scene = 0;
		timer = 0;
	
		// Stops any tween left from an earlier open before the image is reset to its off-screen
		// spot.
		iTween.Stop(startObj.gameObject);

		//秘密の場所に置いていく
		startObj.transform.localPosition = new Vector3 (500, 500, 0);

		WhiteObj.alpha = 0;


		base.OpenMove();

	}
	public override void Move ()
	{
		base.Move ();

		switch (scene) {
		case 0://スタートを見せる
			scene ++;
			timer = 0;

			iTween.MoveTo(startObj.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"islocal",true));
			// The sound plays 0.1 s after the slide-in begins.
			Invoke("soundPi",0.1f);
			break;

		case 1://白をだす
			// Alpha rises 1 per second, reaching the 0.5 cap in about 0.5 s.
			WhiteObj.alpha += Time.deltaTime;
			if (WhiteObj.alpha >= 0.5f) {
				WhiteObj.alpha = 0.5f;
				scene ++;
				timer = 0;
			}
			break;
		
		case 2://タイマーのみ
			timer += Time.deltaTime;
			if(timer >= 0.5f){
				scene ++;
				timer = 0;

				// Slides out toward x -300, y -300 while step 3 fades the white.
				iTween.MoveTo(startObj.gameObject,iTween.Hash("x",-300,"y",-300,"time",0.5f,"easetype",iTween.EaseType.easeInBack,"islocal",true));
			}
			break;
		
		case 3://白を消して完了
			WhiteObj.alpha -= Time.deltaTime;
			
			// From 0.5, the white reaches zero in about 0.5 s, and the UI closes then.
			if(WhiteObj.alpha <= 0){
				close();
			}
			break;
		}
	}

	void soundPi(){
		SoundManager.main.Play (SoundManager.SOUND_TYPE.piiii,false,false);
	}
}
