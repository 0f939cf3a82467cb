/*
 * Wraps a SmoothMoves bone animation for one character. ChangeAnimeation plays a named clip and
 * mirrors the character, and CharaGrahicChange swaps each body part's texture to a character's set
 * or to its costume. UserTrigger records the tag fired by the clip, which callers poll with
 * getAnimeTag and clear with AnimeTagInit. Each frame the drop shadow follows the base bone and
 * shrinks as the bone rises; after a death clip fires its dead tag, the shadow instead grows and
 * slides sideways. The trigger delegate is registered in Start, so no tags arrive before then.
 */
using UnityEngine;


public class animeBase : MonoBehaviour 
{

	public const string BASE_NAME = "Base";
	public const string BODY_NAME = "body";
	//武器
	public const string WEAPON_NAME = "weapon";

	//トリガーの名前
	public const string TRIGGER_NAME = "Trigger";

	public const string AT_NAME = "getAnimeTag";
	//Hit
	public const string Hit_NAME = "Hit";
	
	public const string tag_Attack = "attack";
	public const string tag_end = "end";

	public const string tag_walk = "walk";
	public const string tag_dead = "dead";
	public const string tag_dead_mae = "dead_mae";

	/// <summary>
	/// Member order matches the character indices used by CharaRelease and shadowY; num is both the
	/// count and the marker for no character set yet.
	/// </summary>
	public enum CharaAnimeName
	{
		playerAnime,
		koharuAnime,
		minatoAnime,
		tenkaAnime,
		humikaAnime,
		nanahiAnime,
		izanaAnime,
		num,
	}
	
	[SerializeField] private tk2dSprite shadow;
	
	/// <summary>
	/// Hides the shadow in the result scene, and does nothing until CharaGrahicChange has set a
	/// character.
	/// </summary>
	private void shadowUpdate()
	{
		if(StageManager.GetInstance() != null)
		{
			if(StageManager.GetInstance().getScene() == StageManager.STAGE_SCENE.GAME_RESULT)
			{
				shadow.gameObject.SetActive (false);
				return;
			}
		}
		if(nowAnimeName == CharaAnimeName.num)
		{
			return;
		}
		// Any clip other than the two death clips clears both death flags, so the shadow goes back
		// to following the body.
		if(nowAnimeType == AnimeType.Dead || nowAnimeType == AnimeType.Dead2)
		{
		}else
		{
			deadShadow = false;
			deadShadowMae = false;
		}
		if(deadShadow)
		{
			Vector3 scale = shadow.transform.localScale;
			Vector3 posi = shadow.transform.localPosition;
			// The death shadow grows by 5 units of scale per second until x reaches 2; y is set
			// from the x scale as it was before this frame's growth.
			if(scale.x <= 2.0f)
			{
				scale.x += Time.deltaTime * 5.0f;
				if(scale.x >= 2.0f)
				{
					scale.x = 2.0f;
				}
				scale.y = shadow.transform.localScale.x;
				shadow.transform.localScale = scale;
			}
			// The shadow also slides at 200 units per second, to x -40 after the dead_mae tag or
			// to x +40 after the dead tag.
			if(deadShadowMae)
			{
				if(posi.x >= -40)
				{
					posi.x -= Time.deltaTime * 200.0f;
					if(posi.x <= -40.0f)
					{
						posi.x = -40;
					}
					shadow.transform.localPosition = posi;
				}
			}else
			{
				if(posi.x <= 40)
				{
					posi.x += Time.deltaTime * 200.0f;
					if(posi.x >= 40.0f)
					{
						posi.x = 40;
					}
					shadow.transform.localPosition = posi;
				}
			}
		}else
		{
			// The live shadow sits at the character's fixed height from shadowY and at half the
			// base bone's x. It shrinks as the bone rises: a bone 100 units up gives scale 1 / (1
			// + 1) = 0.5.
			int charaNo = (int)nowAnimeName;
			Vector3 basePoint = GetMovePoint();
			Vector3 nextPoint = shadow.transform.localPosition;
			nextPoint.y = shadowY[charaNo];
			nextPoint.x = basePoint.x / 2;
			shadow.transform.localPosition = nextPoint;
			float scale = 1 / (1.0f + basePoint.y /100.0f);
			Vector3 nextScale = shadow.transform.localScale;
			nextScale.x = scale;
			nextScale.y = scale;
			shadow.transform.localScale = nextScale;
		}
	}

	/// <summary>
	/// Holds one shadow y per character, indexed by CharaAnimeName: seven values, one per member
	/// before num.
	/// </summary>
	private float[] shadowY;

	private bool deadShadow = false;
	private bool deadShadowMae = false;

	[SerializeField] public SmoothMoves.BoneAnimation charaAnimation;

	private string motionName = string.Empty;

	private BoxCollider myBoxCollider;

	private BoxCollider skillHit;

	public enum AnimeStep
	{
		Anime_Normal,
		Anime_Tame,
		Anime_Event,
		Anime_Hit,
		Anime_Hit_End,
		Anime_End,
		Num, 
	}

	public enum AnimeType
	{
		Wait,
		Jump,
		Dead,
		Dead2,
		Target,
		Shot,
		ShotPower,
		Walk,
		Skip,
		Escapes,
		Intimidation,
		Damage,
		Hikizuri,
		OpningRun,
		Smile,
		SpecialJump,
		SpecialAttack,
		SpecialFall,
		Num,
	}

	private animeBase.AnimeStep AnimaterStep;
	private AnimeType nowAnimeType;
	//atl
	private string objAtlas = "objAtlas";
	//base名前
	private string BaseAnimeName = "koharuAnime";

	private CharaAnimeName nowAnimeName = CharaAnimeName.num;
	private string nowAnime;
	private string oldAnime;
	private int CharaIndex = -1;

	private Vector3 returnPoint;
	private bool returnMove;
	private int Trigger_attack;
	private float walkTimer;
	private bool isNotColor;
	private float nowAlphe = 1.0f;

	public enum PartType
	{
		None,
		Body,
		Head,
		LeftTail,
		LeftTail2,
		RightTail,
		AhoTail,
		BackTail,
		BackHear,
		
		Osage,
		Face1,
		Face2,
		Face3,
		Face4,
		R_Hand,
		L_Hand,
		R_Leg,
		L_Leg,
	
		mouth,
		megane,
		kaban,
		
		head_item,
		head_item2,
		head_item3,

		Num,
	}

	public animeBase()
	{
		shadowY = new float[]{
			-28,
			-35,
			-29,
			-25,
			-28,
			-28,
			-28,
		};
	}
	
	// Use this for initialization
	void Start () 
	{
		firstWeponAnimeLoad();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The weapon update runs only in the scene named main, while the shadow updates in every
		// scene.
		if(Application.loadedLevelName == "main")
		{
			weaponUpdate();
		}
		shadowUpdate ();
	}

	//★アニメ外に初期値の移動量をもつパーツがあったとき用
	//アイドルアニメーション最初にここ通さないと画像ずれるかも?
	public void AnimeMoveInit()
	{
		// Adds the base bone's current offset to the object's position, flipping that offset's x
		// when the object is mirrored, then starts the Wait clip.
		Vector3 point = charaAnimation.GetBoneTransform (BASE_NAME).localPosition;
		if(transform.localScale.x > 0)
		{
		}else
		{
			point.x *= -1;
		}
		transform.localPosition = new Vector3(transform.localPosition.x + point.x, transform.localPosition.y + point.y, transform.localPosition.z + point.z);
		ChangeAnimeation(animeBase.AnimeType.Wait);
	}
	
	private void weaponUpdate()
	{
	}

	public void firstWeponAnimeLoad()
	{
		AnimaterStep = AnimeStep.Anime_Normal;
		// Without this registration UserTrigger never runs and getAnimeTag stays empty.
		charaAnimation.RegisterUserTriggerDelegate(new SmoothMoves.UserTriggerDelegate(UserTrigger));
		fpsSetting();
	}

	//----------------------------------☆

	public AnimeStep getAnimetionStep()
	{
		return AnimaterStep;
	}

	public void setAnimetionStep (AnimeStep step)
	{
		AnimaterStep = step;
	}

	public bool getAttackFrame()
	{
		return false;
	}
	
	//★名前を取得
	public string getAnimeName()
	{
		
		if(nowAnime == null)
		{
			return string.Empty;
		}
		return nowAnime.ToString();
	}

	private bool okAttack;

	public bool getokAttack()
	{
		return okAttack;
	}

	public void initAttackFrame()
	{
		okAttack = false;
	}

	private void fpsSetting()
	{
		
	}

	/// <summary>
	/// Visits every part after None. With wear 1 or more, a part listed for animeName in
	/// playerAnimeWearList gets animeName plus wear+1 as its atlas name; every other part gets the
	/// plain animeName. Example: koharuAnime with wear 1 uses koharuAnime2 for mouth. Only the
	/// first call sets nowAnimeName.
	/// </summary>
	public void CharaGrahicChange(animeBase.CharaAnimeName animeName, int wear = -1, bool setNone = false)
	{
		if(nowAnimeName == CharaAnimeName.num)
		{
			nowAnimeName = animeName;
		}
		for(int i=1; i<(int)PartType.Num;i++)
		{
			// Parsing the number's text yields the member with that numeric value.
			PartType partu = (PartType)System.Enum.Parse(typeof(PartType), i.ToString());
			CharaAnimeName atlasName = CharaAnimeName.koharuAnime;
			string waPartuName = partu.ToString();

			if(wear >= 1)
			{
				// The number of parts a row of the table can list (5).
				int havePartu = animeDataBase.getInstance().playerAnimeWearList.GetLength(1);
				bool haveAtl = false;
				for(int slot = 0; slot < havePartu; slot++)
				{
					PartType havePartuName = animeDataBase.getInstance().playerAnimeWearList[(int)animeName,slot];
					if(partu == havePartuName)
					{
						// For optional parts, one of the two texture names is None, and setNone
						// decides which one.
						if(isNotDefPartu(partu))
						{
							if(setNone)
							{
								charaAnimation.SwapBoneTexture(waPartuName,  atlasName.ToString(), waPartuName, animeName.ToString () + (wear+1), "None");
							}else
							{
								charaAnimation.SwapBoneTexture(waPartuName,  atlasName.ToString(), "None", animeName.ToString () + (wear+1), waPartuName);
							}
						}else
						{
							charaAnimation.SwapBoneTexture(waPartuName,  atlasName.ToString(), waPartuName, animeName.ToString () + (wear+1), waPartuName);
						}
						haveAtl = true;
						break;
					}
				}
				if(haveAtl)
				{
					continue;
				}
			}
			Library.LogNumber ("animeName.ToString() "+animeName.ToString() + "partu "+waPartuName, 5);
			// Outside a costume, optional parts get None for both texture names, and all other
			// parts keep their own part name.
			if(isNotDefPartu(partu))
			{
				charaAnimation.SwapBoneTexture(waPartuName,  atlasName.ToString(), "None", animeName.ToString (), "None");
			}else
			{
				charaAnimation.SwapBoneTexture(waPartuName,  atlasName.ToString(), waPartuName, animeName.ToString (), waPartuName);
			}
		}
	}

	private bool isNotDefPartu(PartType Type)
	{
		if(Type == PartType.head_item || Type == PartType.head_item2 || Type == PartType.head_item3
		   || Type == PartType.mouth || Type == PartType.megane || Type == PartType.kaban
		   )
		{
			return true;
		}
		return false;
	}

	public void CharaGrahicColor(Color col)
	{
		// Tints every part after None with the same color.
		for(int i=1; i<(int)PartType.Num;i++)
		{
			PartType partu = (PartType)System.Enum.Parse(typeof(PartType), i.ToString());
			charaAnimation.SetBoneColor(partu.ToString(),col, 1.0f);
		}
	}

	public void setEnemyMakura()
	{
		string partuName = "Makura";
		string atlas =  makura;
		string willSetatlas =  makuraEne;

		charaAnimation.SwapBoneTexture(partuName,  objAtlas, atlas, objAtlas, willSetatlas);
	}

	public const string makura = "makura";
	public const string makuraEne = "makuraEne";

	public void ChangeAnimeation(AnimeType name, bool turn = false, bool turnChange = false, bool animeGo = false)
	{

		if(charaAnimation == null)
		{
			return;
		}
		// The name and type are stored before the repeat check, so nowAnimeType changes even when
		// the clip is not played again.
		string changeAnimeName = name.ToString ();
		nowAnime = changeAnimeName;
		nowAnimeType = name;
		//途中でも変わってしまうのでfalse;
		if(animeGo)
		{
		}else
		{
			// Asking for the clip that is already playing does nothing unless animeGo is true,
			// which plays it again.
			if(nowAnime == oldAnime)
			{
				return;
			}
		}
		TurnCheck(turn);
		oldAnime = nowAnime;
		charaAnimation.Play (changeAnimeName);

	}

	//trueのとき左を向く
	public void TurnCheck(bool turn)
	{
		//ひっくり返す
		float x = charaAnimation.transform.localScale.x;
		float y = charaAnimation.transform.localScale.y;
		float charNomalscale = x;
		// The absolute x scale is used as the size, so turning only changes the sign of x; y
		// always takes that size, which drops any separate y scale.
		if(charNomalscale < 0.0f)
		{
			charNomalscale *= -1.0f;
		}
		if(turn)
		{
			x = - charNomalscale;
			y = charNomalscale;
		}else
		{
			x = charNomalscale;
			y = charNomalscale;
		}

		charaAnimation.transform.localScale = new Vector3(x,y,1.0f);

	}


	public void setColor(float r, float g, float b, float a)
	{
		// nowAlphe records the alpha, but only the body bone is tinted.
		nowAlphe = a;
		charaAnimation.SetBoneColor(BODY_NAME,new Color(r,g,b,a), 1.0f);
	}
	
	public void setColor(float r,float g,float b)
	{
		setColor(r,g,b,1.0f);
	}
	
	public void UserTrigger(SmoothMoves.UserTriggerEvent userTriggerEvent)
	{
		// The tag stays until AnimeTagInit clears it or the next trigger replaces it, so anything
		// polling sees it on every frame in between.
		Animation_tag = userTriggerEvent.tag;

		if(Animation_tag == tag_walk)
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.walk,false,false);
		}
		if(Animation_tag == tag_dead)
		{
			deadShadow = true;
		}
		if(Animation_tag == tag_dead_mae)
		{
			// dead_mae sets both flags, which sends the shadow toward -40 instead of +40.
			deadShadow = true;
			deadShadowMae = true;
		}
	}
	
	public Vector3 getNowAnimePoint()
	{
		return charaAnimation.GetBoneTransform (BASE_NAME).localPosition;
	}

	private string Animation_tag = string.Empty;

	public string getAnimeTag()
	{
		return Animation_tag;
	}

	public void AnimeTagInit()
	{
		Animation_tag = string.Empty;
	}
	
	public Vector3 GetMovePoint()
	{
		// Returns the same base bone position as getNowAnimePoint.
		return charaAnimation.GetBoneTransform (BASE_NAME).localPosition;
	}
	
}
