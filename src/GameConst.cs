/*
 * Holds the game's tuning values as compile-time constants plus the DEAD_VOICES word list; the
 * class derives from MonoBehaviour but has no instance members.
 */
using UnityEngine;

public class GameConst : MonoBehaviour
{
	#region Def_Data

	/// <summary>
	/// Player and enemy positions mirror each other about x 0: -520 and 520 in play, -950 and 950
	/// as starting points.
	/// </summary>
	public const float PLAYER_X_POINT = -520f;
	public const float PLAYER_Y_POINT = -325f;
	
	public const float ENEMY_X_POINT = 520;
	public const float ENEMY_X_POINT_FIRST = 950f;
	
	public const float PLATYER_X_POINT_FIRST = -950f;
	

	/// <summary>
	/// C# copies const values into the calling code at compile time, so a change here takes effect
	/// only where callers are rebuilt.
	/// </summary>
	public const float MAX_STAGE_TIMER = 99f;
	
	/// <summary>
	/// MAX_SHOT (30) and ShotMax (40) below are separate constants with different values, so each
	/// caller depends on which one it reads.
	/// </summary>
	public const int MAX_SHOT = 30;		//最大ショットオブジェクトの数
	public const int MAX_ITEM = 5;		//最大アイテムの数
	
	public const int ITEM_ENEMY_HIT_PAR = 10;	
	public const int ITEM_PLAYER_HIT_PAR = 20;	
	public const int ITEM_MAKURA_HIT_PAR = 6;	

	public const int MAX_ENEMY = 60;	//最大の敵の湧き
	public const float STAGE_SIZE = 640f;	//敵の外の視野角
	
	public const float LOSE_POINT = +160f;
	
	public const float DEAD_POINT = -300f;

	//アイテム出るのはこの値させん行くと必ず出る
	public const float SP_POINT = 21500f;
	
	public const float FIRST_POINT = 100f;			//敵出だし
	public const float BASE_POINT = 320f;	//PlayerからはじめてEnemyが出る位置の中心

	public const float INTERVAL_POINT = 30f			//その距離からEnemyが出現する位置幅
		;	
	
	public const float KAMAE_POINT = 150;
	
	public const float GROUND_Y = 515f;
	public const float GROUND_RESURT_Y = 280f;

	public const int MAX_KAMAE_NUM = 30;	//最大値もガード崩し可能


	public const float ATTACK_WAIT = 0.3f;

	//エフェクト再生時の1秒間に増減する値
	public const float WHIT_ALPHE = 0.5f;

	/// <summary>
	/// Against maxSP 1, the increments below take 50 steps at 0.02, 25 at 0.04, 100 at 0.01 and 10
	/// at 0.1 to reach it.
	/// </summary>
	public const float maxSP = 1f;

	public const float ENEMY_ATTACK_SP_UP = 0.02f;

	public const float DAMAGE_SP_UP = 0.04f;

	public const float ENEMY_MAKURA_SP = 0.01f;

	public const float ITEM_SP_UP = 0.1f;



	/// <summary>
	/// This is a static, mutable array rather than a const, so code can change its entries at run
	/// time; the entries are short kana strings.
	/// </summary>
	public static string[] DEAD_VOICES = {
"あうっ",
"あーめん",
"あかん",
"あばよっ",
"あべしぃ",
"いぎぃい",
"いげげぇ",
"いてぇー",
"いくぜっ",
"いぃどきょ",
"うぐっ",
"うわらは",
"うぎゃあ",
"うぼぁ",
"うんぽぅ",
"えべっ",
"えぽあ",
"えひゃい",
"えんまぁ",
"えれきっ",
"おうのう",
"おのれ",
"おぼああ",
"おげぇえ",
"おゆるし",
"かんべん",
"かんべぇ",
"がふっ",
"がっきー",
"がぁぁぁ",
"きるみー",
"きぇぇぇ",
"きいたぜ",
"きさまは",
"ぎゃああ",
"くまーっ",
"ぐふっ",
"ぐぎぎぎ",
"くっそー",
"ぐわぁぁ",
"けぇぇい",
"げげげぇ",
"けびぃ",
"けふぃあ",
"けんごぉ",
"こっぷ",
"こうほお",
"こて",
"こじろぉ",
"ころされ",
"さらば",
"さっかぁ",
"さもはん",
"さらだ",
"さぃたま",
"しぬぅ",
"しにたわ",
"しけい",
"しんだ",
"じぅべぇ",
"するめ",
"すげぇえ",
"すぅぷ",
"すたばぁ",
"すちるっ",
"せがぁる",
"せっぷく",
"せぇぇい",
"せった",
"せんべい",
"そると",
"そこだ",
"そんなあ",
"そりゃ",
"そぅめん",
"たすけて",
"たらこ",
"たかり",
"たらちゃ",
"たわば",
"ちぎれる",



"ちょんぱ",
"ちるど",
"ちゃーん",
"ちっぷ",
"つるべ",
"つんどら",
"つんでれ",
"つえええ",
"つべたぃ",
"であえぇ",
"てらにあ",
"てれびぃ",
"てめっぷ",
"てやんで",
"とらえぃ",
"どう",
"とんちん",
"とろろ",
"とんぼ",
"なんだと",
"なにやつ",
"なんじゃ",
"なんと",
"なむあみ",
"にとろ",
"にんにん",
"にんじゃ",
"にげろ",
"にんにく",
"ぬぬぬぅ",
"ぬるぬる",
"ぬーどる",
"ぬぐっ",
"ぬわああ",
"ねたみ",
"ねぃまー",
"ねんごろ",
"ねえぇぇ",
"ねむい",
"のぶとら",
"のぶし",
"のべっ",
"のぶなが",
"のこっち",
"はわわっ",
"ばかな",
"はらきり",
"ばんざい",
"ばわっ",
"ひえええ",
"ひいぃぃ",
"ひときり",
"ひでぇぶ",
"ひかえぉ",
"ふざけろ",
"ふべら",
"ふげぇ",
"ふるふる",
"ふんっ",
"へろへろ",
"へぶぅん",
"ぺいっ",
"へんなの",
"へるにあ",
"ほほう",
"ほべぇ",
"ほご",
"ほげえぇ",
"ほんこん",
"まばらぁ",
"まんせー",
"まらりあ",
"まぎゃあ",
"まぬぬぬ",
"みなごろ",
"みんな",
"みく",
"みえん",
"みきった",
"むむねん",
"むさしぃ",
"むぐぐ",
"むぐああ",
"むうぅん",
"めると",
"めめしい",
"めだま",
"めぇーん",
"めっしっ",
"もぽあっ",
"もももん",
"もっか",
"もるるん",
"もげぇえ",
"ややや",
"やられた",
"やんきぃ",
"やるきか",
"やべぇえ",
"ゆるして",
"ゆべっぇ",
"ゆうやけ",
"ゆるさん",
"ゆぃがは",
"よろしく",
"よよよい",
"よぅよぅ",
"よぅと",
"よこやり",
"らんぼぅ",
"らぁぁぁ",
"らべんだ",
"らめぇー",
"らんらん",
"りぃちぃ",
"りりしい",
"りぎるど",
"りんぼぅ",
"りがらち",
"るぅべり",
"るべりあ",
"るぅず",
"るっくす",
"るぁああ",
"れんごく",
"れぇぇべ",
"れっちり",
"れごぉぉ",
"れんだ",
"ろこつ",
"ろぼろぼ",
"ろうそん",
"ろんか",
"ろいほぉ",
"わわわ",
"わたなべ",
"わらば",
"わっはは",
"わんわん",
"をぅをを",
"をした",
"をっか",
"をかし",
"をそどり",
"んー？",
"んまぁい",
"んべぇぇ",
"んったあ",
"んっくう"



};

	public const int EnchantSkillMax = 10;
	public const int CharacterMax = 15;

	

	//ゲーム画面系 -------------------------

	//攻撃のデータ	
	public const int ShotMax = 40;
	/// <summary>
	/// Separate from EffectConst.EffectMax, which sets the pool sizes that EffectManager builds.
	/// </summary>
	public const int EffectMax = 25;
	
	//プレイヤーキャラの最大
	public const int PLAYER_NUM = 6;
	

	/// <summary>
	/// The 640 by 960 size is portrait, height over width 1.5; STAGE_SIZE above equals the width.
	/// </summary>
	public const int ScreenSizeX = 640;
	public const int ScreenSizeY = 960;

	
	public const int Target_EnemyRangePush = 700;
	public const int Target_EnemyRange = 520;
	
	//吹き出しが出たり消えたりする値
	public const int Target_EnemyHukidasiRange = 400;
	
	
	//背景
	public const int BACK_GROUND_SORA_SIZE = 1026;
	public const int BACK_GROUND_SORA_SIZE_TITLE = 1535;
	/// <summary>
	/// BACK_GROUND_SIZE is exactly half of BACK_GROUND_SORA_SIZE: 513 against 1026.
	/// </summary>
	public const int BACK_GROUND_SIZE = 513;	



	public const float DEAD_TIME = 1f;
	public const int DEAD_ENEMY_BAI = 5000;

	
	public const float Max_GameTimer = 25f;

	/// <summary>
	/// MissAddTimer is the only negative one of these, -2.5, against +0.75 and +2, with
	/// Max_GameTimer at 25.
	/// </summary>
	public const float hitAddTimer = 0.75f;
	public const float deadAddTimer = 2f;
	public const float MissAddTimer = -2.5f;
	
	/// <summary>
	/// Both ranking sizes are 30.
	/// </summary>
	public const int MAX_TOP_RANKING = 30;
	public const int MAX_RANKING_MY = 30;

	/// <summary>
	/// PLAYER_KIND_MAX is 7 while PLAYER_NUM is 6; they are distinct limits.
	/// </summary>
	public const int MAX_DEAD_LINE = 46;
	public const int PLAYER_KIND_MAX = 7;		//敵の絵の種類の限界値
	
	
	
	
	/// <summary>
	/// BGM_FIRST and SE_FIRST share the value 70.
	/// </summary>
	public const int BGM_FIRST = 70;
	public const int SE_FIRST = 70;

	//最初の攻撃（飛んでく海鞭）の威力
	public const float MAKURA_HIT_POWER = 0f;



	//スコア計算関係
	public const int SCORE_MAKURA = 2;
	public const int SCORE_ENEMY_HIT = 4;
	public const int SCORE_ITEM = 5;

	public const float AD_OPENTIME = 1f;


	//戻し用
	//こわしたときのダメージ
	public const float ENEMY_ATTACK_DAMAGE = 1.2f;
	
	//ガードされた時に増える体力
	public const float ENEMY_ATTACK_HEAL =0.05f;
	/// <summary>
	/// The two heal values are 0.05 and 0.025, so the SP one is exactly half.
	/// </summary>
	public const float ENEMY_ATTACK_HEAL_SP = 0.025f;


	#endregion
	
}
