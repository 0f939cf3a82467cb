/*
 * Drives the player character from mouse input. A press in the lower two thirds of the screen
 * starts aiming, the charge level read from ArrowMove sets a throw's speed and damage, and
 * releasing the button or reaching full charge throws. A hit that leaves life at zero or below
 * starts the loss sequence, and every third surviving hit knocks the player into the damage state.
 * specialMove runs the special attack in four steps advanced by animation tags, throwing eight
 * pillows with random damage.
 */
using UnityEngine;

public class PlayerBase : CharaBase {

	private int shotPowerDamage = 0;
	public float ShotPower = 0.0f;

	private bool shotPowerTurn = false;

	private tk2dSprite TameObj = null;

	private int specialScene = 0;

	private bool specialRandomShot = false;

	private int specialShotNum = 0;

	/// <summary>
	/// Counts the hits left before the player flinches; HitMakura counts it down from 3 and sets it
	/// back to 3 on each flinch.
	/// </summary>
	private int hirumi = 3;

	public override void onStart()
	{
		base.onStart();

		setCharaLifeMax(100);
		// The charge sprite is created once from the Chara/TameObj resource and placed 80 units
		// above the character, hidden until setTameObjScale shows it.
		if(TameObj == null)
		{
			GameObject prefab = Resources.Load("Chara/TameObj") as GameObject;
			GameObject obj = (GameObject)Instantiate(prefab);
			TameObj = obj.GetComponent<tk2dSprite>();
			TameObj.transform.parent = gameObject.transform;
			TameObj.transform.localPosition = new Vector3(0.0f, 80.0f, 5.0f);
			TameObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			TameObj.gameObject.SetActive(false);
		}
	}

	public override void WaitMove()
	{
		if(StageManager.GetInstance().GetNowBattle() == false)
		{
			return;
		}
		if(UIManager.main.is_UI_Open(UIEnum.UI_TYPE.CUT_IN_UI))
		{
			return;
		}
		if(Input.GetMouseButtonDown(0))
		{
			// Presses in the top third of the screen are ignored, since mouse y counts up from the
			// bottom; Screen.height/3*2 is integer math, so at a height of 1080 the cutoff is 720.
			if(Input.mousePosition.y >= Screen.height/3*2)
			{
				return;
			}
			goTarget();
			ArrowMove.getInstance().OnArrow();
		}
		base.WaitMove();
	}

	public override void targetMove()
	{

		// Charge levels 0 to 3 give speed 0.35, 0.45, 0.65 or 1.0 and damage 1, 3, 6 or 10; any
		// other value keeps the previous setting.
		int power = ArrowMove.getInstance().getArrowPower();

		switch(power)
		{
		case 0:
			ShotPower = 0.35f;
			shotPowerDamage = 1;
			break;
		case 1:
			ShotPower = 0.45f;
			shotPowerDamage = 3;
			break;
		case 2:
			ShotPower = 0.65f;
			shotPowerDamage = 6;
			break;
		case 3:
			ShotPower = 1.0f;
			shotPowerDamage = 10;
			break;
		}

		// At charge 3 the throw fires without waiting for the release, and only a full-charge
		// throw passes true to goShot.
		if(Input.GetMouseButtonUp(0) || power == 3)
		{
			ArrowMove.getInstance().initArrow();
			if(power == 3)
			{
				goShot(true);
			}
			else
			{
				goShot(false);
			}
		}
		base.targetMove();
	}

	public override void ShotMove()
	{
		base.ShotMove();
	}		
	
	public override void shotCreatePoint()
	{
		// During the special attack, each throw's damage is replaced with 5 or 10, with equal
		// chance.
		if(specialRandomShot)
		{
			if(Random.Range(0,2) == 0)
			{
				shotPowerDamage = 5;
			}else
			{
				shotPowerDamage = 10;
			}
		}
		ShotBase obj = ShotManager.GetInstance().createShotBase(false, ShotPower, transform, shotPowerDamage);
		Vector3 point = transform.localPosition;
		point.z = 10.0f;
		// A full-charge throw starts 160 units up and to the right of the player, and other throws
		// start 80 units away; special throws also add the base bone's current offset.
		if(ArrowMove.getInstance().getArrowPower() == 3)
		{
			point.x += 160;
			point.y += 160;
		}
		else
		{
			point.x += 80;
			point.y += 80;
		}

		if(specialRandomShot)
		{
			Vector3 animePoint = getanimeBase().getNowAnimePoint ();
			point.x += animePoint.x;
			point.y += animePoint.y;
			obj.setShotRandom();
			specialRandomShot = false;
		}
		obj.transform.localPosition = point;
		// Clears the charge once the shot has been created.
		ShotPower = 0.0f;
		shotPowerDamage = 0;
		base.shotCreatePoint();
	}

	public override void HitMakura(int power, Vector3 point)
	{
		// Hits are ignored while waiting after a victory, outside a battle, during the special
		// attack, and while the cut-in UI is open.
		if(StageManager.GetInstance ().getScene() == StageManager.STAGE_SCENE.GAME_VICTORY_WAIT || StageManager.GetInstance().GetNowBattle() == false)
		{
			return;
		}
		if(getActStatus() == CharaStatus.CHARA_ACT_STATUS.SPECIAL)
		{
			return;
		}
		if(UIManager.main.is_UI_Open (UIEnum.UI_TYPE.CUT_IN_UI))
		{
			return;
		}

		base.HitMakura(power, point);
		settingLifeBar();
		if(getLife() <= 0)
		{
			deadPlayer();
			ArrowMove.getInstance().initArrow();
			return;
		}
		// Every third hit that does not kill clears the aim and plays the damage animation, and
		// the counter then starts again at 3.
		hirumi--;
		if(hirumi <= 0)
		{
			ArrowMove.getInstance().initArrow();
			setAnime(animeBase.AnimeType.Damage);
			setActStatus(CharaStatus.CHARA_ACT_STATUS.DAMAGE);
			hirumi = 3;
		}
	}

	private void deadPlayer()
	{
		// Picks one of the two death animations with equal chance before setting the loss scene.
		if(Random.Range(0,2) == 0)
		{
			setAnime(animeBase.AnimeType.Dead2);
		}else
		{
			setAnime(animeBase.AnimeType.Dead);
		}
		setActStatus(CharaStatus.CHARA_ACT_STATUS.DEAD);
		SoundManager.main.Play(SoundManager.SOUND_TYPE.pipiiiii,false,false);
		StageManager.GetInstance().setScene(StageManager.STAGE_SCENE.GAME_LOSE_WAIT);
	}

	public void setTameObjScale(float val)
	{
		TameObj.transform.localScale = new Vector3 (val,val,1.0f);
		TameObj.gameObject.SetActive (true);
	}

	public void offTameObj()
	{
		TameObj.gameObject.SetActive (false);
	}

	public void specialInitEffect()
	{
		specialScene = 0;
		specialShotNum = 0;
		specialRandomShot = false;
		Back.GetInstance().lightBack();
		setActStatus(CharaStatus.CHARA_ACT_STATUS.NORMAL);
	}

	private void specialInit()
	{
		specialInitEffect();
		GameUI.main.SpecialInit ();
	}

	public override void specialMove()
	{
		base.specialMove();
		// Step 0 darkens the background and starts the jump. Step 1 waits for the jump's end tag.
		// Step 2 throws once on each attack tag. Step 3 waits for the fall's end tag and then
		// resets everything through specialInit.
		switch(specialScene)
		{
		case 0:
			Back.GetInstance().darkBack();
			setAnime(animeBase.AnimeType.SpecialJump);
			SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,false);
			specialScene ++;
			break;
		case 1:
			if(getanimeBase().getAnimeTag() == "end")
			{
				specialScene ++;
				setAnime(animeBase.AnimeType.SpecialAttack);
			}
			break;
		case 2:
			// Once the second special throw has been made, the next "attack" tag gives one roll, a
			// one-in-fifteen chance to call scShotWait (getRandomInt excludes 15).
			if(specialShotNum == 2 && getanimeBase().getAnimeTag() == "attack")
			{
				if(Library.getRandomInt(0, 15) == 0)
				{
					TwitterMove.GetInstance().scShotWait();
				}
			}
			// After eight throws, this step waits for the end tag, then starts the fall and
			// restores the background.
			if(specialShotNum >= 8)
			{
				if(getanimeBase().getAnimeTag() == "end")
				{
					specialScene ++;
					setAnime(animeBase.AnimeType.SpecialFall);
					Back.GetInstance().lightBack();
				}
			}else
			{
				if(getanimeBase().getAnimeTag() == "attack")
				{
					SoundManager.main.Play (SoundManager.SOUND_TYPE.swing,false,false);
					// The tag persists until it is cleared, so clearing it before the throw keeps
					// one attack tag from firing a shot on every later frame.
					getanimeBase().AnimeTagInit();
					specialRandomShot = true;
					shotCreatePoint();
					specialShotNum++;
				}
			}
			break;
		case 3:
			if(getanimeBase().getAnimeTag() == "end")
			{
				// specialInit sets specialScene back to 0, so the increment just before it does
				// not last.
				specialScene++;
				specialInit();
			}
			break;
		}
	}
}
