/*
 * Drives one enemy character through a battle loop built from its CharaBase overrides. WaitMove
 * drains the shared BattleTimer and calls goTarget. targetMove then shows a 1–3 countdown on a
 * child number object and calls goShot when it runs out. shotCreatePoint picks a shot pattern by
 * weighted roll and spawns its shots. The pattern weights depend on the character animation name
 * and on TechnologyLv, which setEnemyStatus sets along with life, attack, speed and the hit count
 * before a stagger. HitMakura turns hits into a stagger or death, and the hikizuri methods move
 * this enemy together with a second object.
 */
using UnityEngine;

public class EnemyBase : CharaBase {
	/// <summary>
	/// Shot behaviours passed to each spawned shot through SetEnemyShotType; one volley may use the
	/// same value several times, as the WALL and STRAIGHT_SHOT2 entries are in slots 28 and 27.
	/// </summary>
	public enum ENEMY_AI{
		NORMAL_SHOT,		//ふんわり正常球
		NORMAL_SHOT2,		//ふんわり正常球ズレ
		NORMAL_SHOT3,		//フンワリ正常球ズレ2
		STRAIGHT_SHOT,		//直球
		STRAIGHT_SHOT2,		//直球上下
		STRAIGHT_SHOT3,	//直球上中下
		NORMAL_UNDER,	//ギリ下
		MISS_SHOT,	//ミス球
		MISS_SHOT2,	//ミス球
		MISS_SHOT3,	//ミス球
		GUNEGUNE,	//ぐねぐね
		WALL,	//壁
		WALL2,	//壁
		WALL3,	//壁
		WALL4,	//壁
		WALL5,	//壁
		KOHARU,	//こはる
		MISS_BAD,	//ミス球
		};
	
	/// <summary>
	/// Stored by setEnemyStatus and returned by getAttack; spawned shots take their attack from
	/// CharacterManager instead.
	/// </summary>
	int enemyAttack;
	int level = 1;
	/// <summary>
	/// Multiplies every BattleTimer drain, so a speed of 2 halves each wait; at 0 the timer never
	/// runs down and no shot is thrown.
	/// </summary>
	float enemySpeed;
	
	/// <summary>
	/// Shared countdown: WaitMove and targetMove drain it, WaitMove refills it to 1.55–3.55 before
	/// targeting, and shotCreatePoint sets it to 0.01–0.55 after a volley. Starting at 1, the first
	/// wait lasts 1/enemySpeed seconds.
	/// </summary>
	float BattleTimer = 1;
	
	/// <summary>
	/// Hits left before a stagger; HitMakura counts it down and refills it from EnemyNokezoriMax.
	/// </summary>
	int EnemyNokezori;
	int EnemyNokezoriMax;
	/// <summary>
	/// Expected 0–3: selects the weight row in shotCreatePoint and the shot timer scaling; any
	/// other value leaves every weight at 0 and skips the scaling.
	/// </summary>
	int TechnologyLv;
	/// <summary>
	/// Seconds since SetHikizuriObj, advanced and wrapped by hikizuriMove.
	/// </summary>
	float timer;
	
	/// <summary>
	/// Set by SetisNext; makes CharaWalk switch to the Hikizuri animation on arrival.
	/// </summary>
	bool isNext;

	numberTk numberObj;
	mukaObj mukamuka;

	/// <summary>
	/// Moved alongside this enemy in hikizuriMove, so SetHikizuriObj must set it before that runs.
	/// </summary>
	GameObject NextHikizuriObj = null;
	

	/// <summary>
	/// Both child objects are created, parented, hidden and stored before base.onStart runs, since
	/// allMove, targetMove and deadMove use numberObj and mukamuka directly.
	/// </summary>
	public override void onStart(){
		GameObject timerPrefab = Resources.Load("Chara/EnemyTimer") as GameObject;
		GameObject enemyTimer = (GameObject)Instantiate(timerPrefab);
		numberObj = enemyTimer.GetComponent<numberTk>();
		numberObj.transform.parent = this.gameObject.transform;
		numberObj.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		numberObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		numberObj.setNumber(0);
		numberObj.gameObject.SetActive(false);
	
		//ムカつきObj
		GameObject mukaPrefab = Resources.Load("Chara/mukaObj") as GameObject;
		GameObject mukaObj = (GameObject)Instantiate(mukaPrefab);
		mukamuka = mukaObj.GetComponent<mukaObj>();
		mukamuka.transform.parent = this.gameObject.transform;
		// Offset (45,100,-5) in the enemy's local space; allMove keeps y and z and only shifts x
		// with the animation.
		mukamuka.transform.localPosition = new Vector3(45.0f,100.0f,-5.0f);
		mukamuka.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		mukamuka.gameObject.SetActive(false);

		
		
		
		
		base.onStart();
	}
	
	/// <summary>
	/// Outside battle it returns early and base.WaitMove is not called. In battle the timer is
	/// refilled before goTarget, so targetMove counts down from 1.55–3.55 at enemySpeed units per
	/// second.
	/// </summary>
	public override void WaitMove(){
		//バトル中に投球
		if(StageManager.GetInstance().GetNowBattle()){
			BattleTimer -= Time.deltaTime*enemySpeed;
			if(BattleTimer <= 0.0f){
				BattleTimer = Random.Range(1.55f,3.55f);
				goTarget();
			}
		}else{
			return;
		}
		base.WaitMove();
	}
	
	/// <summary>
	/// Keeps mukamuka tracking the animation's sideways offset: a GetMovePoint x of 12 puts it at
	/// local x 57.
	/// </summary>
	public override void allMove(){
		Vector3 aPoint = getanimeBase().GetMovePoint();

		mukamuka.transform.localPosition = new Vector3(45.0f+aPoint.x,100.0f,-5.0f);
		base.allMove();
	}
	public override void targetMove(){
		
		if(StageManager.GetInstance().GetNowBattle()){
			// Whole seconds left, rounded up and capped at 3: a BattleTimer of 2.4 shows 3, 0.3
			// shows 1, and 3.55 would show 4 without the cap.
			int aNum = (int)BattleTimer+1;
			if(aNum >= 3){aNum = 3;}
			numberObj.setNumber(aNum);
			numberObj.gameObject.SetActive(true);
			BattleTimer -= Time.deltaTime*enemySpeed;
			// Below a third of max life the timer is drained a second time each frame, halving the
			// wait, and mukamuka is shown.
			if(getLife() < getLifeMax()/3){
				BattleTimer -= Time.deltaTime*enemySpeed;
				//ムカつきObj発動
				mukamuka.gameObject.SetActive(true);
			}
			
			// The number is hidden before goShot so it does not stay on screen after the countdown
			// ends.
			if(BattleTimer <= 0.0f){
				numberObj.gameObject.SetActive(false);
				goShot();
			}
		}
		base.targetMove();
	}
	
	//投球
	public override void shotCreatePoint(){
		// Spawn point is the enemy's local position moved 60 left and 60 up with z fixed at 10;
		// every shot of the volley starts here.
		Vector3  sPoint = this.transform.localPosition;
		sPoint.z = 10.0f;
		sPoint.x -= 60.0f;
		sPoint.y += 60.0f;
		int aRand = Random.Range(0,100);
		// Defaults kept when no slot is picked: with an unmatched animation name or TechnologyLv
		// outside 0–3 every weight is 0, Random.Range(0,0) returns 0, the pick loop never matches,
		// and one NORMAL_SHOT with timer 0 is thrown.
		ENEMY_AI[] enemyAIType = new ENEMY_AI[1]{ENEMY_AI.NORMAL_SHOT,};
		float[] TimerVal = new float[1]{0.0f,};
		// One weight per pattern slot 0–28; the switch below maps each slot to shot types and
		// timers, and a slot left at 0 can never be picked.
		int[] patternWeights = new int[29];
		
		// Weights are relative, not percentages: playerAnime at TechnologyLv 0 sums to 50, so slot 0
		// has a 10 in 50 chance.
		if(getCharaAnimeName() ==  animeBase.CharaAnimeName.playerAnime){
			
			// At level 3 slots 0–5 get no weight, so only slots 7, 9–16, 18, 20 and 21 remain,
			// summing to 68.
			switch(TechnologyLv){
			case 0:		//技術0
				patternWeights[0] = 10;
				patternWeights[1] = 10;
				patternWeights[2] = 10;
				patternWeights[3] = 10;
				patternWeights[4] = 5;
				patternWeights[5] = 5;
			break;
			case 1:		//技術1
				patternWeights[0] = 5;
				patternWeights[1] = 5;
				patternWeights[2] = 5;
				patternWeights[3] = 5;
				patternWeights[4] = 5;
				patternWeights[5] = 5;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[13] = 10;
				
			break;
			case 2:		//技術2
				patternWeights[5] = 3;
				patternWeights[15] = 5;
				patternWeights[0] = 5;
				patternWeights[3] = 5;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[13] = 10;
				
				patternWeights[20] = 5;
			break;
			case 3:		//技術3
				patternWeights[15] = 5;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[13] = 10;
				patternWeights[20] = 5;
				patternWeights[16] = 3;
				patternWeights[9] = 3;
				patternWeights[18] = 3;
				patternWeights[21] = 3;
				patternWeights[10] = 3;
				patternWeights[14] = 3;
				
			break;
				
			}
		}else if(getCharaAnimeName() ==  animeBase.CharaAnimeName.koharuAnime){
			// Slot 16, a single KOHARU shot, rises from weight 2 to 8, 13 and 15 across the
			// levels, and level 3 adds slot 24 with two.
			switch(TechnologyLv){
			case 0:		//技術0
				patternWeights[0] = 10;
				patternWeights[1] = 10;
				patternWeights[2] = 10;
				patternWeights[3] = 10;
				patternWeights[4] = 5;
				patternWeights[5] = 5;
				patternWeights[6] = 5;
				patternWeights[16] = 2;
			break;
			case 1:		//技術1
				patternWeights[0] = 5;
				patternWeights[1] = 5;
				patternWeights[2] = 5;
				patternWeights[3] = 5;
				patternWeights[4] = 10;
				patternWeights[5] = 10;
				patternWeights[6] = 5;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[16] = 8;
			break;
			case 2:		//技術2
				patternWeights[4] = 5;
				patternWeights[5] = 3;
				patternWeights[6] = 2;
				patternWeights[0] = 5;
				patternWeights[3] = 5;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[13] = 10;
				patternWeights[16] = 13;
				
			break;
			case 3:		//技術3
				patternWeights[4] = 2;
				patternWeights[5] = 1;
				patternWeights[6] = 1;
				patternWeights[3] = 3;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[13] = 10;
				patternWeights[16] = 15;
				patternWeights[24] = 15;
				patternWeights[17] = 10;

				
			break;
				
			}
		}else if(getCharaAnimeName() ==  animeBase.CharaAnimeName.minatoAnime){
			// Slot 9, a GUNEGUNE shot, rises from 2 to 15 and then 25, and level 3 adds slot 25
			// with two of them.
			switch(TechnologyLv){
			case 0:		//技術0
				patternWeights[0] = 10;
				patternWeights[1] = 10;
				patternWeights[2] = 10;
				patternWeights[3] = 10;
				patternWeights[4] = 5;
				patternWeights[5] = 5;
				patternWeights[9] = 2;
			break;
			case 1:		//技術1
				patternWeights[0] = 5;
				patternWeights[1] = 5;
				patternWeights[2] = 5;
				patternWeights[3] = 5;
				patternWeights[4] = 5;
				patternWeights[5] = 5;
				patternWeights[6] = 5;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[17] = 5;
				patternWeights[9] = 15;
			break;
			case 2:		//技術2
				patternWeights[4] = 5;
				patternWeights[5] = 2;
				patternWeights[0] = 2;
				patternWeights[1] = 2;
				patternWeights[3] = 5;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
				patternWeights[13] = 10;
				patternWeights[9] = 25;
				patternWeights[17] = 10;
			break;
			case 3:		//技術3
				patternWeights[4] = 1;
				patternWeights[5] = 1;
				patternWeights[0] = 1;
				patternWeights[1] = 1;
				patternWeights[3] = 5;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
				patternWeights[13] = 10;
				patternWeights[9] = 25;
				patternWeights[25] = 5;
				patternWeights[17] = 10;
				
			break;
				
			}
			
		}else if(getCharaAnimeName() ==  animeBase.CharaAnimeName.tenkaAnime){
			// No level weights slots 0–3; the quick slots 18 and 22 rise to 35 each at level 3,
			// and level 3 adds slot 26.
			switch(TechnologyLv){
			case 0:		//技術0
				patternWeights[4] = 5;
				patternWeights[5] = 5;
				patternWeights[6] = 5;
				patternWeights[19] = 5;
				patternWeights[7] = 10;
				patternWeights[11] = 10;
			break;
			case 1:		//技術1
				patternWeights[4] = 2;
				patternWeights[5] = 3;
				patternWeights[6] = 5;
				patternWeights[19] = 3;
				patternWeights[11] = 10;
				patternWeights[7] = 10;
				patternWeights[18] = 5;
				patternWeights[22] = 5;
			break;
			case 2:		//技術2
				patternWeights[4] = 2;
				patternWeights[5] = 2;
				patternWeights[6] = 2;
				patternWeights[19] = 2;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[13] = 10;
				patternWeights[7] = 10;
				patternWeights[18] = 25;
				patternWeights[22] = 25;
			break;
			case 3:		//技術3
				patternWeights[4] = 1;
				patternWeights[5] = 1;
				patternWeights[6] = 1;
				patternWeights[19] = 1;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[13] = 10;
				patternWeights[7] = 10;
				patternWeights[18] = 35;
				patternWeights[22] = 35;
				patternWeights[26] = 5;
				
				
			break;
				
			}
			
		}else if(getCharaAnimeName() ==  animeBase.CharaAnimeName.humikaAnime){
			// Slots 0–3 are never weighted here; slot 20's two-shot volley carries most weight,
			// slot 21 joins at level 1 and the four-shot slot 27 at level 3.
			switch(TechnologyLv){
			case 0:		//技術0
				patternWeights[4] = 4;
				patternWeights[5] = 5;
				patternWeights[6] = 5;
				patternWeights[19] = 5;
				patternWeights[7] = 10;
				patternWeights[20] = 10;
			break;
			case 1:		//技術1
				patternWeights[4] = 3;
				patternWeights[5] = 5;
				patternWeights[6] = 2;
				patternWeights[19] = 2;
				patternWeights[7] = 10;
				patternWeights[20] = 20;
				patternWeights[21] = 10;
			break;
			case 2:		//技術2
				patternWeights[4] = 2;
				patternWeights[5] = 1;
				patternWeights[6] = 1;
				patternWeights[19] = 2;
				patternWeights[7] = 10;
				patternWeights[20] = 20;
				patternWeights[21] = 5;
			break;
			case 3:		//技術3
				patternWeights[4] = 1;
				patternWeights[5] = 1;
				patternWeights[7] = 10;
				patternWeights[20] = 20;
				patternWeights[21] = 15;
				patternWeights[27] = 10;
			break;
				
			}
			
		}else if(getCharaAnimeName() ==  animeBase.CharaAnimeName.nanahiAnime){
			// Slots 10 and 15 are weighted at every level, and level 3 adds slot 23's five-shot
			// volley.
			switch(TechnologyLv){
			case 0:		//技術0
				patternWeights[0] = 10;
				patternWeights[10] = 5;
				patternWeights[15] = 5;
				patternWeights[3] = 10;
				patternWeights[4] = 5;
				patternWeights[5] = 5;
			break;
			case 1:		//技術1
				patternWeights[0] = 5;
				patternWeights[1] = 5;
				patternWeights[2] = 5;
				patternWeights[3] = 5;
				patternWeights[4] = 5;
				patternWeights[5] = 5;
				patternWeights[15] = 10;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[10] = 10;
				
			break;
			case 2:		//技術2
				patternWeights[4] = 2;
				patternWeights[5] = 3;
				patternWeights[0] = 5;
				patternWeights[3] = 5;
				patternWeights[7] = 10;
				patternWeights[15] = 10;
				patternWeights[12] = 10;
				patternWeights[10] = 15;
				patternWeights[20] = 5;
				
			break;
			case 3:		//技術3
				patternWeights[4] = 1;
				patternWeights[5] = 1;
				patternWeights[0] = 1;
				patternWeights[3] = 2;
				patternWeights[7] = 10;
				patternWeights[15] = 10;
				patternWeights[12] = 10;
				patternWeights[10] = 15;
				patternWeights[23] = 15;
				patternWeights[20] = 5;
				
			break;
				
			}
			
		}else if(getCharaAnimeName() ==  animeBase.CharaAnimeName.izanaAnime){
			// Slot 14's five-wall volley is weighted at every level, reaching 25, and level 3 adds
			// the eight-wall slot 28.
			switch(TechnologyLv){
			case 0:		//技術0
				patternWeights[0] = 10;
				patternWeights[1] = 5;
				patternWeights[2] = 5;
				patternWeights[3] = 10;
				patternWeights[4] = 5;
				patternWeights[5] = 5;
				patternWeights[14] = 10;
			break;
			case 1:		//技術1
				patternWeights[0] = 5;
				patternWeights[1] = 5;
				patternWeights[2] = 5;
				patternWeights[3] = 5;
				patternWeights[4] = 5;
				patternWeights[5] = 5;
				patternWeights[11] = 10;
				patternWeights[12] = 10;
				patternWeights[14] = 10;
				
			break;
			case 2:		//技術2
				patternWeights[4] = 5;
				patternWeights[5] = 5;
				patternWeights[0] = 5;
				patternWeights[3] = 5;
				patternWeights[7] = 10;
				patternWeights[12] = 10;
				patternWeights[14] = 25;
				patternWeights[20] = 5;
				
			break;
			case 3:		//技術3
				patternWeights[4] = 1;
				patternWeights[5] = 1;
				patternWeights[0] = 1;
				patternWeights[3] = 1;
				patternWeights[7] = 10;
				patternWeights[12] = 10;
				patternWeights[14] = 25;
				patternWeights[28] = 15;
				patternWeights[20] = 5;
				
			break;
				
			}
			
		}
		
		// Total weight; the int form of Random.Range excludes its max, so the roll runs from 0 to
		// total minus 1.
		int aMaxCount = 0;
		foreach(int aCount in patternWeights){
			aMaxCount += aCount;
		}
		
		int aPlayerShotRand = Random.Range(0,aMaxCount);
		
		int aSum = 0;
		
		// Cumulative pick: the first slot whose running sum exceeds the roll wins. For koharuAnime
		// at level 3 the total is 87 and the sums reach 47 after slot 13 and 62 after slot 16, so
		// a roll of 50 picks slot 16, one KOHARU shot.
		for(int i = 0;i < patternWeights.Length;i++){
			aSum = aSum + patternWeights[i];
			if(aPlayerShotRand < aSum){
				// Single-shot slots only overwrite index 0 of the default arrays; multi-shot slots
				// replace both arrays with new ones of the same length, which keeps enemyAIType
				// and TimerVal in step for the spawn loop.
				switch(i){
				case 0:		//ふんわり
					TimerVal[0] = Random.Range(2.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.NORMAL_SHOT;
					break;
				case 1:
					TimerVal[0] = Random.Range(2.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.NORMAL_SHOT2;
					break;
				case 2:
					TimerVal[0] = Random.Range(2.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.NORMAL_SHOT3;
					break;
				case 3:			//ちょくきゅう
					TimerVal[0] = Random.Range(2.0f,3.5f);
					enemyAIType[0] = ENEMY_AI.STRAIGHT_SHOT;
					break;
				case 4:				//ミス球
					TimerVal[0] = Random.Range(1.0f,2.5f);
					enemyAIType[0] = ENEMY_AI.MISS_SHOT;
					break;
				case 5:				//ミス球
					TimerVal[0] = Random.Range(1.0f,2.5f);
					enemyAIType[0] = ENEMY_AI.MISS_SHOT2;
					break;
				case 6:				//ミス球
					TimerVal[0] = Random.Range(1.0f,2.5f);
					enemyAIType[0] = ENEMY_AI.MISS_SHOT3;
					break;
				case 19:				//ミス球
					TimerVal[0] = Random.Range(1.0f,2.0f);
					enemyAIType[0] = ENEMY_AI.MISS_BAD;
					break;
				case 7:			//ちょくきゅう
					TimerVal[0] = Random.Range(1.5f,2.5f);
					enemyAIType[0] = ENEMY_AI.STRAIGHT_SHOT;
					break;
				case 18:			//ちょくきゅう
					TimerVal[0] = Random.Range(0.5f,1.5f);
					enemyAIType[0] = ENEMY_AI.STRAIGHT_SHOT;
					break;
				case 20:			//ちょくきゅう
					enemyAIType = new ENEMY_AI[2];
					TimerVal = new float[2];
					TimerVal[0] = Random.Range(2.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.STRAIGHT_SHOT;
					TimerVal[1] = Random.Range(2.0f,3.5f);
					enemyAIType[1] = ENEMY_AI.STRAIGHT_SHOT2;
					break;
				case 21:			//ちょくきゅう
					enemyAIType = new ENEMY_AI[3];
					TimerVal = new float[3];
					TimerVal[0] = Random.Range(3.0f,4.5f);
					enemyAIType[0] = ENEMY_AI.STRAIGHT_SHOT;
					TimerVal[1] = Random.Range(2.5f,4.5f);
					enemyAIType[1] = ENEMY_AI.STRAIGHT_SHOT2;
					TimerVal[2] = Random.Range(2.5f,4.5f);
					enemyAIType[2] = ENEMY_AI.STRAIGHT_SHOT3;
					break;
					
				case 27:			//ちょくきゅう
					enemyAIType = new ENEMY_AI[4];
					TimerVal = new float[4];
					TimerVal[0] = Random.Range(3.0f,4.5f);
					enemyAIType[0] = ENEMY_AI.STRAIGHT_SHOT;
					TimerVal[1] = Random.Range(2.5f,4.5f);
					enemyAIType[1] = ENEMY_AI.STRAIGHT_SHOT2;
					TimerVal[2] = Random.Range(2.5f,4.5f);
					enemyAIType[2] = ENEMY_AI.STRAIGHT_SHOT3;
					TimerVal[3] = Random.Range(4.5f,5.5f);
					enemyAIType[3] = ENEMY_AI.STRAIGHT_SHOT2;
					break;
				case 11:			//ふんわり
					TimerVal[0] = Random.Range(1.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.NORMAL_SHOT;
					break;
				case 12:			//ふんわり
					TimerVal[0] = Random.Range(1.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.NORMAL_SHOT2;
					break;
				case 13:			//ふんわり
					TimerVal[0] = Random.Range(1.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.NORMAL_SHOT3;
					break;
				case 22:			//ふんわり
					TimerVal[0] = Random.Range(1.0f,2.5f);
					enemyAIType[0] = ENEMY_AI.NORMAL_SHOT3;
					break;
				case 26:			//ふんわり
					TimerVal[0] = Random.Range(1.0f,2.0f);
					enemyAIType[0] = ENEMY_AI.NORMAL_SHOT3;
					break;
				case 9:					//ぐにゃぐにゃ
					TimerVal[0] = Random.Range(1.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.GUNEGUNE;
					break;
				case 25:					//ぐにゃぐにゃ
					enemyAIType = new ENEMY_AI[2];
					TimerVal = new float[2];
					TimerVal[0] = Random.Range(1.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.GUNEGUNE;
					TimerVal[1] = Random.Range(6.5f,7.5f);
					enemyAIType[1] = ENEMY_AI.GUNEGUNE;
					break;
				case 10:		//ふんわり
					TimerVal[0] = Random.Range(1.5f,3.5f);
					enemyAIType[0] = ENEMY_AI.NORMAL_UNDER;
					break;
				case 14:					//壁
					enemyAIType = new ENEMY_AI[5];
					TimerVal = new float[5];
					// All five walls share one timer value; slot 28 does the same for its eight.
					float wallTimer = Random.Range(2.5f,3.5f);
					TimerVal[0] = wallTimer;
					enemyAIType[0] = ENEMY_AI.WALL;
					TimerVal[1] = wallTimer;
					enemyAIType[1] = ENEMY_AI.WALL2;
					TimerVal[2] = wallTimer;
					enemyAIType[2] = ENEMY_AI.WALL3;
					TimerVal[3] = wallTimer;
					enemyAIType[3] = ENEMY_AI.WALL4;
					TimerVal[4] = wallTimer;
					enemyAIType[4] = ENEMY_AI.WALL5;
					break;
				case 28:					//壁
					enemyAIType = new ENEMY_AI[8];
					TimerVal = new float[8];
					float wallTimer2 = Random.Range(2.5f,3.5f);
					TimerVal[0] = wallTimer2;
					enemyAIType[0] = ENEMY_AI.WALL;
					TimerVal[1] = wallTimer2;
					enemyAIType[1] = ENEMY_AI.WALL2;
					TimerVal[2] = wallTimer2;
					enemyAIType[2] = ENEMY_AI.WALL3;
					TimerVal[3] = wallTimer2;
					enemyAIType[3] = ENEMY_AI.WALL4;
					TimerVal[4] = wallTimer2;
					enemyAIType[4] = ENEMY_AI.WALL5;
					TimerVal[5] = wallTimer2;
					enemyAIType[5] = ENEMY_AI.WALL;
					TimerVal[6] = wallTimer2;
					enemyAIType[6] = ENEMY_AI.WALL3;
					TimerVal[7] = wallTimer2;
					enemyAIType[7] = ENEMY_AI.WALL5;
					break;
				case 15:		//ふんわりみす
					enemyAIType = new ENEMY_AI[2];
					TimerVal = new float[2];
						TimerVal[0] = Random.Range(2.0f,3.5f);
						enemyAIType[0] = ENEMY_AI.NORMAL_SHOT;
						TimerVal[1] = Random.Range(2.5f,4.5f);
						enemyAIType[1] = ENEMY_AI.MISS_SHOT;
					break;
				case 23:		//ふんわりみす
					enemyAIType = new ENEMY_AI[5];
					TimerVal = new float[5];
						TimerVal[0] = Random.Range(2.0f,3.5f);
						enemyAIType[0] = ENEMY_AI.NORMAL_UNDER;
						TimerVal[1] = Random.Range(2.5f,4.5f);
						enemyAIType[1] = ENEMY_AI.MISS_SHOT;
						TimerVal[2] = Random.Range(2.5f,4.5f);
						enemyAIType[2] = ENEMY_AI.MISS_SHOT;
						TimerVal[3] = Random.Range(2.5f,4.5f);
						enemyAIType[3] = ENEMY_AI.MISS_SHOT2;
						TimerVal[4] = Random.Range(2.5f,4.5f);
						enemyAIType[4] = ENEMY_AI.MISS_SHOT3;
					break;
				case 16:		//こはる
					enemyAIType = new ENEMY_AI[1];
					TimerVal = new float[1];
					TimerVal[0] = Random.Range(3.05f,3.55f);
					enemyAIType[0] = ENEMY_AI.KOHARU;
					break;
				case 24:		//こはる2
					enemyAIType = new ENEMY_AI[2];
					TimerVal = new float[2];
					TimerVal[0] = Random.Range(3.05f,3.55f);
					enemyAIType[0] = ENEMY_AI.KOHARU;
					TimerVal[1] = Random.Range(8.05f,9.55f);
					enemyAIType[1] = ENEMY_AI.KOHARU;
					break;
				case 17:		//ふんわりちょくきゅう
					enemyAIType = new ENEMY_AI[2];
					TimerVal = new float[2];
					TimerVal[0] = Random.Range(2.5f,4.5f);
					enemyAIType[0] = ENEMY_AI.NORMAL_SHOT;
					TimerVal[1] = Random.Range(2.5f,4.5f);
					enemyAIType[1] = ENEMY_AI.STRAIGHT_SHOT;
					break;
				}
			// Leaves the pick loop after the first match; without it every later slot would also
			// pass the check and the last one would overwrite the choice.
			break;
			}
		}
		
		// One shot per chosen entry. Each timer is scaled by TechnologyLv: 3.0 stays 3.0 at level
		// 0, becomes 2.25 at level 1, 2.0 at level 2 and 1.5 at level 3.
		for(int i = 0;i < enemyAIType.Length;i++) {
			// Attack comes from CharacterManager, not from this enemy's enemyAttack field.
			ShotBase mShot = ShotManager.GetInstance().createShotBase(true,0.0f,transform,CharacterManager.GetInstance().getEnemyAttack());
			mShot.transform.localPosition = sPoint;
			float shotTimerVal = TimerVal[i];
			switch(TechnologyLv){
			case 0: break;
			case 1: shotTimerVal = shotTimerVal*3.0f/4.0f; break;
			case 2: shotTimerVal = shotTimerVal*2.0f/3.0f; break;
			case 3: shotTimerVal /= 2.0f; break;
			}
			mShot.SetEnemyShotType(enemyAIType[i],shotTimerVal);
		}
		// Short refill after the volley, so the next drain of BattleTimer reaches zero within
		// 0.55/enemySpeed seconds.
		BattleTimer = Random.Range(0.01f,0.55f);
		base.shotCreatePoint();
	}
	
	/// <summary>
	/// Hides the countdown and mukamuka before the base death handling so neither stays on a dead
	/// enemy.
	/// </summary>
	public override void deadMove(){
		numberObj.gameObject.SetActive(false);
		mukamuka.gameObject.SetActive(false);
		
		base.deadMove();
	}
	public int getAttack(){
		return enemyAttack;
	}
	
	/// <summary>
	/// The current and max stagger counts both start at nokezori, and settingLifeBar runs after the
	/// new max life is set so the bar shows it.
	/// </summary>
	public void setEnemyStatus(int life,int attack,int nokezori,int levelVal,float speed,int Technology){
		setCharaLifeMax(life);
		EnemyNokezori = nokezori;
		EnemyNokezoriMax = nokezori;
		enemyAttack = attack;
		enemySpeed = speed;
		TechnologyLv = Technology;
		
		settingLifeBar();
	}
	/// <summary>
	/// Hits are ignored once life is 0 or while the cut-in UI is open. Each accepted hit takes one
	/// from EnemyNokezori after base.HitMakura; with nokezori 3 every third surviving hit staggers
	/// the enemy. The killing hit takes the death branch, which does not refill the counter.
	/// </summary>
	public override void HitMakura(int power,Vector3 point){
		if(getLife() <= 0){return;}
		if(UIManager.main.is_UI_Open(UIEnum.UI_TYPE.CUT_IN_UI)) {return;}
		base.HitMakura(power,point);
		EnemyNokezori--;
		
		settingLifeBar();
		if(getLife() <= 0){
			//ライフがなくなった場
			deadEnemy();
		}else{
			if(EnemyNokezori <= 0){
				EnemyNokezori = EnemyNokezoriMax;
				nokezoriEnemy();
			}
		}
	}

	/// <summary>
	/// Sets the Dead animation and status, plays a sound and moves the stage to its victory-wait
	/// scene; scShotWait is called only when the Library.getRandomInt roll comes out 0.
	/// </summary>
	void deadEnemy(){
		setAnime(animeBase.AnimeType.Dead);
		setActStatus(CharaStatus.CHARA_ACT_STATUS.DEAD);
		SoundManager.main.Play(SoundManager.SOUND_TYPE.pipiiiii);
		StageManager.GetInstance().setScene(StageManager.STAGE_SCENE.GAME_VICTORY_WAIT);
		
		if(Library.getRandomInt(0,15) == 0){
			TwitterMove.GetInstance().scShotWait();
		}
	}
	
	void nokezoriEnemy(){
		setAnime(animeBase.AnimeType.Damage);
		setActStatus(CharaStatus.CHARA_ACT_STATUS.DAMAGE);
	}
	
	/// <summary>
	/// base.CharaWalk moves first; once isNext is set and Lib_MoveBase.isTargetOk accepts the
	/// position against WalkPoint with tolerance 30, the enemy switches to the Hikizuri animation
	/// and NEXT status.
	/// </summary>
	public override void CharaWalk(){
		base.CharaWalk();
		if(isNext){
			if(Lib_MoveBase.isTargetOk(transform.localPosition,WalkPoint,30.0f)){
				setAnime(animeBase.AnimeType.Hikizuri);
				setActStatus(CharaStatus.CHARA_ACT_STATUS.NEXT);
			}
		}
	}
	
	public void SetHikizuriObj(GameObject obj){
		NextHikizuriObj = obj;
		setActStatus(CharaStatus.CHARA_ACT_STATUS.HIKIZURI);
		// Resetting timer makes hikizuriMove wait a full second before the first movement.
		timer = 0.0f;
	}
	public override void hikizuriMove(){
		timer += Time.deltaTime;
		// After the first second the enemy and NextHikizuriObj move together along +x at 450 units
		// per second. Wrapping 1.3 back to 0.6 gives a repeating 0.4 seconds still and 0.3 seconds
		// moving, about 135 units per step.
		if(timer >= 1.0f){
			
			Vector3 nextPoint = NextHikizuriObj.transform.localPosition;
			Vector3 nowPoint = this.gameObject.transform.localPosition;
			
			nextPoint.x += Time.deltaTime*450.0f;
			nowPoint.x += Time.deltaTime*450.0f;
			NextHikizuriObj.transform.localPosition = nextPoint;
			this.gameObject.transform.localPosition = nowPoint;
			
			if(timer >= 1.3f){
				timer = 0.6f;
			}
		}
		base.hikizuriMove();
	}
	
	/// <summary>
	/// Only raises the flag; CharaWalk acts on it.
	/// </summary>
	public void SetisNext(){
		isNext = true;
	}
}
