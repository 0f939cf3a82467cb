/// <summary>
/// Maps an accumulated point total to an unlock level and turns that level into per-slot unlock
/// values. getNowLv counts how many ReleasePoint thresholds the total reaches, getNextPoint gives
/// the points still needed for the next one, and UpdateRelease rebuilds charaRelease from a level.
/// ReleasePoint, ReleaseMsg and charaReleaseName each hold thirteen entries and are indexed alike.
/// The static profile arrays hold seven entries each, one per character, matching MAX_CHARA.
/// </summary>
public class CharaRelease
{
	public const int MAX_CHARA = 7;

    /// <summary>
    /// Thresholds must stay in ascending order, because getNowLv stops at the first threshold the
    /// total does not reach.
    /// </summary>
    public int[] ReleasePoint = new int[] 
	{
        200,//L01,
        1000,//1
        2000,//2
        3000,//3
        4000,//4
        5000,//5
		6500,
			8000,
			9500,
			11000,
			13500,
			15000,
			16500,
    };

    /// <summary>
    /// Indexed like ReleasePoint: the first six entries announce a newly playable character, and
    /// the last seven announce a new costume, in the same order as charaReleaseName.
    /// </summary>
    public string[] ReleaseMsg = new string[] 
	{
        "[善愛こはる]を\n使えるようになったよ！\n難易度選択画面で\nキャラクターを変えれるよ☆",//L01,
        "[東ヶ浜みなと]を\n使えるようになったよ！\n難易度選択画面で\nキャラクターを変えれるよ☆",//1
        "[育美てんか]を\n使えるようになったよ！\n難易度選択画面で\nキャラクターを変えれるよ☆",//2
        "[霜月ふみか]を\n使えるようになったよ！\n難易度選択画面で\nキャラクターを変えれるよ☆",//3
        "[朝元ななひ]を\n使えるようになったよ！\n難易度選択画面で\nキャラクターを変えれるよ☆",//4
        "[神楽坂いざな]を\n使えるようになったよ！\n難易度選択画面で\nキャラクターを変えれるよ☆",//5
		
		//ここから衣装
		"[星野ゆめこ]の\n新しい衣装ゲット！\nキャラクター選択画面で\n衣装を変えれるよ☆",
		"[善愛こはる]の\n新しい衣装ゲット！\nキャラクター選択画面で\n衣装を変えれるよ☆",
		"[東ヶ浜みなと]の\n新しい衣装ゲット！\nキャラクター選択画面で\n衣装を変えれるよ☆",
		"[育美てんか]の\n新しい衣装ゲット！\nキャラクター選択画面で\n衣装を変えれるよ☆",
		"[霜月ふみか]の\n新しい衣装ゲット！\nキャラクター選択画面で\n衣装を変えれるよ☆",
		"[朝元ななひ]の\n新しい衣装ゲット！\nキャラクター選択画面で\n衣装を変えれるよ☆",
		"[神楽坂いざな]の\n新しい衣装ゲット！\nキャラクター選択画面で\n衣装を変えれるよ☆",

    };

	/// <summary>
	/// Three rows of seven lines each; seven is as many columns as MAX_CHARA.
	/// </summary>
	public string[,] BattleSrifu = new string[,]
		{
			{
				"適応力の高さにもまくら投げにも負けません！",
				"容赦しないんだからね～!\nいっくよ～!!",
				"相手にとって不足なし。",
				"あんた結構やるみたいだけど\nあたし強いよ?",
				"私が勝ったら\n先生に見つかる前に寝ましょうね～",
				"真剣勝負だよーっ!\nでも手加減してね?",
				"よくぞここまで来た!\nわらわが相手じゃ!",
			},
			{
				"手加減しません！\n勝負です！！",
				"今度のあたしはそう簡単には\nやられないんだからね!!",
				"お互い本気。\n負けない。",
				"もう手加減しないから!\n本気で行くよ!",
				"こうなったらヤケです!\n朝までまくら投げしますよ!!",
				"ここからは本気だよーっ!\nななひは負けないもん!!",
				"わらわの辞書に『敗北』の二文字は載っておらぬ!\nかかってくるがよい!!",
			},
			{
				"ちょっ!?ちょっと\n容赦なさすぎるんじゃないですか!?",
				"も～!怒ったぞー!!\n覚悟しろー!!!",
				"ほんとにやる?\nやるなら負けない",
				"いい加減にして!\nアンタに負けるあたしじゃない!!",
				"私も本気で行きます!\n全力で来てください!!",
				"もう手加減いらないよ!\n本気のななひに勝てるかな?",
				"わらわもついに本気の本気を\n出す時が来たようじゃな・・・",
			},
		};

	/// <summary>
	/// These profile tables are indexed by character number 0 to 6, in the same order as the
	/// CharaAnimeName members before num.
	/// </summary>
	public static string[] CharaName = new string[] 
	{
		"星野ゆめこ",
		"善愛こはる",
		"東ヶ浜みなと",
		"育美てんか",
		"霜月ふみか",
		"朝元ななひ",
		"神楽坂いざな",
	};

	public static string[] Birthday = new string[]
	{
		"?月?日",
		"3月20日",
		"7月20日",
		"10月10日",
		"11月3日",
		"1月1日",
		"12月23日"
	};

	public static string[] Height = new string[]
	{
		"1??cm",
		"148cm",
		"150cm",
		"152cm",
		"156cm",
		"158cm",
		"168cm"
	};

	public static string[] Weight = new string[]
	{
		"??kg",
		"45kg",
		"43kg",
		"40kg",
		"45kg",
		"46kg",
		"53kg"
	};
	
	public static string[] detail = new string[]
	{
		"クラスの転校生\nポテンシャルが高く\nメンバーに馴染むのが\n異様に早い 親が転勤族",
		"お菓子大好きな\nウルトララッキーガール\nラッキーで全て片付ける",
		"マイペースな性格で\n旅が趣味\n土産の趣味が変",
		"身体能力の高い\nツンデレ娘\n特技は回し蹴り",
		"成績優秀で面倒見が良い\nクラスの頼れる委員長\n変顔の破壊力が凄まじい",
		"フレンドリーな性格\n可愛いものが好きで頭に\n付けているリボンが目印",
		"どこかずれてるお嬢様\nすぐ人を信じるため\nいつもいじられキャラ",
	};

	/// <summary>
	/// Indexed like ReleasePoint: entries 0 to 5 and 7 to 12 list the same six sets twice, with
	/// playerAnime at index 6 between them.
	/// </summary>
	public animeBase.CharaAnimeName[] charaReleaseName = 
	{
		animeBase.CharaAnimeName.koharuAnime,
		animeBase.CharaAnimeName.minatoAnime,
		animeBase.CharaAnimeName.tenkaAnime,
		animeBase.CharaAnimeName.humikaAnime,
		animeBase.CharaAnimeName.nanahiAnime,
		animeBase.CharaAnimeName.izanaAnime,
		animeBase.CharaAnimeName.playerAnime,

		animeBase.CharaAnimeName.koharuAnime,
		animeBase.CharaAnimeName.minatoAnime,
		animeBase.CharaAnimeName.tenkaAnime,
		animeBase.CharaAnimeName.humikaAnime,
		animeBase.CharaAnimeName.nanahiAnime,
		animeBase.CharaAnimeName.izanaAnime,
		//衣装
		
	};
	
	//仕様上　0が解放されてない　1以上が解放&装備有り　
	public int[] charaRelease = new int[MAX_CHARA];

	/// <summary>
	/// Counts thresholds reached from the start and stops at the first miss, so the result is 0 to
	/// 13. Example: 4500 points passes 200, 1000, 2000, 3000 and 4000, fails 5000, and returns 4. A
	/// negative total returns 0.
	/// </summary>
	public int getNowLv(int point)
	{
		int lv = 0;
		for(int i = 0; i < ReleasePoint.Length; i++)
		{
			if(point >= ReleasePoint[i])
			{
				lv ++;
			}else
			{
				break;
			}
		}
		if(lv >= ReleasePoint.Length)
		{
			lv = ReleasePoint.Length;
		}
		return lv;
	}
	
	/// <summary>
	/// Returns the points still missing for the threshold at index lv, which is the one after level
	/// lv, and returns 0 once lv reaches 13. Example: point 4500 with lv 4 gives 5000 - 4500 = 500.
	/// lv must not be negative.
	/// </summary>
	public int getNextPoint(int point, int lv)
	{
		if(lv >= ReleasePoint.Length)
		{
			return 0;
		}
		return ReleasePoint[lv] - point;
	}

	/// <summary>
	/// Slot 0 is always 1. Each level from 1 to 6 sets the next slot to 1, and levels 7 to 13 then
	/// raise slots 0 to 6 to 2 in turn. Example: level 8 sets all seven slots to 1, then raises
	/// slots 0 and 1 to 2. Level 0 or below unlocks only slot 0.
	/// </summary>
	public void UpdateRelease(int level)
	{
		// A fresh array discards the result of any earlier call, so passing a lower level also
		// removes unlocks.
		charaRelease = new int[MAX_CHARA];
		charaRelease[0] = 1;
		if(level <= 0)
		{
			return;
		}
		charaRelease[1] = 1;
		if(level <= 1)
		{
			return;
		}
		charaRelease[2] = 1;
		if(level <= 2)
		{
			return;
		}
		charaRelease[3] = 1;
		if(level <= 3)
		{
			return;
		}
		charaRelease[4] = 1;
		if(level <= 4)
		{
			return;
		}
		charaRelease[5] = 1;
		if(level <= 5)
		{
			return;
		}
		charaRelease[6] = 1;
		if(level <= 6)
		{
			return;
		}
		charaRelease[0] = 2;
		if(level <= 7)
		{
			return;
		}
		charaRelease[1] = 2;
		if(level <= 8)
		{
			return;
		}
		charaRelease[2] = 2;
		if(level <= 9)
		{
			return;
		}
		charaRelease[3] = 2;
		if(level <= 10)
		{
			return;
		}
		charaRelease[4] = 2;
		if(level <= 11)
		{
			return;
		}
		charaRelease[5] = 2;
		if(level <= 12)
		{
			return;
		}
		charaRelease[6] = 2;
		if(level <= 13)
		{
			return;
		}
	}

}
