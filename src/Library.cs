/*
 * Static helpers shared across the game: random numbers and names, a numbered debug log gate, time
 * scale and frame rate settings, flags set on ad and panel components, social share links, and
 * character-class tests on UTF-16 text. FirstBendOpen reads and bumps a counter in
 * SaveLoad.MySystemData and then saves everything, so SaveLoad must be initialized before it runs.
 * Each share method builds its text with defComment, URL-escapes it where needed and hands the
 * final address to openWebSite.
 */
using System;
using UnityEngine;

public class Library : MonoBehaviour
{
    public static bool DEBUG = false;
    public static bool DEBUG_LOG = false;
    public static bool DEBUG_LOG_LV2 = false;
    /// <summary>
    /// LogNumber prints only when DEBUG is true and the message number is at least this threshold;
    /// with 19, the level-3 calls made by SaveLoad print nothing.
    /// </summary>
    public static int DEBUG_LOG_NUMBER = 19;
    public static bool AD_Release = false;
    /// <summary>
    /// Evaluates to 14400, which is four hours if read as seconds.
    /// </summary>
    public const int pushTimer = 60 * 60 * 4;

    /// <summary>
    /// Appended to every defComment message and used as the shared page in openFaceBock.
    /// </summary>
    public static string WEB_URL = "http://game.example/oyasumiProject/makura/makura.html";

    public static string ANDROID_URL = "http://goo.gl/qjXIWE";
    public static string IPHONE_URL = "http://goo.gl/cIU95Z";

    /// <summary>
    /// Static and only ever set to true here, so FirstBendOpen does its counting once per process.
    /// </summary>
    public static bool FirstOpenOk = false;

    /// <summary>
    /// Pool for getRandomName; one entry appears twice, which doubles its chance of being picked.
    /// </summary>
    public static string[] RandamName = new string[]{ "ゆめこ" ,
    "こはる",
"みなと",
"てんか",
"ななひ",
"ふみか",
"いざな",
"かわうそ",
"まくら"   ,
"まくらなげ",
"ほのか",
"えりな",
"さおり",
"めぐみ",
"ひなた",
"ゆかり",
"さつき",
"ゆりか",
"みすみ",
"あゆみ",
"さくら",
"ひとみ",
"なるみ",
"ともよ",
"みどり",
"なつみ",
"まりあ",
"まりな",
"ももこ",
"かなこ",
"れんか",
"かれん",
"はやこ",
"こころ",
"かんな",
"あおい",
"ゆずき",
"いろは",
"ひかり",
"かのん",
"ここな",
"はるか",
"すみれ",
"あいり",
"しずく",
"ゆうな",
"みさき",
"しおり",
"さやか",
"かすみ",
"ゆきな",
"しおん",
"みずき",
"くるみ",
"このは",
"あきな",
"ありす",
"ありさ",
"かなで",
"みつき",
"さつき",
"あやか",};

    /// <summary>
    /// Unity's int Range excludes max, so getRandomInt(0, 4) yields 0 to 3.
    /// </summary>
    public static int getRandomInt(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }
    /// <summary>
    /// Unlike the int overload, the float Range can return max itself.
    /// </summary>
    public static float getRandomFloat(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    public static void LogError(string text)
    {
        if (DEBUG_LOG)
        {
        }
    }
    public static void LogNumber(string text, int number)
    {
        if (!DEBUG)
        {
            return;
        }
        if (DEBUG_LOG_NUMBER <= number)
        {
            string msg = "DEBUG@@@@@@@@@@@@@@@@@@@@" + text;
            Debug.Log(msg);
            // Only the bare text goes into DebugTitle.Log, without the prefix and with no
            // separator between messages.
            DebugTitle.Log += text;
        }
    }

    public static void timeScaleChange(float timeScale)
    {
        {
            // Writes only on a change, so repeated calls with the same scale leave Time.timeScale
            // alone.
            if (Time.timeScale != timeScale)
            {
                Time.timeScale = timeScale;
            }
        }
    }

    public static void settargetFrameRate()
    {
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Opens the bead panel on every third title visit once three have been counted. The counter is
    /// read before it is incremented, so it holds the number of earlier visits: with 3, 6 or 9 the
    /// panel opens; with 4 or 5 it does not. The counter is then bumped and all data saved.
    /// </summary>
    public static void FirstBendOpen()
    {
        if (FirstOpenOk)
        {
            return;
        }
        FirstOpenOk = true;
        int bendOpenNum = SaveLoad.MySystemData.getPlayTitleNum();
        // Excludes the first visits, since 0 would otherwise pass the % 3 check.
        if (bendOpenNum >= 3)
        {
            if (SaveLoad.MySystemData.getPlayTitleNum() % 3 == 0)
            {
                BeadSDKDemo.BeadOpen = true;
            }
        }
        SaveLoad.MySystemData.addPlayTitleNum();
        SaveLoad.SaveAll();
    }
    public static bool ResultBendOpen()
    {
        BeadSDKDemo.BeadOpen = true;
        return false;
    }

    public static void BeandCloseOnOff(bool flag)
    {
        BeadSDKDemo.BeadCloseOk = flag;
    }

    public static void OpenAppcIcon()
    {
		appCPlayer.OpenMoveIconTopFlag = true;
    }
    public static void OpenGameFeatIcon()
	{
		GameFeatObserver.openTopIcon = true;
	}

	public static void AppCGo()
	{
		appCPlayer.OpenApcFlag = true;
	}
    public static void GameFeatGo()
    {
        openWebSite(WEB_URL);
    }
    public static void PagGo()
    {
        // The flag is raised before the scene load, so the ad component can see it while "pag"
        // loads.
        AdfurikunUtility.closeAdfuri = true;
        Application.LoadLevel("pag");
    }

    public static void openFaceBock(GameObject obj)
    {
        string siteUrl = WEB_URL;

        // WEB_URL goes into the u parameter without escaping.
        openWebSite("http://www.facebook.com/sharer/sharer.php?u=" + siteUrl);
    }

    public static void openTwitter(GameObject obj,int score,int destroy,int rank)
    {
        // defComment uses only the first non-negative value among score, destroy and rank, so a
        // score of 0 or more hides the other two.
        string comment = defComment(true, score, destroy, rank);
        openWebSite("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(comment));
    }

    public static void openLine()
    {
        // All -1 means no result phrase; false leaves out the hashtags.
        string comment = defComment(false, -1, -1, -1);
        comment = WWW.EscapeURL(comment);
        openWebSite("http://line.me/R/msg/text/?" + comment);
    }
    public static void openReview()
    {
        string url = string.Empty;
        openWebSite(url);
    }

    /// <summary>
    /// Picks one of four fixed lines (Range(0, 4) gives 0 to 3), appends at most one result phrase,
    /// then WEB_URL, then hashtags when tw is true. For example, tw true and score 1200 gives the
    /// chosen line, the score phrase with 1200, the address and the tags.
    /// </summary>
    private static string defComment(bool tw = true,int score = -1, int destroy = -1, int ranking = -1)
    {
        string s = string.Empty;
        int rand = UnityEngine.Random.Range(0, 4);

        switch(rand)
            {
        case 0:
            s = "スマートフォンゲーム おやすみProject  ～対戦まくらなゲー！～";
            break;
        case 1:
            s = "かわいくてよく動く女の子がまくらを投げあう、常識を覆す対戦まくらなゲー！";
            break;
        case 2:
            s = "簡単操作でまくらをぶんなげる！めちゃおもしろい！";
            break;
        case 3:
            s = "簡単操作で本格対戦!ポイントためてキャラクターゲット☆";
            break;
        }

        // -1 means absent; 0 still counts because the test is > -1.
        if (score > -1)
        {
            s = s + "スコア"+ score + "点獲得！";
        }
        else if (destroy > -1)
        {
            s = s + "エンドレス" + destroy + "人抜き！";
        }else if (ranking > -1)
        {
            s = s + "ランキング" + ranking + "位！";
        }

        s += WEB_URL;
        if (tw)
        {
            s += " #おやすみproject #サンプルスタジオ ";
        }


        return s;
    }

    public static void openWebSite(string url)
    {
        // Only systems whose OS string lacks "Android" reach Application.OpenURL.
        if (SystemInfo.operatingSystem.Contains("Android"))
        {
        }
        else
        {
            Application.OpenURL(url);
        }
    }

    public static string getRandomName()
    {
        // The exclusive upper bound keeps the index within 0 to Length - 1.
        return RandamName[UnityEngine.Random.Range(0, RandamName.Length)];
    }

    /// <summary>
    /// Tests the UTF-16 unit at index; an index outside the string throws. A high surrogate is
    /// judged together with the next unit: 0xD840 to 0xD868 with any low surrogate, or 0xD869 with
    /// 0xDC00 to 0xDEDF, which together cover U+20000 to U+2A6DF (CJK Extension B).
    /// </summary>
    public static bool IsKanji(string s, int index)
    {
        var c = s[index];

        if (Char.IsHighSurrogate(c))
        {
            // A high surrogate in the last position has no partner and counts as false.
            if (s.Length - 1 <= index)
            {
                return false;
            }
            var low = s[index + 1];

            return (0xD840 <= c && c < 0xD869 && Char.IsLowSurrogate(low))
                || (c == 0xD869 && 0xDC00 <= low && low <= 0xDEDF);
        }

        // BMP ranges: unified ideographs U+4E00 to U+9FCF, compatibility ideographs U+F900 to
        // U+FAFF and Extension A U+3400 to U+4DBF.
        return (0x4E00 <= c && c <= 0x9FCF)
            || (0xF900 <= c && c <= 0xFAFF)
            || (0x3400 <= c && c <= 0x4DBF);
    }

    public static bool IsHiragana(char c)
    {
        // U+30FC and U+30A0 lie in the katakana block too, so those characters test true for both
        // kinds.
        return (0x3041 <= c && c <= 0x309F)
            || (c == 0x30FC || c == 0x30A0);
    }

    public static bool IsKatakana(char c)
    {
        // Covers the katakana block, phonetic extensions, the sound marks U+3099 to U+309C (also
        // inside the hiragana range) and halfwidth forms U+FF65 to U+FF9F.
        return (0x30A0 <= c && c <= 0x30FF)
            || (0x31F0 <= c && c <= 0x31FF)
            || (0x3099 <= c && c <= 0x309C)
            || (0xFF65 <= c && c <= 0xFF9F);
    }

    public static bool IsAsciiDigit(char c)
    {
        return '0' <= c && c <= '9';
    }

    public static bool IsFullwidthDigit(char c)
    {
        return (0xFF10 <= c && c <= 0xFF19);
    }

    /// <summary>
    /// Upper and lower case, both ASCII and full-width.
    /// </summary>
    public static bool IsLatinLetter(char c)
    {
        return (('A' <= c && c <= 'Z')
             || (0xFF21 <= c && c <= 0xFF3A)
             || ('a' <= c && c <= 'z')
             || (0xFF41 <= c && c <= 0xFF5A));
    }

    /// <summary>
    /// Truncates toward zero at iDigits decimals: 1.239 with 2 gives floor(123.9) = 123, so 1.23;
    /// -1.239 gives ceil(-123.9) = -123, so -1.23. A negative iDigits works on tens: 1234 with -1
    /// gives 1230.
    /// </summary>
    public static double ToRoundDown(double dValue, int iDigits)
    {
        double dCoef = System.Math.Pow(10, iDigits);

        return dValue > 0 ?
            System.Math.Floor(dValue * dCoef) / dCoef :
            System.Math.Ceiling(dValue * dCoef) / dCoef;
    }

	/// <summary>
	/// True when any bit of checkBit is set in BaseBit; used with SaveLoad's CLEAR_BIT flags, e.g.
	/// base 5 (1|4) with check 2 gives false.
	/// </summary>
	public static bool bitOk(int BaseBit, int checkBit){
		if ((BaseBit&checkBit) >= 1) {
			return true;
		
		}
		return false;
	}

	public static int addBit(int BaseBit, int addBit){
		// OR is idempotent, so adding a bit twice changes nothing; adding 2 to 5 gives 7.
		BaseBit |= addBit;
		return BaseBit;
	}
}
