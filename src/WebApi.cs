/*
 * Talks to a ranking server by HTTP POST with a Basic Authorization header, and stores the results
 * in SaveLoad.MySystemData. RankingUpdate is the entry point. With no stored ID it runs
 * FirstCreate, which registers the player and, on success, calls RankingUpdate again. With an ID
 * it runs RankingUpdateService, which posts the scores, stores the returned rank and calls
 * RankingGetter to fetch the top list and the list around the player. A reply of -1 at either
 * posting step sends the chain back to FirstCreate. b_LoadOk is cleared at the start of these
 * steps and set only when RankingGetterService or getVarsion runs to its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class WebApi : MonoBehaviour
{
	/// <summary>
	/// These keys are sent as form fields and are also read back from each JSON row in
	/// rankDataSetting, so renaming one affects both the request and the parse.
	/// </summary>
	private const string MaxKill_path = "MaxKill";
	private const string HighScore_path = "HighScore";
	private const string Id_path = "Id";
	private const string Name_path = "Name";
	private const string Chara_path = "Chara";

	private bool b_LoadOk;

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static WebApi main;

	void Awake()
	{
		main = this;
	}



	IEnumerator FirstCreate()
	{
		b_LoadOk = false;

		//データベース登録用URL
		string url = "http://game-server.example/kaihatu/makura/Makura_idCreate.php";
		url = "http://game-server.example/kaihatu/makuraWEB/Makura_idCreate.php";
		
		Library.LogNumber("FirstCreate 1 ",20);
		
		//サーバー上のPHPプログラムに渡す変数はこのフォームにセット
		WWWForm form = new WWWForm();
		Library.LogNumber("FirstCreate 1 ",20);
		//データベースの各カラムに挿入するデータをセット
		form.AddField(Chara_path, string.Empty + SaveLoad.MySystemData.getNowChara());
		form.AddField(Name_path, SaveLoad.MySystemData.getMyname());
		form.AddField(HighScore_path, SaveLoad.MySystemData.getHighScore());
		form.AddField(MaxKill_path, SaveLoad.MySystemData.getHighScoreEndless());
		
		Library.LogNumber("FirstCreate 2 ",20);

		byte[] rawData = form.data;

		WWW www = new WWW(url, rawData, getPassHeader());
		
		Library.LogNumber("FirstCreate 2-1 ",20);
		
		// Yielding the WWW object suspends the coroutine until the request completes or fails.
		yield return www;
		
		Library.LogNumber("FirstCreate 2-2 ",20);
		
		//処理がうまくいったかどうか確認
		try {
			// A null object or any transport error ends the coroutine quietly: no ID is stored,
			// nothing retries, and b_LoadOk stays false.
			if (www == null)
			{
				Library.LogNumber("FirstCreate 2-3 ",20);
				yield break;
			}
			if (www.error != null)
			{
				Library.LogNumber("www.error "+www.error,20);
				yield break;
			}

			Library.LogNumber("FirstCreate 3 ",20);
			string get_text = Encoding.GetEncoding("utf-8").GetString(www.bytes);	//エンコード誤り防止
			Library.LogNumber("get_text"+get_text,20);
			// The reply must be a bare integer. A value of -1 is handled as failure, and any other
			// number becomes the player ID. Non-numeric text makes int.Parse throw, and the catch
			// below absorbs it.
			if (int.Parse(get_text) == -1)
			{
				// A fresh FirstCreate is started here, so registration repeats for as long as the
				// server keeps answering -1.
				Library.LogNumber("dame",20);
				//駄目だったら再取得
				StartCoroutine(FirstCreate());
			}
			else
			{
				Library.LogNumber("OK",20);
				//IDをコピー
				SaveLoad.MySystemData.setID(int.Parse(get_text));
				SaveLoad.SaveAll();
				
				// With an ID now saved, RankingUpdate takes its other branch and posts the scores.
				RankingUpdate();
			}
		} catch (Exception ex) {
			// Exceptions are swallowed and are logged only when Library.DEBUG is set.
			if (Library.DEBUG) {
				Debug.LogError((ex != null ? ex.Message : "<null>"));
				Library.LogNumber("ERR "+ex.Message,20);
			}
		}
	}
	//--------------------------------------
	public void RankingUpdate () {
		b_LoadOk = false;
		//前回の状態からプレイしていない場合
		if (SaveLoad.MySystemData.getID() == -1)
		{	
			//IDがなかった場合IDを取ってくる
			StartCoroutine (FirstCreate());
		}
		else
		{
			//ランキング用値を送る：スプラッシュ通過すると実行
			StartCoroutine (RankingUpdateService());
		}
	}

	//--------------------------------------
	IEnumerator RankingUpdateService()
	{
		b_LoadOk = false;
		//このサービスは、ゲームオーバー時ハイスコア更新後に自己ランキング更新用
		Library.LogNumber("RankingUpdateService",10);
		string url = "http://game-server.example/kaihatu/makura/Makura_postRanking.php";
		url = "http://game-server.example/kaihatu/makuraWEB/Makura_postRanking.php";
		
		WWWForm form = new WWWForm();
		form.AddField(Chara_path, string.Empty + SaveLoad.MySystemData.getNowChara());
		form.AddField(Name_path, SaveLoad.MySystemData.getMyname());
		form.AddField(Id_path, SaveLoad.MySystemData.getID());
		form.AddField(HighScore_path, SaveLoad.MySystemData.getHighScore());
		form.AddField(MaxKill_path, SaveLoad.MySystemData.getHighScoreEndless());
		
		byte[] rawData = form.data;
		
		WWW www = new WWW(url, rawData, getPassHeader());
		
		yield return www;
		
		//処理がうまくいったかどうか確認
		try {
			if (www == null)
			{
				yield break;
			}
			if (www.error != null)
			{
				yield break;
			}

			// A reply of -1 makes the code below start FirstCreate and mark the stored ID as
			// missing. Any other number is taken as the player's rank.
			string get_text = Encoding.GetEncoding("utf-8").GetString(www.bytes);	//エンコード誤り防止
			
			//特にリザルト表示はないので、-1かどうか判定して-1だったらIDを検索し直す
			if (int.Parse(get_text) == -1)
			{
				//データが取れてない場合の処理
				StartCoroutine(FirstCreate());

				//IDの削除
				SaveLoad.MySystemData.setID(-1);
			}
			else
			{
				int rank = int.Parse(get_text);
				//記録したランキングの保存
				SaveLoad.MySystemData.setRank(rank);
				// The rank is saved before RankingGetter runs because RankingGetterService reads
				// it back through getRanking to number the list around the player.
				SaveLoad.SaveAll();

				//ランキング情報の取得を開始
				RankingGetter();
			}
		} catch (Exception ex) {
			if (Library.DEBUG) {
				Debug.LogError((ex != null ? ex.Message : "<null>"));
			}
		}
	}
	//--------------------------------------
	private void RankingGetter()
	{
		// Reads the ID slot directly, and treats any value of -1 or below as missing, which
		// restarts registration.
		if (SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_ID] <= -1 ) {
			StartCoroutine(FirstCreate());
		}
		else
		{
			StartCoroutine(RankingGetterService());
		}
	}
	//--------------------------------------
	//ランキング情報の取得ルートサービス
	IEnumerator RankingGetterService()
	{
		Library.LogNumber("RankingGetterService",20);
		//Web上から上位30位までのランキングを取得し、結果を配列に格納
		string url = "http://game-server.example/kaihatu/makura/Makura_getRanking.php";
		url = "http://game-server.example/kaihatu/makuraWEB/Makura_getRanking.php";

		//送るデータはidのみ
		WWWForm form = new WWWForm();
		
		// Both ranking requests send only the ID under the lowercase key id, and the second
		// request reuses this same body.
		form.AddField("id", SaveLoad.MySystemData.getID());
		byte[] rawData = form.data;

		WWW www = new WWW(url, rawData, getPassHeader());
		
		yield return www;
		
		//処理がうまくいったかどうか確認
		try {
			Library.LogNumber("RankingGetterService2",20);
			if (www == null)
			{
				Library.LogNumber("RankingGetterService2-1",20);
				yield break;
			}
			if (www.error != null)
			{
				Library.LogNumber("RankingGetterService2-2"+www.error,20);
				yield break;
			}
			
			Library.LogNumber("RankingGetterService3",20);

			string get_text = Encoding.GetEncoding("utf-8").GetString(www.bytes);	//エンコード誤り防止
			
			Library.LogNumber("RankingGetterService4",20);
			//Listを取得
			var jsonList = MiniJSON.Json.Deserialize(www.text) as IList;
			//Listが空ならそのまま抜ける
			if (jsonList == null)
				yield break;

			//Rankingデータのリストを作成
			var rankingData = new List<SaveSystemData.RANKING>();
			// Rows are numbered in arrival order, so the first row gets rank 1, the second rank 2,
			// and so on.
			var index = 0;
			//jsonを解析して、格納
			foreach(IDictionary param in jsonList) {
				// If any row has a field that is missing or not a numeric string, parsing throws,
				// and the catch below drops the whole top list. The method then still goes on to
				// the second request.
				var data = this.rankDataSetting(param);
				data.rank = index + 1;
				rankingData.Add(data);
				index++;
			}

			// The stored array always has exactly MAX_TOP_RANKING slots: rows beyond that are
			// dropped, and unfilled slots keep the rankDataInit placeholder.
			SaveSystemData.RANKING[] ranking = new SaveSystemData.RANKING[GameConst.MAX_TOP_RANKING];
			for (int i = 0; i < GameConst.MAX_TOP_RANKING; i++) {
				ranking[i] = rankDataInit();
			}
			for (int i = 0; i < GameConst.MAX_TOP_RANKING; i++) {
				if (i >= rankingData.Count) {
					break;
				}
				ranking[i] = rankingData[i];
			}
			//ここでランキングのデータを格納しておく
			SaveLoad.MySystemData.setTopRanking(ranking);
			// Reached only when the top list parsed without an exception.
			SaveLoad.MySystemData.setFirstLoad(1);
		} catch (Exception ex) {
			if (Library.DEBUG) {
				Library.LogNumber("RankingGetterService err "+ex.Message,20);
				Debug.LogError((ex != null ? ex.Message : "<null>"));
			}
		}


		url = "http://game-server.example/kaihatu/makura/Makura_getRankingMy.php";
		url = "http://game-server.example/kaihatu/makuraWEB/Makura_getRankingMy.php";
		
		
		// A null reply, a transport error or JSON that isn't a list ends the coroutine early in
		// either request, leaving b_LoadOk false.
		www = new WWW(url, rawData, getPassHeader());
		
		yield return www;
		try {
			if (www == null)
			{
				yield break;
			}
			if (www.error != null)
			{
				yield break;
			}
			
			string get_text = Encoding.GetEncoding("utf-8").GetString(www.bytes);//エンコード誤り防止
			
			//Listを取得
			var jsonList = MiniJSON.Json.Deserialize(www.text) as IList;
			if (jsonList == null)
				yield break;

			//Rankingデータのリストを作成
			var rankingData = new List<SaveSystemData.RANKING>();
			
			var index = 0;
			
			// Stays 0 if the player's ID is not among the rows, in which case the first row takes
			// the player's own rank.
			var myrankIndex = 0;
			
			foreach(IDictionary param in jsonList) {
				var data = this.rankDataSetting(param);
				data.rank = index + 1;
				if(SaveLoad.MySystemData.getID() == data.id)
				{
					myrankIndex = index;
				}
				rankingData.Add(data);
				index++;
			}
			for (int i = 0; i < rankingData.Count; i++) {
				// Ranks are renumbered relative to the player. For example, with the player at
				// index 2 and a stored rank of 15, index 0 gets 13 and index 4 gets 17.
				rankingData[i].rank = i - myrankIndex + SaveLoad.MySystemData.getRanking ();
			}
			
			// Padded or truncated to MAX_RANKING_MY slots in the same way as the top list.
			SaveSystemData.RANKING[] ranking = new SaveSystemData.RANKING[GameConst.MAX_RANKING_MY];
			
			for (int i = 0; i < GameConst.MAX_RANKING_MY; i++) {
				ranking[i] = rankDataInit();
			}
			for (int i = 0; i < GameConst.MAX_RANKING_MY; i++) {
				if (i >= rankingData.Count) {
					break;
				}
				ranking[i] = rankingData[i];
			}
			//ここでランキングのデータを格納しておく
			SaveLoad.MySystemData.setMyRanking(ranking);
			SaveLoad.SaveAll();

			//これでランキング情報が取得できたはず
		} catch (Exception ex) {
			if (Library.DEBUG) {
				Debug.LogError((ex != null ? ex.Message : "<null>"));
			}
		}

		// Also reached when either parse block threw, because the catches let execution continue.
		b_LoadOk = true;
	}
	//--------------------------------------
	private SaveSystemData.RANKING rankDataSetting(IDictionary param)
	{
		//設定
		var rankData = new SaveSystemData.RANKING();
		
		var Id = (string)param[Id_path];
		// Every field is expected as a JSON string. The cast throws for any other type, and Parse
		// throws on non-numeric text.
		rankData.id = long.Parse(Id);
		
		var name = (string)param[Name_path];
		rankData.name = name;
		
		var chara = (string)param[Chara_path];
		rankData.chara = int.Parse(chara);
		
		var highscore = (string)param[HighScore_path];
		rankData.HighScore = int.Parse(highscore);
		
		var maxkill = (string)param[MaxKill_path];
		rankData.MaxKill = int.Parse(maxkill);
		
		return rankData;
	}
	//--------------------------------------
	private SaveSystemData.RANKING rankDataInit()
	{
		//設定
		var rankData = new SaveSystemData.RANKING();
		
		// An id of -1 marks an empty slot.
		rankData.id	= -1;
		rankData.name = string.Empty;
		rankData.chara = 0;
		rankData.MaxKill = 0;
		rankData.rank = 0;
		rankData.HighScore = 0;
		return rankData;
	}


	//--------------------------------------
	public IEnumerator getVarsion()
	{
		b_LoadOk = false;
		string url = "http://game-server.example/kaihatu/makura/Makura_VarSend.php";
		url = "http://game-server.example/kaihatu/makuraWEB/Makura_VarSend.php";
		
		// The request carries a two-byte body and no form fields.
		byte[] rawData = new byte[2];
		WWW www = new WWW(url, rawData, getPassHeader());
		
		// Cleared before waiting, so after a failed or unparsable reply the value stays 0 in
		// memory. It is saved only on success.
		SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_KIND.KIND_SAVER_VAR] = 0;
		yield return www;
		
		//処理がうまくいったかどうか確認
		try {
			if (www == null)
			{
				yield break;
			}
			if (www.error != null)
			{
				yield break;
			}
			
			string get_text = Encoding.GetEncoding("utf-8").GetString(www.bytes);	//エンコード誤り防止
			Library.LogNumber("get_text "+get_text,3);
			SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_KIND.KIND_SAVER_VAR] = int.Parse(get_text);
			SaveLoad.SaveAll();
		} catch (Exception ex) {
			if (Library.DEBUG) {
				Debug.LogError((ex != null ? ex.Message : "<null>"));
			}
		}
		b_LoadOk = true;
	}
	//--------------------------------------
	public bool getLoadOk()
	{
		return b_LoadOk;
	}
	//--------------------------------------
	private Dictionary<string, string> getPassHeader()
	{
		var headers = new Dictionary<string, string>();

		// Uses the standard HTTP Basic scheme: "Basic " followed by the Base64 of the ASCII
		// user:password pair. A new dictionary is built for every request.
		var credentials =  System.Convert.ToBase64String(Encoding.ASCII.GetBytes("YOUR_BASIC_AUTH_USER:"+"YOUR_BASIC_AUTH_PASSWORD" ));

		headers["Authorization"] = "Basic " + credentials;

		return headers;
	}
}
