/*
 * Runs a match as a STAGE_SCENE state machine that advances once per frame. The stages are an
 * intro walk, dialogue or the start UI, battle with a countdown, a slowed win or lose pause, and
 * then the next enemy or the result screen. Other classes reach it through the static GetInstance
 * and read the scene; ShotBase uses it to gate collisions and clear items. The static difficulty
 * sets the stage count in Start and the score multiplier in addScore. The final score adds
 * leftover seconds and half the remaining life.
 */
using UnityEngine;

public class StageManager : MonoBehaviour
{
    /// <summary>
    /// Starting stage used only for ENDLES, applied in Awake.
    /// </summary>
    public static int ENDELESS_START_STAGE = 0;
    public enum DIFFICULTY_TYPE
    {
        NORMAL,
        HARD,
        VERY_HARD,
        ENDLES,
        TUTORIAL,
    }
    /// <summary>
    /// Static so it carries across scene loads. Start reads it to pick stageMax.
    /// </summary>
    public static DIFFICULTY_TYPE GAME_DIFFICULTY = DIFFICULTY_TYPE.VERY_HARD;

    float timer = 0;

    int nowStage = 0;
    /// <summary>
    /// Default for TUTORIAL. Start raises it to 6 for NORMAL, HARD and VERY_HARD, and to 100 for
    /// ENDLES.
    /// </summary>
    int stageMax = 3;
    float timeSpeedChange = 0;
    int score = 0;

    /// <summary>
    /// Seconds left in the battle. After a win it drains by 1 per frame before the next enemy
    /// appears.
    /// </summary>
    float StageTimer = 0;

    /// <summary>
    /// Set only when the last stage has been won.
    /// </summary>
    bool VictoryFlag = false;


    public enum STAGE_SCENE
    {
        START_SCENE,
        START_SCENE_WAIT,
        VS_SERIHU,
        VS_SCENE,
        GAME_SCENE,
        GAME_VICTORY_WAIT,
        GAME_VISTORY_EFFECT,
        GAME_LOSE_WAIT,
        GAME_LOSE_EFFECT,
        GAME_VICTORY,//次のキャラが綺麗に戻る
        GAME_VICTORY_HIKIZURI,
        GAME_RESULT,
        GAME_TIME
    }

    STAGE_SCENE scene;

    static StageManager main;

    [SerializeField]
    SoundBgm bgmObj;

    [SerializeField]
    SoundManager seObj;

    void Awake()
    {
        // Save data is loaded before Start reads the current character from it.
        SaveLoad.InitializeAuto();
       main = this;

       UIManager.main.UI_Open(UIEnum.UI_TYPE.GAME_UI, false);
       if (GAME_DIFFICULTY == DIFFICULTY_TYPE.ENDLES)
       {
           nowStage = ENDELESS_START_STAGE;
       }
    }

    /// <summary>
    /// Taps outside battle speed up the intro. From the fifth tap the time scale is 1 + 0.3 ×
    /// count, so 5 taps give 2.5 and 6 give 2.8. Entering battle resets the count, and
    /// StageTimerMove resets the time scale.
    /// </summary>
    int pushCount = 0;
    // Use this for initialization
    void Start()
    {
        TitleManager.firstOpen = true;
        backCharaColor.main.SettingBackColor(SaveLoad.MySystemData.getNowChara());

        if (GAME_DIFFICULTY == DIFFICULTY_TYPE.NORMAL || GAME_DIFFICULTY == DIFFICULTY_TYPE.HARD || GAME_DIFFICULTY == DIFFICULTY_TYPE.VERY_HARD)
        {
            stageMax = 6;
        }else if(GAME_DIFFICULTY == DIFFICULTY_TYPE.ENDLES){
            stageMax = 100;
        }

        main = this;

        SoundBgm BGM = FindObjectOfType<SoundBgm>();
        // BGM and sound objects are created only if none exist, so reloading the scene doesn't
        // duplicate them.
        if (BGM == null)
        {
            SoundBgm BGMs = Instantiate(bgmObj) as SoundBgm;
            BGMs.playBgm(GameEnum.SOUND_TYPE_BGM.bgm);            
        }

        SoundManager SE = FindObjectOfType<SoundManager>();
        if (SE == null)
        {
            Instantiate(seObj);
        }
    }

    float victoryTimer = 0;

    // Update is called once per frame
    void Update()
    {
        if (getScene() != STAGE_SCENE.GAME_SCENE &&
            getScene() != STAGE_SCENE.GAME_VICTORY_WAIT &&
            getScene() != STAGE_SCENE.GAME_LOSE_WAIT &&
            getScene() != STAGE_SCENE.GAME_RESULT &&
            getScene() != STAGE_SCENE.GAME_TIME)
        {
            if (Input.GetMouseButtonDown(0))
            {
                pushCount++;
                if (pushCount >= 5)
                {
                    Library.timeScaleChange(1.0f + (pushCount * 0.3f));
                }
            }

        }
        else
        {
            pushCount = 0;
        }

        switch (getScene())
        {
            case STAGE_SCENE.START_SCENE:
                UIManager.main.UI_Close(UIEnum.UI_TYPE.GAME_UI);
                CharacterManager.GetInstance().setPlayerStartPoint();
                CharacterManager.GetInstance().setEnemyStartPoint();
                CharacterManager.GetInstance().setPlayerWalk();
                CharacterManager.GetInstance().setEnemyWalk();

                // The intro walk lasts 1.8 seconds of scaled time.
                timer = 1.8f;

                scene = STAGE_SCENE.START_SCENE_WAIT;

                SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.bgm);
                break;
            case STAGE_SCENE.START_SCENE_WAIT:
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    // Endless mode skips the dialogue UI and goes straight to the start UI.
                    if (GAME_DIFFICULTY == DIFFICULTY_TYPE.ENDLES)
                    {
                        scene = STAGE_SCENE.VS_SCENE;
                        UIManager.main.UI_Open(UIEnum.UI_TYPE.START_UI, false);
                    }
                    else
                    {
                        scene = STAGE_SCENE.VS_SERIHU;
                        UIManager.main.UI_Open(UIEnum.UI_TYPE.SERIHU_UI, false);
                    }
                    timer = 0.5f;
                    CharacterManager.GetInstance().setPlayerIntimidation();
                    CharacterManager.GetInstance().setEnemyIntimidation();
                    UIManager.main.UI_Open(UIEnum.UI_TYPE.GAME_UI, false);

                    CharacterManager.GetInstance().setEnemyStatus(nowStage);
                }
                break;
            case STAGE_SCENE.VS_SERIHU:
                if (!UIManager.main.is_UI_Open(UIEnum.UI_TYPE.SERIHU_UI))
                {
                    scene = STAGE_SCENE.VS_SCENE;
                    UIManager.main.UI_Open(UIEnum.UI_TYPE.START_UI, false);
                }
                break;
            case STAGE_SCENE.VS_SCENE:
                if (!UIManager.main.is_UI_Open(UIEnum.UI_TYPE.START_UI))
                {
                    GameStart();
                }
                break;
            case STAGE_SCENE.GAME_SCENE:

                StageTimerMove();
                break;
            case STAGE_SCENE.GAME_VICTORY_WAIT:
            case STAGE_SCENE.GAME_LOSE_WAIT:
                VictoryWaitMove();                
                break;
            case STAGE_SCENE.GAME_VISTORY_EFFECT:
                if (!UIManager.main.is_UI_Open(UIEnum.UI_TYPE.VICTORY_UI))
                {
                    // nowStage was already raised in VictoryWaitMove. With stageMax 6, the sixth
                    // win goes to the result screen.
                    if (nowStage >= stageMax)
                    {
                        VictoryFlag = true;
                        gotoResult();
                    }
                    else
                    {
                        CharacterManager.GetInstance().CreateNextEnemy(nowStage);
                    
                        scene = STAGE_SCENE.GAME_VICTORY;
                    }                                        
                }
                break;
            case STAGE_SCENE.GAME_LOSE_EFFECT:
                if (!UIManager.main.is_UI_Open(UIEnum.UI_TYPE.LOSE_UI))
                {
                    gotoResult();
                }
                break;
            case STAGE_SCENE.GAME_VICTORY:
                victoryMove();
                break;
            // This scene is entered only through setScene from outside this class.
            case STAGE_SCENE.GAME_VICTORY_HIKIZURI:
                TimerPointAdd();
                nexeHikizuriMove();
                break;
        }
    }

    public static StageManager GetInstance()
    {
        return main;
    }

    private void GameStart()
    {
        StageTimer = GameConst.MAX_STAGE_TIMER;

        scene = STAGE_SCENE.GAME_SCENE;
        timer = 0;
        CharacterManager.GetInstance().setPlayerNormal();
        CharacterManager.GetInstance().setEnemyNormal();
        CharacterManager.GetInstance().setEnemyStatus(nowStage);
    }

    public bool GetNowBattle()
    {
        if (getScene() == STAGE_SCENE.GAME_SCENE || getScene() == STAGE_SCENE.GAME_VICTORY_WAIT)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public STAGE_SCENE getScene()
    {
        return scene;
    }

    public void setScene(STAGE_SCENE sc)
    {
        // Every scene change through here restarts the shared timer.
        scene = sc;
        timer = 0;
    }

    void VictoryWaitMove()
    {
        victoryTimer += Time.deltaTime;
        // Time runs at half speed during the pause. victoryTimer uses scaled deltaTime, so 1.5
        // seconds of game time take about 3 real seconds.
        Library.timeScaleChange(0.5f);
        if (victoryTimer >= 1.5f)
        {
            Library.timeScaleChange(1.0f);

            victoryTimer = 0;
            if (scene == STAGE_SCENE.GAME_LOSE_WAIT)
            {
                setScene(STAGE_SCENE.GAME_LOSE_EFFECT);
                UIManager.main.UI_Open(UIEnum.UI_TYPE.LOSE_UI, false);
                // The winner's pose starts 0.5 s after the lose or victory UI opens.
                Invoke("VictoryEnemy", 0.5f);
            }
            else
            {
                nowStage++;

                setScene(STAGE_SCENE.GAME_VISTORY_EFFECT);
                UIManager.main.UI_Open(UIEnum.UI_TYPE.VICTORY_UI, false);
                Invoke("VictoryPlayer", 0.5f);
            }
            GameUI.main.setDestroynum(nowStage);
        }
    }

    void VictoryPlayer()
    {
        CharacterManager.GetInstance().setVictoryPlayer();
    }

    void VictoryEnemy()
    {
        CharacterManager.GetInstance().setVictoryEnemy();
    }

    void victoryMove()
    {//ここで、次のキャラを出す。
        CharacterManager.GetInstance().moveNextChara();
    }

    void nexeHikizuriMove()
    {
        timer += Time.deltaTime;
        // Waits at least 3 seconds and until TimerPointAdd has drained the countdown below 1. It
        // then heals 15, creates the next character and reuses START_SCENE_WAIT, skipping the
        // START_SCENE placement.
        if (timer >= 3 && StageTimer < 1)
        {
            CharacterManager.GetInstance().addPlayerLife(15);
            CharacterManager.GetInstance().CharaNextCreate(nowStage);
            timer = 1.8f;
            scene = STAGE_SCENE.START_SCENE_WAIT;
        }
    }

    void TimerPointAdd()
    {
        if (StageTimer >= 1)
        {
            StageTimer--;
        }
    }

    void gotoResult()
    {
        // The clear bonus is added before the result UI reads the score.
        GetInstance().ClearPointUp();
        Library.timeScaleChange(1.0f);

        SoundBgm.main.FeadOutBGM();
        scene = STAGE_SCENE.GAME_RESULT;
        UIManager.main.UI_Clear();
        UIManager.main.UI_Open(UIEnum.UI_TYPE.RESULT_UI, true);
    }

    public int getScore()
    {
        return score;
    }

    public void addScore(int sc)
    {
        // HARD doubles and VERY_HARD triples each gain, truncated to int. Other difficulties add
        // it unchanged.
        if (GAME_DIFFICULTY == DIFFICULTY_TYPE.HARD)
        {
            sc = (int)(sc * 2f);

        }
        else if(GAME_DIFFICULTY == DIFFICULTY_TYPE.VERY_HARD){
            sc = (int)(sc * 3f);
        }
        Library.LogNumber("sc" + sc, 6);
        setScore(score + sc);
    }

    public void setScore(int sc)
    {
        score = sc;
        GameUI.main.setScore(sc);
    }

    void StageTimerMove()
    {
        // The countdown and speed stop while a cut-in UI is open.
        if (UIManager.main.is_UI_Open(UIEnum.UI_TYPE.CUT_IN_UI))
        {//カットイン中は止まる
            return;
        }
        if (GetInstance().getScene() == STAGE_SCENE.GAME_TIME)
        {
            return;
        }
        StageTimer -= Time.deltaTime;
        // Clamped so the countdown never goes below 0.
        if(StageTimer <= 0){
            StageTimer = 0;
        }

        // Re-applied every battle frame, overriding any time scale left by the intro taps.
        Library.timeScaleChange(1.0f + timeSpeedChange);  
    }

    public int getNowTimer()
    {
        // Truncates, so 9.9 seconds reads as 9.
        return (int)StageTimer;
    }

    public int getnowStage()
    {
        return nowStage;
    }

    public void setTimeSpeedChange(float val)
    {
        timeSpeedChange = val;
    }

    public void ClearPointUp(){
        // Adds leftover seconds plus half the life, using integer division. For example, 20
        // seconds and life 51 give 20 + 25 = 45, and VERY_HARD triples that to 135.
        GetInstance().addScore(getNowTimer() + CharacterManager.GetInstance().getPlayerLife() / 2);
    }

    public bool GetVictoryFlag()
    {
        return VictoryFlag;
    }
}
