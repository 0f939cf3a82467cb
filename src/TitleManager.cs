using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Title scene controller: loads or creates the save, starts the title BGM, opens the title screen
/// and runs the title's characters (the seven that walk in, the difficulty menu's character and
/// the otter) and the help pictures. nextWindow goes on to the Game scene.
/// </summary>
public class TitleManager : MonoBehaviour {

	public static TitleManager main;

	/// <summary>
	/// Set by the first title of the run, and by every battle, so the once-per-run work in Start
	/// runs only when the title is the first scene after launch.
	/// </summary>
	public static bool firstOpen = false;

	//	タイトルのキャラ（animeBase付き）
	[SerializeField]
	private TitleCharaMove originalChara;
	//	難易度選択のキャラの場所
	[SerializeField]
	private Transform difficultyCharaBase;
	//	カワウソ
	[SerializeField]
	private TitleCharaMove originalKawauso;
	[SerializeField]
	private Transform kawausoBase;
	//	ヘルプのページ毎の絵
	[SerializeField]
	private GameObject[] helpObj;

	[SerializeField]
	private SoundBgm bgmObj;
	[SerializeField]
	private SoundManager seObj;

	/// <summary>
	/// The seven title characters, index = CharaAnimeName = slot number.
	/// </summary>
	public List<TitleCharaMove> charaList = new List<TitleCharaMove>();

	private TitleCharaMove difficultyChara;
	private TitleCharaMove kawausoChara;
	private bool updatePlayer = false;

	void Awake(){
		main = this;
		SaveLoad.InitializeAuto();
	}

	void Start(){
		if(!firstOpen){
			firstOpen = true;
			Library.FirstBendOpen();
		}

		SoundManager SE = FindObjectOfType<SoundManager>();
		if(SE == null){
			Instantiate(seObj);
		}
		SoundBgm BGM = FindObjectOfType<SoundBgm>();
		if(BGM == null){
			BGM = Instantiate(bgmObj) as SoundBgm;
		}
		BGM.playBgm(GameEnum.SOUND_TYPE_BGM.title);

		// The characters wait off screen on the left, without moving, until the logo calls
		// moveCharaAll.
		for(int i = 0; i < (int)animeBase.CharaAnimeName.num; i++){
			TitleCharaMove chara = createChara(i, transform);
			chara.transform.localPosition = new Vector3(-1500, 0, 0);
			chara.enabled = false;
			charaList.Add(chara);
		}

		UIManager.main.UI_Open(UIEnum.UI_TYPE.TITLE_UI, false);
	}

	//	ロゴが終わったらキャラが歩いてくる
	public void moveCharaAll(){
		foreach(TitleCharaMove chara in charaList){
			chara.enabled = true;
			chara.setTitleStartMove();
		}
	}

	public void CharaOnOff(bool on){
		foreach(TitleCharaMove chara in charaList){
			chara.gameObject.SetActive(on);
		}
	}

	//=================================================
	// キャラ選択
	//=================================================
	//	指定したキャラだけ出す
	public void CharaChangeSet(int index){
		for(int i = 0; i < charaList.Count; i++){
			charaList[i].gameObject.SetActive(i == index);
		}
	}

	public void initCharaSelectPoint(int index){
		charaList[index].setCharaSelectMove();
	}

	public void charaWearChange(int index, int wear){
		charaList[index].GetComponent<animeBase>().CharaGrahicChange((animeBase.CharaAnimeName)index, wear);
	}

	public void charaBlack(int index){
		charaList[index].GetComponent<animeBase>().CharaGrahicColor(new Color(0, 0, 0, 1));
	}

	public void charaNormalColor(int index){
		charaList[index].GetComponent<animeBase>().CharaGrahicColor(new Color(1, 1, 1, 1));
	}

	//	キャラか衣装が変わったのでキャラ選択を閉じる時にセーブする
	public void setUpdateChara(){
		updatePlayer = true;
	}

	public bool getUpdatePlayer(){
		return updatePlayer;
	}

	//=================================================
	// 難易度選択のキャラとカワウソ
	//=================================================
	//	開く度に今のキャラと衣装で作り直す
	public void createDifficultyChara(){
		if(difficultyChara != null){
			Destroy(difficultyChara.gameObject);
		}
		difficultyChara = createChara(SaveLoad.MySystemData.getNowChara(), difficultyCharaBase);
		difficultyChara.setCharaSelectMove();
	}

	//	キャラを今の衣装で作る
	private TitleCharaMove createChara(int index, Transform parent){
		TitleCharaMove chara = Instantiate(originalChara) as TitleCharaMove;
		chara.transform.parent = parent;
		chara.transform.localScale = new Vector3(1, 1, 1);
		chara.GetComponent<animeBase>().CharaGrahicChange((animeBase.CharaAnimeName)index, SaveLoad.MySystemData.getNowWear(index));
		chara.number = index;
		return chara;
	}

	public void difficultyCharaOnoff(bool on){
		difficultyChara.gameObject.SetActive(on);
	}

	public TitleCharaMove getDifficultyCharaMove(){
		return difficultyChara;
	}

	public void kawausoCreate(){
		if(kawausoChara == null){
			kawausoChara = Instantiate(originalKawauso) as TitleCharaMove;
			kawausoChara.transform.parent = kawausoBase;
			kawausoChara.transform.localScale = new Vector3(1, 1, 1);
			kawausoChara.setKawauso();
		}
		kawausoOnoff(true);
	}

	//	元の場所に戻す
	public void kawausoInit(){
		kawausoOnoff(true);
		kawausoChara.setCharaSelectMove();
	}

	//	とてもむずかしいが出てきたら消える
	public void kawausoAbon(){
		kawausoOnoff(false);
	}

	public void kawausoOnoff(bool on){
		kawausoChara.gameObject.SetActive(on);
	}

	public TitleCharaMove getKawausoAnime(){
		return kawausoChara;
	}

	public void TitleKawausoMakura(){
		SoundManager.main.Play(SoundManager.SOUND_TYPE.kawauso);
	}

	//=================================================
	// ヘルプ
	//=================================================
	//	ページの絵だけ出す
	public void helpManagerOn(int page){
		for(int i = 0; i < helpObj.Length; i++){
			helpObj[i].SetActive(i == page);
		}
	}

	public void helpManagerOff(){
		foreach(GameObject obj in helpObj){
			obj.SetActive(false);
		}
	}

	//	ゲームへ
	public void nextWindow(){
		SaveLoad.SaveAll();
		Application.LoadLevel("Game");
	}
}
