/*
 * Runs one pooled projectile in one of three roles, chosen by how it is set up. A player shot gets
 * a single physics push. An enemy shot follows an iTween path and then falls under physics. An
 * item grows in, waits to be hit, then fades out. ShotManager calls CreateInit and then
 * settingData or initItem on an inactive object, and Update picks the role's per-frame routine
 * from itemFlag and enemyFlag. Collisions between opposing shots cancel once, and hits on
 * characters pass damage to CharaBase.HitMakura. deleteObj returns the object to the pool by
 * deactivating it and its shadow.
 */
using UnityEngine;

public class ShotBase : MonoBehaviour {
    //物理演算
    private const float BaseSpeed = 4000 * 1000;
    // A launch is one push, sized for a frame at the game's 60 fps whatever the frame time.
    private const float LaunchFrame = 1f / 60;
    /// <summary>
    /// Set by initItem. It makes Update run the item steps instead of shot movement, and lets a
    /// player shot collect this object.
    /// </summary>
    bool itemFlag = false;
    /// <summary>
    /// Item step: 0 starts the grow-in, 1 waits for it, 2 is collectable, and 3 fades out and
    /// deletes.
    /// </summary>
    int itemScene = 0;
    float itemTimer = 0;    
    [SerializeField]
    tk2dSprite[] ItemSprites;
    bool enemyFlag = false;

    /// <summary>
    /// Seconds left before deleteObj. Each character hit takes off a whole second.
    /// </summary>
    float LifeTimer = 0;

    /// <summary>
    /// Damage passed to a character on a hit. At 10 or more, a player shot leaves zanzou copies
    /// until powerTime runs out.
    /// </summary>
    int powerDamage = 0;
    float powerTime = 0;
    float zanzouTime = 0;

    [SerializeField]
    tk2dSprite sprite;

    [SerializeField]
    ShotZanzou zanzouOriginal;

    [SerializeField]
    tk2dSprite shadowOriginal;

    /// <summary>
    /// Makes the shadow reparenting and random offset in CreateInit happen once per pooled object,
    /// not on every reuse.
    /// </summary>
    bool shadowOk = false;
    float shadowRandom = 0;
    /// <summary>
    /// Ten zanzou copies, created once in CreateInit and reused each time this object comes back
    /// from the pool.
    /// </summary>
    ShotZanzou[] zanzous;

    /// <summary>
    /// Multiplier on BaseSpeed for the player launch. settingData sets it, and random shots replace
    /// it with 0.56 to 2.01.
    /// </summary>
    float Shot_Speed = 10f;   

    BoxCollider2D box;

    /// <summary>
    /// Must follow CreateInit, which caches the collider that setBoxCol uses here.
    /// </summary>
    public void initItem()
    {
        itemFlag = true;
        itemScene = 0;

        // Spawns at a random spot with x from -250 to 730 and y from 0 to 200. Update then
        // replaces the z of -10 with -3 on the next frame.
        this.transform.localPosition = new Vector3(Library.getRandomFloat(-250,730), Library.getRandomFloat(0, 200), -10);
        
        // Starts at zero scale so the step 0 tween grows it from nothing.
        this.transform.localScale = new Vector3(0, 0, 1);
        // Kinematic so the item hangs in place instead of falling.
        this.GetComponent<Rigidbody2D>().isKinematic = true;
        // Stays uncollectable until the grow-in finishes in step 1.
        setBoxCol(false);
        Color col = new Color(1,1,1,1);
        ItemColorChange(col);
    }

    void itemMove()
    {
        // Items vanish as soon as the stage reaches the result screen.
        if (StageManager.GetInstance().getScene() == StageManager.STAGE_SCENE.GAME_RESULT)
        {
            deleteObj();
            return;
        }

        

        switch(itemScene)
        {
            case 0:
                SoundManager.main.Play(SoundManager.SOUND_TYPE.opening_cap);
                // Grows to full scale over 1 second. Step 1 waits the same second before arming
                // the collider.
                iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "y", 1, "time", 1.0f, "easetype", iTween.EaseType.easeInOutElastic, "islocal", true));
                itemScene++;
                itemTimer = 0;
                break;
            case 1:
                itemTimer += Time.deltaTime;
                if (itemTimer >= 1)
                {
                    itemTimer = 0;
                    itemScene++;
                    this.setBoxCol(true);
                    Lib_MoveBase.buttonShake(this.gameObject);
                    // Pulses between scale 1 and 1.5 until deleteObj's iTween.Stop ends the loop.
                    iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.7f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "islocal", true));
                }                
                break;
            case 2:
                itemTimer += Time.deltaTime;
                // From 6 seconds the alpha flips between 0 and 1 every frame to make the item
                // blink. At 8 seconds step 3 takes over.
                if (itemTimer >= 6)
                {
                    Color col = ItemSprites[0].color;
                    if (col.a >= 1.0f)
                    {
                        col.a = 0;
                    }
                    else
                    {
                        col.a = 1;
                    }
                    ItemColorChange(col);
                    
                }
                if (itemTimer >= 8)
                {
                    itemScene++;
                }   
                break;
            case 3:
                // Fades at 1 alpha per second. If the last blink frame left alpha at 0, the first
                // frame here already reaches 0 or less and deletes the item.
                Color col2 = ItemSprites[0].color;
                col2.a -= Time.deltaTime;
                ItemColorChange(col2);
                if (col2.a <= 0)
                {
                    deleteObj();
                }
                break;
        }
    }
    
    void hitItemMakura()
    {
        // Only step 2 counts. Moving on to step 3 and disabling the collider stops a second
        // collection, and the fade then deletes the item.
        if (itemScene == 2)
        {
            HartEf eff = EffectManager.Instance.effectAdd(EffectConst.EFFECT_TYPE.HitEf).GetComponent<HartEf>();
            eff.setParticleType(3);
            eff.transform.localPosition = this.transform.localPosition;
            setBoxCol(false);
            SoundManager.main.Play(SoundManager.SOUND_TYPE.opening_project);
            itemScene++;
            StageManager.GetInstance().addScore(GameConst.SCORE_ITEM);
            CharacterManager.GetInstance().addPlayerLife(5);
            CharacterManager.GetInstance().playerSpUp(GameConst.ITEM_SP_UP);
        }
    }

    void ItemColorChange(Color col)
    {
        foreach (tk2dSprite sp in ItemSprites)
        {
            sp.color = col;
        }
    }
    
    // Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = this.transform.localPosition;
        // Pins z to -3 every frame, overriding z values set elsewhere.
        pos.z = -3;
        this.transform.localPosition = pos;

        if (itemFlag)
        {
            itemMove();
        }
        else
        {
            LifeTimer -= Time.deltaTime;
            // A shot is removed once it falls below y -1000 or its life runs out.
            if (this.transform.localPosition.y <= -1000 || LifeTimer <= 0)
            {
                deleteObj();
            }
            else
            {   
                if (enemyFlag)
                {
                    enemyMove();
                }
                else
                {
                    zanzouMove();
                }
                // The shadow is updated for both player and enemy shots, but not for items.
                ShadowMove();
            }
        }       
    }
    
    /// <summary>
    /// Read by boxGo. CreateInit clears it, so setShotRandom only takes effect if called after
    /// CreateInit and before boxGo fires 0.05 s later.
    /// </summary>
    bool randomShot = false;
    public void setShotRandom()
    {
        randomShot = true;
    }

    public void deleteObj()
    {         
        // Stops any item pulse or enemy path tween so a reused object doesn't carry it over.
        // Zanzou copies are left to fade out on their own.
        iTween.Stop(this.gameObject);
        this.gameObject.SetActive(false);
       
        if (shadowOriginal != null)
         {
             shadowOriginal.gameObject.SetActive(false);
         }
    }

    /// <summary>
    /// Enemy step: 0 starts the path, 1 rides it, and 2 hands the shot to physics.
    /// </summary>
    int enemyScene = 0;
    EnemyBase.ENEMY_AI enemyShotType;
    float enemyShotSpeed;
    float enemyTimer = 0;
    /// <summary>
    /// Scale increase per second, applied in step 2 only to a shot knocked off its path.
    /// </summary>
    float scaleUp = 0;
    /// <summary>
    /// First call when a pooled object is reused. It caches the collider, which setBoxCol and
    /// ShadowMove need, re-arms it, and resets scale and randomShot.
    /// </summary>
    public void CreateInit()
    {   
        if (!box)
        {
            box = this.gameObject.GetComponent<BoxCollider2D>();
        }

        setBoxCol(true);
        this.transform.localScale = new Vector3(1, 1, 1);
        this.gameObject.SetActive(true);
        if (enemyFlag)
        {
            LifeTimer = 6;
        }
        randomShot = false;
        // The launch waits 0.05 s, so boxGo sees the flag and speed from settingData and any
        // setShotRandom call made right after creation.
        Invoke("boxGo", 0.05f);

        // The zanzou pool is built only once per shot, under ShotManager.ZanzouBase. On every
        // reuse all copies are hidden.
        if (zanzouOriginal != null)
        {
            if (zanzous == null)
            {
                zanzous = new ShotZanzou[10];
                for (int i = 0; i < zanzous.Length; i++)
                {
                    zanzous[i] = Instantiate(zanzouOriginal) as ShotZanzou;
                    zanzous[i].transform.parent = ShotManager.GetInstance().ZanzouBase.transform;
                }
            }

            for (int i = 0; i < zanzous.Length; i++)
            {
                zanzous[i].gameObject.SetActive(false);
            }
        }

        if (!shadowOk)
        {
            if (shadowOriginal != null)
            {
                // After reparenting, the shadow no longer follows this transform, so ShadowMove
                // places it every frame.
                shadowOriginal.transform.parent = ShotManager.GetInstance().ZanzouBase.transform;
            }
            // Integer from -10 to 39, because the int overload of Random.Range excludes the upper
            // bound. It keeps shadows of different shots from lining up on one height.
            shadowRandom = Random.Range(-10, 40);
            shadowOk = true;
        }
    }

    private void boxGo()
    {
        // Only player shots launch here. Enemy shots are moved by enemyMove.
        if (!enemyFlag)
        {
            float angle = ArrowMove.getInstance().getAngle() + 90;

            if (randomShot)
            {
                // Random shots ignore the arrow and fly at about -25 degrees, plus or minus 2.5.
                angle = -25 + Random.Range(-2.5f, 2.5f);
                Shot_Speed = Random.Range(0.56f, 2.01f);
            }
            Library.LogNumber("Shot_Speed" + Shot_Speed, 5);
            Library.LogNumber("angle" + angle, 5);
            // The force is 4,000,000 × Shot_Speed / 60. For example, Shot_Speed 1 gives about
            // 66,667, applied once.
            moveAnglePoint(angle, BaseSpeed * Shot_Speed * LaunchFrame);
        }
    }

    /// <summary>
    /// Gets a unit direction by aiming at a point 2000 units along the angle and normalizing the
    /// difference, so only the angle matters. It then adds the force in one call.
    /// </summary>
    void moveAnglePoint(float angle, float power)
    {
        Vector3 pos = this.transform.localPosition;
        Vector3 pos2 = Lib_MoveBase.MoveAngle(pos, angle, 2000);

        Vector3 direction = Vector3.Normalize(pos2 - pos);

        transform.GetComponent<Rigidbody2D>().AddForce(direction * power);
    }
    
    public bool getEnemyFlag()
    {
        return enemyFlag;
    }

    public void setBoxCol(bool flag)
    {
        this.box.enabled = flag;
    }

    public void setPowerDamage(int power)
    {
        powerDamage = power;
    }
    public int getPowerDamage()
    {
        return powerDamage;
    }
    /// <summary>
    /// Resets a reused object for a new shot. iTween.Init then Stop clears leftover tweens, and the
    /// sprite returns to the player look.
    /// </summary>
    public void settingData(bool enemy, float speed, Transform trans, int damage)
    {
        iTween.Init(this.gameObject);
        iTween.Stop(this.gameObject);
        sprite.color = new Color(1, 1, 1);
        sprite.SetSprite("makura");

        enemyFlag = enemy;
        Shot_Speed = speed;        
        powerDamage = damage;

        // Life is 1 second plus 0.4 per damage point: damage 0 gives 1 s, damage 10 gives 5 s.
        LifeTimer = 1 + powerDamage * 0.4f;
        // The window in which damage 10 or more holds before zanzouMove drops it to 1.
        powerTime = 1.5f;
        // Lets the boxGo force move the shot. SetEnemyShotType turns this back to kinematic for
        // path-driven enemy shots.
        this.GetComponent<Rigidbody2D>().isKinematic = false;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Collisions count only during active battle. Results, waits and intros ignore them.
        if (StageManager.GetInstance().getScene() != StageManager.STAGE_SCENE.GAME_SCENE)
        {            
            return;
        }
        
        // A null here means the other body is not a character, so it is checked as another shot
        // below.
        CharaBase chara = col.gameObject.GetComponent<CharaBase>();

        if (chara == null)
        {
            ShotBase shot = col.gameObject.GetComponent<ShotBase>();
            if (shot != null)
            {
                // An item is collected only by a player shot; enemy shots and items pass through it.
                if (this.itemFlag && !shot.getEnemyFlag() && !shot.itemFlag)
                {
                    hitItemMakura();
                    return;
                }
                // Opposing pillows cancel each other once: both get this call, and the first
                // disables the enemy shot's collider. The enemy shot is greyed out and disabled,
                // and the player shot loses 2 damage but keeps at least 1.
                if (shot.getEnemyFlag() != this.enemyFlag && !this.itemFlag && !shot.itemFlag
                    && (this.enemyFlag ? this.box : shot.box).enabled)
                {//攻撃と十字キーがぶつかった場合
                    SoundManager.main.Play(SoundManager.SOUND_TYPE.HitMakura);
                    if (shot.getEnemyFlag())
                    {//相手の攻撃
                        shotEreaseCheck(shot, this);
                    }
                    else if (this.getEnemyFlag())
                    {//自分の攻撃
                        shotEreaseCheck(this, shot);
                    }
                    StageManager.GetInstance().addScore(GameConst.SCORE_MAKURA);
                    CharacterManager.GetInstance().playerSpUp(GameConst.ENEMY_MAKURA_SP);
                }
            }
            // Same-side shots and non-character, non-shot bodies are ignored.
            return;
        }
        else if (chara.GetisEnemy() == this.enemyFlag)
        {
            return;
        }
        else
        {
            LifeTimer--;
            chara.HitMakura(this.powerDamage, this.transform.localPosition);
            if (this.getEnemyFlag())
            {
                // An enemy shot is disarmed after one hit, and the next enemyMove frame knocks it
                // off its path.
                setBoxCol(false);
            }
            if (!enemyFlag)
            {
                // A player shot deals full damage only on its first character hit. After that it
                // drops to 1, so 5 becomes 1, while 0 stays 0.
                if (powerDamage >= 2)
                {
                    powerDamage = 1;
                }
            }            
        }
    }

    /// <summary>
    /// Disarms the enemy shot and lowers the player shot's damage by 2, never below 1. For example,
    /// 5 becomes 3, 3 becomes 1, and 0 becomes 1.
    /// </summary>
    private void shotEreaseCheck(ShotBase enemyPower, ShotBase playerPower)
    {
        enemyPower.setBoxCol(false);
        // Only the tint changes here. The disabled collider is what makes enemyMove knock the shot
        // away.
        enemyPower.setEnemyShotDead();

        playerPower.setPowerDamage(playerPower.getPowerDamage() - 2);

        if (playerPower.getPowerDamage() <= 1)
        {
            playerPower.setPowerDamage(1);
        }
    }

    void zanzouMove()
    {
        // Only strong player shots leave a trail. When powerTime runs out, damage falls to 1 and
        // the trail stops.
        if (powerDamage >= 10)
        {
            powerTime -= Time.deltaTime;
            if (powerTime <= 0)
            {
                powerDamage = 1;
            }

            zanzouTime += Time.deltaTime;
            // Adds one copy every 0.05 s in the first hidden slot. Each starts at alpha 0.5 and
            // fades in about 0.5 s, so about ten copies are visible at once and the ten-slot pool
            // rarely runs dry.
            if (zanzouTime >= 0.05f)
            {
                zanzouTime = 0;

                for (int i = 0; i < zanzous.Length; i++)
                {
                    if (!zanzous[i].gameObject.activeSelf)
                    {
                        zanzous[i].gameObject.SetActive(true);
                        Color col = new Color(1, 1, 1, 0.5f);
                        zanzous[i].createZanzou(col);
                        zanzous[i].transform.localPosition = this.transform.localPosition;
                        break;
                    }
                }
            }
        }
    }

    void ShadowMove()
    {
        // No shadow while the collider is off, which covers items growing in and disarmed enemy
        // shots.
        if (!box.enabled)
        {
            shadowOriginal.gameObject.SetActive(false);
            return;
        }
        shadowOriginal.gameObject.SetActive(true);
        Vector3 pos = this.transform.localPosition;
        pos.z = 20;

        // The shadow stays on a fixed ground line at y -400, shifted by this shot's offset, and
        // follows only x.
        pos.y = -400 + shadowRandom;
        shadowOriginal.transform.localPosition = pos;

        // The shadow shrinks as the shot rises: y 0 gives 150, y 100 gives 75, and y 300 gives
        // 37.5. Below y -100 the result is negative and is flipped. At y -100 it is infinite and
        // is capped below.
        float scale = 150f / (1 + (this.transform.localPosition.y / 100));

        if (scale < 0)
        {
            scale *= -1;
        }

        if (scale >= 150)
        {
            scale = 150;
        }

        Vector3 scale2 = this.transform.localScale;
        scale2.x = scale;
        scale2.y = scale;

        shadowOriginal.transform.localScale = scale2;
    }

    /// <summary>
    /// Needs the zanzou array built by CreateInit. ShotManager calls this only for active objects.
    /// </summary>
    public void initShadows()
    {
        shadowOriginal.gameObject.SetActive(false);

        for (int i = 0; i < zanzous.Length; i++)
        {            
            zanzous[i].gameObject.SetActive(false);            
        }
    }    

    /// <summary>
    /// Must come after settingData, which sets the player sprite and a non-kinematic body. This
    /// switches to the enemy sprite, makes the body kinematic for the path tween and restarts the
    /// enemy steps.
    /// </summary>
    public void SetEnemyShotType(EnemyBase.ENEMY_AI type, float Speed)
    {
        enemyShotSpeed = Speed;
        enemyShotType = type;

        enemyScene = 0;
        scaleUp = 0;
        sprite.SetSprite("makuraEne");

        sprite.color = new Color(1, 1, 1, 1);
        this.GetComponent<Rigidbody2D>().isKinematic = true;
    }

    public void setEnemyShotDead()
    {
        sprite.color = new Color(0.75f, 0.75f, 0.75f, 0.75f);
    }

    private void enemyMove()
    {
        switch (enemyScene)
        {
            case 0:
                // The path is looked up by the enum value's name. Types other than WALL get each
                // point jittered by up to about 50 units.
                Vector3[] arr = iTweenPath.GetPath(enemyShotType.ToString());
                int randomRen = 50;
                for (int i = 0; i < arr.Length; i++)
                {
                    if (enemyShotType == EnemyBase.ENEMY_AI.WALL ||
                        enemyShotType == EnemyBase.ENEMY_AI.WALL2 ||
                        enemyShotType == EnemyBase.ENEMY_AI.WALL3 ||
                        enemyShotType == EnemyBase.ENEMY_AI.WALL4 ||
                        enemyShotType == EnemyBase.ENEMY_AI.WALL5)
                    {
                        arr[i] = new Vector3(arr[i].x, arr[i].y, arr[i].z);
                     }
                    else
                    {
                        arr[i] = new Vector3(arr[i].x + Random.Range(-randomRen, randomRen), arr[i].y + Random.Range(-randomRen, randomRen), arr[i].z);
                    }
                }

                Vector3 start = arr[0];
                // Jumps to the first path point so the tween doesn't sweep in from the old
                // position.
                this.transform.localPosition = start;

                iTween.MoveTo(this.gameObject, iTween.Hash("path", arr, "time", enemyShotSpeed, "easetype", iTween.EaseType.linear));


                enemyScene++;
                // Step 1 ends 0.5 s before the path would finish, so the last stretch is left to
                // physics.
                enemyTimer = enemyShotSpeed - 0.5f;
                break;
            case 1:
                enemyTimer -= Time.deltaTime;
                if (enemyTimer <= 0 || !box.enabled)
                {
                    // A disarmed shot leaves the path. It gets a random angle and a force of 0.04
                    // to 0.45 times BaseSpeed over one 60 fps frame; for example, 0.3 gives
                    // 20,000.
                    if (!box.enabled)
                    {
                        this.GetComponent<Rigidbody2D>().isKinematic = false;

                        iTween.Stop(this.gameObject);
                        moveAnglePoint(Random.Range(90, -90), BaseSpeed * Random.Range(0.04f, 0.45f) * LaunchFrame);
                    }
                    // Half the time the knocked-away shot keeps its size. Otherwise it grows by
                    // 0.25 to 0.85 scale per second.
                    if (Random.Range(0, 2) == 0)
                    {
                        scaleUp = 0;
                    }
                    else
                    {
                        scaleUp = Random.Range(0.25f, 0.85f);
                    }
                    enemyScene++;
                }                
                break;
            case 2:
                // From here physics moves the shot until Update deletes it below y -1000 or when
                // its life ends. Only knocked-away shots grow.
                this.GetComponent<Rigidbody2D>().isKinematic = false;
                if (!box.enabled)
                {
                    Vector3 scale = this.transform.localScale;
                    scale.x += Time.deltaTime * this.scaleUp;
                    scale.y = scale.x;
                    this.transform.localScale = scale;
                }                
                break;
        }
    }
}
