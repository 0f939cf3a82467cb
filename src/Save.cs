/*
 * Keeps the player's persistent record and the static API that loads, saves and edits it.
 * SaveSystemData is a serializable struct: its int and long slot arrays are indexed by SaveLoad's
 * enums, and rankings are held as parallel arrays. SaveLoad keeps one static copy in MySystemData
 * plus a BattleSaveData, writes both through ASerialize under two tags and rebuilds a cached
 * CharaRelease from the level after each save or level change. InitializeAuto must run before any
 * getter, since the arrays stay null until a load or _InitializeSaveData fills them. Points go
 * through addPoint, which stops at the next ReleasePoint threshold, and updateLv then derives the
 * level from the points.
 */
using System;
using UnityEngine;

[Serializable]
public struct SaveSystemData
{

	/// <summary>
	/// Row form used to pass rankings in and out; the struct stores the same data as six parallel
	/// arrays and converts in the set and get methods.
	/// </summary>
	public class  RANKING{
		public long id;
		public string name;
		public int HighScore;
		public int MaxKill;
		public int chara;
		public int rank;
	}

    /// <summary>
    /// Index i of every Ranking_Top_ array belongs to the same entry; setTopRanking keeps the six
    /// lengths equal.
    /// </summary>
    public long[] Ranking_Top_Id;
    public string[] Ranking_Top_Name;
    public int[] Ranking_Top_HighScore;
    public int[] Ranking_Top_Chara;
    public int[] Ranking_Top_MaxKill;
    public int[] Ranking_Top_Rank;

    public long[] Ranking_My_Id;
    public string[] Ranking_My_Name;
    public int[] Ranking_My_HighScore;
    public int[] Ranking_My_Chara;
    public int[] Ranking_My_MaxKill;
    public int[] Ranking_My_Rank;

    public const string THIS_TAG = "SSD";
	public const string BATTLE_TAG = "SSD_B";
	/// <summary>
	/// Sizes both saveDataVal and saveDataValLong; the highest SAVE_KIND slot is 51, so all slots
	/// fit.
	/// </summary>
	public const int MAX_SAVE_VAL = 100;
	public const int NOW_VERSION = 1;
	public const int MAX_SAVE_MSG_VAL = 20;

	/// <summary>
	/// Stamped with NOW_VERSION on every save; a mismatch found at save time resets the screenshot
	/// flag.
	/// </summary>
	public int varsion;
	/// <summary>
	/// Slots indexed by (int)SAVE_KIND; the per-character ranges start at KIND_NOW_WEAR,
	/// KIND_CHARA_CLEAR and KIND_CHARA_CLEAR_SUPER.
	/// </summary>
	public int[] saveDataVal;
	public string name;
	public string[] msgVal;
	/// <summary>
	/// Indexed by SAVE_LONG_KIND, and also by the raw TimeType passed to setItemGetTime and
	/// getItemGetTime.
	/// </summary>
	public long[] saveDataValLong;

	//Get Set
	public void setSaveData(SaveLoad.SAVE_KIND index, int val)
	{
		saveDataVal[(int)index] = val;
	}

	public int getSaveData(SaveLoad.SAVE_KIND index){
		return saveDataVal[(int)index];
	}

	public int getRanking()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_RANKING];
	}

	public void setRank(int rank)
	{
        saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_RANKING] = rank;
	}

	public int getHighScore()
	{
        return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_HIGH_SCORE];
	}

	public bool setHighScore(int score)
	{
        // Only raises the value; a tie returns false, so with 500 stored a score of 500 changes
        // nothing.
        if (score > saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_HIGH_SCORE])
		{
            saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_HIGH_SCORE] = score;
			return true;
		}
		return false;
	}
	public int getHighScoreEndless()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_HIGH_SCORE_ENDLESS];
	}

	public bool setHighScoreEndless(int score)
	{
		if (score > saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_HIGH_SCORE_ENDLESS])
		{
			saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_HIGH_SCORE_ENDLESS] = score;
			return true;
		}
		return false;
	}

	public int getPlayNum()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_PLAYNUM];
	}

	public int getPlayTitleNum()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_TITLE_NUM];
	}

	public void addPlayNum()
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_PLAYNUM]++;
	}

	public void addPlayTitleNum()
	{
		// Bumped by Library.FirstBendOpen on each counted title visit.
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_TITLE_NUM]++;
	}

	public int getID(){
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_ID];
	}

	public void setID(int id){
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_ID] = id;
	}

	public int getFirstLoad()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FIRST_LOAD_OK];
	}
	public void setFirstLoad(int data)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FIRST_LOAD_OK] = data;
	}

	public int getDifficulty()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_NOW_SEL_DIFFICULTY];
	}

	public void setDifficulty(int data)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_NOW_SEL_DIFFICULTY] = data;
	}
	//RankingGET SET
	public void setTopRanking(RANKING[] ranking)
	{
        // Replaces the arrays with new ones sized to the input, so the lengths can differ from the
        // GameConst sizes set at initialization; an empty input leaves zero-length arrays.
        Ranking_Top_Id = new long[ranking.Length];
        Ranking_Top_Name = new string[ranking.Length];
        Ranking_Top_HighScore = new int[ranking.Length];
        Ranking_Top_MaxKill = new int[ranking.Length];
        Ranking_Top_Chara = new int[ranking.Length];
        Ranking_Top_Rank = new int[ranking.Length];
        for (int i = 0; i < ranking.Length; i++)
		{
            Ranking_Top_Id[i] = ranking[i].id;
            Ranking_Top_Name[i] = ranking[i].name;
            Ranking_Top_HighScore[i] = ranking[i].HighScore;
            Ranking_Top_MaxKill[i] = ranking[i].MaxKill;
            Ranking_Top_Chara[i] = ranking[i].chara;
            Ranking_Top_Rank[i] = ranking[i].rank;
		}
	}

	public RANKING[] getTopRanking()
	{
        // Length comes from the Id array; a fresh save allocates every array at 30.
        RANKING[] array = new RANKING[Ranking_Top_Id.Length];
        for (int i = 0; i < array.Length; i++)
		{
			// Each row is a new object, so editing the returned rows does not change the stored
			// arrays.
			array[i] = new RANKING();
            array[i].id = Ranking_Top_Id[i];
            array[i].name = Ranking_Top_Name[i];
            array[i].HighScore = Ranking_Top_HighScore[i];
            array[i].MaxKill = Ranking_Top_MaxKill[i];
            array[i].chara = Ranking_Top_Chara[i];
            array[i].rank = Ranking_Top_Rank[i];
		}
		return array;
	}

	//RankingGET SET
	public void setMyRanking(RANKING[] ranking)
	{
        // Same conversion as setTopRanking, into the Ranking_My_ arrays.
        Ranking_My_Id = new long[ranking.Length];
        Ranking_My_Name = new string[ranking.Length];
        Ranking_My_HighScore = new int[ranking.Length];
        Ranking_My_MaxKill = new int[ranking.Length];
        Ranking_My_Chara = new int[ranking.Length];
        Ranking_My_Rank = new int[ranking.Length];
        for (int i = 0; i < ranking.Length; i++)
		{
            Ranking_My_Id[i] = ranking[i].id;
            Ranking_My_Name[i] = ranking[i].name;
            Ranking_My_HighScore[i] = ranking[i].HighScore;
            Ranking_My_MaxKill[i] = ranking[i].MaxKill;
            Ranking_My_Chara[i] = ranking[i].chara;
            Ranking_My_Rank[i] = ranking[i].rank;
		}
	}

	public RANKING[] getMyRanking()
	{
        RANKING[] array = new RANKING[Ranking_My_Id.Length];
        for (int i = 0; i < array.Length; i++)
		{
			array[i] = new RANKING();
            array[i].id = Ranking_My_Id[i];
            array[i].name = Ranking_My_Name[i];
            array[i].HighScore = Ranking_My_HighScore[i];
            array[i].MaxKill = Ranking_My_MaxKill[i];
            array[i].chara = Ranking_My_Chara[i];
            array[i].rank = Ranking_My_Rank[i];
		}
		return array;
	}

	//文字情報
	public string getMyname()
	{
		// Replaces an empty name with a random one in the msgVal array, so the pick is kept the
		// next time the data is saved; a null entry does not equal string.Empty and is returned as
		// null.
		if(msgVal[(int)SaveLoad.SAVE_MSG_KIND.KIND_MSG_NAME] == string.Empty){
			msgVal[(int)SaveLoad.SAVE_MSG_KIND.KIND_MSG_NAME] = Library.getRandomName();
		}
		return msgVal[(int)SaveLoad.SAVE_MSG_KIND.KIND_MSG_NAME];
	}

	public void setMyname(string name)
	{
		msgVal[(int)SaveLoad.SAVE_MSG_KIND.KIND_MSG_NAME] = name;
	}

	public bool isIosTrader()
	{
		return true;
	}
	public void setPoint(int point)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_MONEY_POINT] = point;
	}

	public int getPoint()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_MONEY_POINT];
	}
	/// <summary>
	/// Returns the points actually credited. At the last level (lv at or past the ReleasePoint
	/// length) it adds nothing and returns 0. Example with threshold 300 and 250 stored: adding 20
	/// gives 270 and returns 20; adding 100 reaches 350, which is clamped to 300, levels up and
	/// returns 50, or with notLvUp is held at 299 and returns 0.
	/// </summary>
	public int addPoint(int point, bool notLvUp = false)
	{
		if (getLv() >= SaveLoad.getCharaRelease().ReleasePoint.Length)
		{
			return 0;
		}

		int pointBefore = saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_MONEY_POINT];

		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_MONEY_POINT] += point;
		if (saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_MONEY_POINT] >= SaveLoad.getCharaRelease().ReleasePoint[getLv()])
		{
			// Worked out before the clamp and before updateLv changes getLv, so it measures the
			// gap to the threshold that was crossed.
			int addVal = SaveLoad.getCharaRelease().ReleasePoint[getLv()] - pointBefore;

			if (notLvUp)
			{
				// One below the threshold, so the level-up waits for a later call without notLvUp;
				// setItemGetTime goes through this path.
				saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_MONEY_POINT] = SaveLoad.getCharaRelease().ReleasePoint[getLv()] - 1;
				return 0;
			}else
			{
				saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_MONEY_POINT] = SaveLoad.getCharaRelease().ReleasePoint[getLv()];
				// Recomputes the level from the stored points and rebuilds the CharaRelease cache,
				// so the next threshold applies.
				SaveLoad.updateLv();
				return addVal;
			}

		}
		return point;
	}

	public int getLv()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_LV];
	}
	public void setLv(int lv)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_LV] = lv;
	}

	public int getCutIn()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_CUTIN];
	}
	public void setCutIn(int cutin)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_CUTIN] = cutin;
	}

	public int getbgm()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_BGM];
	}
	public void setbgm(int bgm)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_BGM] = bgm;
	}

	public int getse()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SE];
	}
	public void setse(int se)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SE] = se;
	}

	public int getNowChara()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_NOW_PLAYER];
	}
    public animeBase.CharaAnimeName getNowCharaAnime()
    {
        // The raw slot is cast without a range check.
        return (animeBase.CharaAnimeName)saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_NOW_PLAYER];
    }
    public void setNowChara(int chara)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_NOW_PLAYER] = chara;
	}

	public int getNowWear(int chara)
	{
		// Slot KIND_NOW_WEAR + chara, so character 0 uses slot 11; KIND_LV sits at 21, so
		// characters 10 and above would land on the level and later slots.
		int point = (int)SaveLoad.SAVE_KIND.KIND_NOW_WEAR;
		point += chara;
		return saveDataVal[point];
	}

	public void setNowWear(int chara, int waer)
	{
		int point = (int)SaveLoad.SAVE_KIND.KIND_NOW_WEAR;
		point += chara;
		saveDataVal[point] = waer;
	}

    public bool getClearChara(int chara, int bitVal)
    {
        // Per-character bit field at slot 30 + chara holding CLEAR_BIT_* flags; e.g.
        // addClearChara(2, CLEAR_BIT_HARD) sets bit 2 in slot 32.
        int point = (int)SaveLoad.SAVE_KIND.KIND_CHARA_CLEAR;
        point += chara;
        return Library.bitOk(saveDataVal[point],bitVal);
    }

    public void addClearChara(int chara, int bitVal)
    {
        int point = (int)SaveLoad.SAVE_KIND.KIND_CHARA_CLEAR;
        point += chara;
        saveDataVal[point] = Library.addBit(saveDataVal[point] ,bitVal);
    }

    public bool getClearCharaSuper(int chara, int bitVal)
    {
        // Same bit scheme as the normal clears, at slot 40 + chara.
        int point = (int)SaveLoad.SAVE_KIND.KIND_CHARA_CLEAR_SUPER;
        point += chara;
        return Library.bitOk(saveDataVal[point], bitVal);
    }

    public void addClearCharaSuper(int chara, int bitVal)
    {
        int point = (int)SaveLoad.SAVE_KIND.KIND_CHARA_CLEAR_SUPER;
        point += chara;
        saveDataVal[point] = Library.addBit(saveDataVal[point], bitVal);
    }
}

public static class SaveLoad
{
	/// <summary>
	/// Values are slot indexes into saveDataVal; the gaps 11 to 20, 30 to 39 and 40 to 49 are
	/// per-character ranges, and slot 0 has no name.
	/// </summary>
	public enum SAVE_KIND
	{
		KIND_PLAY_HOUR = 1,
		KIND_PLAY_MINUTE = 2,
		KIND_ID = 3,
		KIND_RANKING = 4,
		KIND_MONEY_POINT = 5,
        KIND_HIGH_SCORE = 6,
        KIND_PLAYNUM = 7,
        KIND_TITLE_NUM = 8,
		KIND_SAVER_VAR = 9,
		KIND_NOW_PLAYER = 10,
		KIND_NOW_WEAR = 11,
		KIND_LV = 21,
		KIND_BGM = 22,
		KIND_SE = 23,
		KIND_CUTIN = 24,
		KIND_HIGH_SCORE_ENDLESS = 25,
        KIND_FIRST_LOAD_OK = 26,
        KIND_NOW_SEL_DIFFICULTY = 27,
        KIND_PROGRESS = 28,
        KIND_NEW = 29,

        KIND_CHARA_CLEAR = 30, //30-39は通常クリアビット格納
        KIND_CHARA_CLEAR_SUPER = 40, //40-49はスーパー格納

        KIND_SC_SHOT_OK = 51,

	}

	/// <summary>
	/// Indexes into saveDataValLong; the tick slots are also passed as plain ints to the item-time
	/// methods.
	/// </summary>
	public enum SAVE_LONG_KIND
	{
		KIND_LONG_TIME_TICK = 0,
		KIND_LONG_ALL_SCORE = 1,
        KIND_LONG_TIME_TICK_SHARE = 2,

	}

	public enum SAVE_MSG_KIND
	{
		KIND_MSG_NAME = 0,
	}

    public enum SaveDataType
    {
        System,
    }

	public const string FileName = "samurai";
	public const string TagPrefix = "samurai?tag=";

	public const int PROGRESS_FIRST = 1;
    public const int PROGRESS_MUZU = 2;
   
    /// <summary>
    /// A public static struct field: calls made directly on SaveLoad.MySystemData change the stored
    /// copy, while a copy in a local shares the arrays but not scalar fields such as varsion.
    /// </summary>
    public static SaveSystemData MySystemData;
	private static BattleSaveData MyBattleData;
	/// <summary>
	/// Set once, so later InitializeAuto calls skip both loading and resetting.
	/// </summary>
	private static bool Inisitilzed = false;
	private static CharaRelease charaReleaseData;

    public const int CLEAR_BIT_NORMAL = 1;
    public const int CLEAR_BIT_HARD = 2;
    public const int CLEAR_BIT_VERY_HARD = 4;

    /// <summary>
    /// Loads when the tag exists in PlayerPrefs, otherwise builds defaults; LoadAll itself falls
    /// back to defaults if the load throws.
    /// </summary>
    public static void InitializeAuto()
	{
		Library.LogNumber("InitializeAuto",3);
		if (!Inisitilzed)
		{
			if (HasSaveData())
			{
				LoadAll();
			}
			else
			{
				_InitializeSaveData();
            }
            Inisitilzed = true;

		}
		Library.LogNumber("InitializeAutoEnd",3);
	}

	public static bool HasSaveData()
	{
		return PlayerPrefs.HasKey(SaveSystemData.THIS_TAG);
	}

	private static void _SaveSystemData()
	{
		// Records whose version differs from NOW_VERSION get their screenshot flag cleared before
		// the version is stamped.
		if (MySystemData.varsion != SaveSystemData.NOW_VERSION)
		{
			MySystemData.saveDataVal[(int)SAVE_KIND.KIND_SC_SHOT_OK] = 0;
		}
		MySystemData.varsion = SaveSystemData.NOW_VERSION;
		// Both records are written together, then the release cache is rebuilt from the current
		// level.
		ASerialize.Save(SaveSystemData.THIS_TAG, MySystemData);
		ASerialize.Save(SaveSystemData.BATTLE_TAG, MyBattleData);
        updateCharaReleaseData();
    }

	public static void SaveSystem()
	{
		_SaveSystemData();
	}

	public static void SaveAll()
	{
		Library.LogNumber("SaveAll",3);

		SaveSystem();
		Library.LogNumber("SaveAllEnd",3);
	}

	private static void _LoadSystemData()
	{
		Library.LogNumber("_LoadSystemData",3);
		MySystemData = ASerialize.Load<SaveSystemData>(SaveSystemData.THIS_TAG);
		Library.LogNumber("_LoadSystemData End " ,3);
		// Loaded after the system record; an exception from either load reaches LoadAll, which
		// replaces both with defaults.
		MyBattleData = ASerialize.Load<BattleSaveData>(SaveSystemData.BATTLE_TAG);
	}

	public static void LoadSystem()
	{
		Library.LogNumber("LoadSystem",3);
		_LoadSystemData();
    }

	public static void _InitializeSaveData()
	{
		Library.LogNumber("_InitializeSaveData",3);
		MySystemData = new SaveSystemData();
		MySystemData.varsion = SaveSystemData.NOW_VERSION;
		MySystemData.name = string.Empty;
		MySystemData.saveDataVal = new int[SaveSystemData.MAX_SAVE_VAL];
		// -1 marks a player with no ID assigned.
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_ID] = -1;
		MySystemData.msgVal = new string[SaveSystemData.MAX_SAVE_MSG_VAL];
		MySystemData.msgVal[(int)SAVE_MSG_KIND.KIND_MSG_NAME] = Library.getRandomName();
		MySystemData.saveDataValLong = new long[SaveSystemData.MAX_SAVE_VAL];
		// -1 makes getItemGetTime report ready.
		MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_TIME_TICK] = -1;
		MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_ALL_SCORE] = 0;

        MySystemData.Ranking_Top_Id = new long[GameConst.MAX_TOP_RANKING];
        MySystemData.Ranking_Top_Name = new string[GameConst.MAX_TOP_RANKING];
        MySystemData.Ranking_Top_HighScore = new int[GameConst.MAX_TOP_RANKING];
        MySystemData.Ranking_Top_MaxKill = new int[GameConst.MAX_TOP_RANKING];
        MySystemData.Ranking_Top_Chara = new int[GameConst.MAX_TOP_RANKING];
        MySystemData.Ranking_Top_Rank = new int[GameConst.MAX_TOP_RANKING];
        MySystemData.Ranking_My_Id = new long[GameConst.MAX_RANKING_MY];
        MySystemData.Ranking_My_Name = new string[GameConst.MAX_RANKING_MY];
        MySystemData.Ranking_My_HighScore = new int[GameConst.MAX_RANKING_MY];
        MySystemData.Ranking_My_MaxKill = new int[GameConst.MAX_RANKING_MY];
        MySystemData.Ranking_My_Chara = new int[GameConst.MAX_RANKING_MY];
        MySystemData.Ranking_My_Rank = new int[GameConst.MAX_RANKING_MY];

        Library.LogNumber("_InitializeSaveData End ",3);
		// Volume settings are read as percentages: the sound classes multiply by 50 / 100 = 0.5.
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_BGM] = 50;
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_SE] = 50;
        MyBattleData = new BattleSaveData();

        // Builds the cache from level 0, since a new array starts at zero.
        updateCharaReleaseData();
    }
	public static void LoadAll()
	{
		try
		{
			LoadSystem();
            
        }
        catch
        {
			// Any failure during loading, of any kind, discards the stored data in favour of fresh
			// defaults.
			_InitializeSaveData();
		}
	}

	public static CharaRelease getCharaRelease()
	{
		// Built lazily only when empty; updateCharaReleaseData rebuilds it on every call.
		if (charaReleaseData == null)
		{
			charaReleaseData = new CharaRelease();
			charaReleaseData.UpdateRelease(MySystemData.getLv()); 
		}
		return charaReleaseData;
	}

	public static void updateCharaReleaseData()
	{
		charaReleaseData = new CharaRelease();
		charaReleaseData.UpdateRelease(MySystemData.getLv());
	}

    public static void updateLv()
    {
		// The level is derived from the stored points, not incremented, so a large jump can skip
		// levels if getNowLv allows it.
		MySystemData.setLv(getCharaRelease().getNowLv(MySystemData.getPoint()));
		updateCharaReleaseData();
	}
	public static int nextPoint()
	{
		// Returns the threshold for the current level, or 0 once the last level is reached.
		if (MySystemData.getLv() >= getCharaRelease().ReleasePoint.Length)
		{
			return 0;
		}

		return getCharaRelease().ReleasePoint[MySystemData.getLv()]; 
	}

	//バトルデータ
	public static void setBattleSave(StageManager.DIFFICULTY_TYPE Difficulty, int Stage, int Life, int Special ,int Score)
	{
		// Writes into the shared MyBattleData object; nothing reaches storage until SaveAll runs.
		MyBattleData.nowDifficulty = Difficulty;
		MyBattleData.nowStage = Stage;
		MyBattleData.nowLife = Life;
		MyBattleData.nowSpecial = Special;
		MyBattleData.nowScore = Score;
		MyBattleData.nowSaveOk = true;
	}

	public static void BattleSaveOff()
	{
		// Only clears the flag; the other battle fields keep their last values.
		MyBattleData.nowSaveOk = false;
	}

	public static BattleSaveData getBattleSave()
	{
		// Returns the live object, so a caller's edits change what the next save writes.
		return MyBattleData;
	}

	public static int getProgress(){
		return MySystemData.saveDataVal[(int)SAVE_KIND.KIND_PROGRESS];
	}
	public static void setProgress(int val){
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_PROGRESS] = val;
	}

	public static int getNewFlag(){
		return MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NEW];
	}
	public static void setNewFlag(int val){
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NEW] = val;
	}

	public static int getScShotOk(){
		return MySystemData.saveDataVal[(int)SAVE_KIND.KIND_SC_SHOT_OK];
	}
	public static void setScShotOk(){
		// Only ever set to 1 here; _SaveSystemData resets it to 0 when the stored version differs.
		MySystemData.saveDataVal[(int)SAVE_KIND.KIND_SC_SHOT_OK] = 1;
	}

	public static long getAllScore(){
		return MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_ALL_SCORE];
	}
	public static void addAllScore(int score){
		// The int score is widened and added to the long total.
		MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_ALL_SCORE] += score;
	}

	//ガチャボタン復活用
	public static void setItemGetTime(int TimeType){
		// Grants 100 points with notLvUp, so this reward can never level the player up; then
		// stamps the current local time in ticks.
		MySystemData.addPoint(100,true);
		MySystemData.saveDataValLong[TimeType] = System.DateTime.Now.Ticks;
	}

	/// <summary>
	/// False at the last level; true when the slot is 0 or less (a fresh save stores -1) or at
	/// least an hour has passed since the stamp. Stamped at 10:00, it returns false at 10:59 and
	/// true at 11:00; a clock set back before the stamp gives a negative span and false.
	/// </summary>
	public static bool getItemGetTime(int TimeType)
	{

		if (MySystemData.getLv() >= getCharaRelease().ReleasePoint.Length)
		{
			return false;
		}

		if (MySystemData.saveDataValLong[TimeType] <= 0)
		{
			return true;
		}else
		{
			DateTime now = System.DateTime.Now;

			long elapsedTicks = now.Ticks - MySystemData.saveDataValLong[TimeType];
			TimeSpan elapsed = new TimeSpan(elapsedTicks);

			if (elapsed.TotalHours >= 1)//１時間以上はOK
			{
				return true;
			}
		}
		return false;
	}
}

/// <summary>
/// The battle in progress, saved under SaveSystemData.BATTLE_TAG beside the system data.
/// </summary>
[Serializable]
public class BattleSaveData
{
	public StageManager.DIFFICULTY_TYPE nowDifficulty;
	public int nowStage;
	public int nowLife;
	public int nowSpecial;
	public int nowScore;
	/// <summary>
	/// Marks whether the other fields hold a battle to resume; set by setBattleSave and cleared by
	/// BattleSaveOff.
	/// </summary>
	public bool nowSaveOk;
}
