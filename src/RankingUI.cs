/*
 * Shows two ranking lists, the top players and the player's own neighbourhood, each built from 30
 * rows cloned from a template, with tabs to switch between them and a return button. OnStart
 * builds the rows once. OpenMove rewires the buttons, selects the top tab and requests fresh data
 * unless it is already loaded. Move then waits in scene 0, with the screen blacked out, until the
 * data is loaded or 3.5 seconds pass. After that it starts settingObj, which fills the rows from
 * save data and fades the screen back in. LoadFlag stops later openings from requesting data again
 * until RankingInit clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankingUI : UIBase {

	/// <summary>
	/// Rows per list. settingObj indexes both the row lists and the saved ranking arrays up to this
	/// count, so each saved array needs at least 30 entries.
	/// </summary>
	private const int MAX_RANK_NUM = 30;
	[SerializeField]
	private UIScrollView scView;
	[SerializeField]
	private UIScrollBar scBar;

	[SerializeField]
	private UIButton ReturnButton;

	[SerializeField]
	private UIButton TopRankButton;
	[SerializeField]
	private GameObject[] TopButtons;

	[SerializeField]
	private UIButton MyRankButton;
	[SerializeField]
	private GameObject[] MyButtons;

	[SerializeField]
	private ViewLabels OriginalObj;

	[SerializeField]
	private GameObject topBase;

	private List<ViewLabels> TopRankObjs;

	[SerializeField]
	private GameObject myRankBase;

	private List<ViewLabels> MyRankObjs;


	[SerializeField]
	private RankingUI_MyData mydata;



	private int nowRankType = 0;
	private float timer = 0.0f;
	public int scene = 0;
	private bool LoadFlag = false;


	// Use this for initialization
	public override void OnStart()
	{
		LoadFlag = false;
		type = UIEnum.UI_TYPE.RANKING_UI;
		// Hides the template so only the clones, activated below, are shown.
		OriginalObj.gameObject.SetActive(false);

		for(int j = 0;j < 2;j++)
		{
			List<ViewLabels> buttons = null;

			if(j == 0)
			{
				buttons = TopRankObjs;

			}else if(j == 1)
			{
				buttons = MyRankObjs;
			}

			// Rows are built only while the list is still null, so a repeated OnStart does not
			// clone a second set.
			if(buttons == null)
			{
				buttons = new List<ViewLabels>();

				
				for(int i = 0;i < MAX_RANK_NUM;i++)
				{
					ViewLabels btnObj = Instantiate(OriginalObj) as ViewLabels;
					
					if(j == 0)
					{
						btnObj.transform.parent = topBase.transform;
					}else{
						btnObj.transform.parent = myRankBase.transform;						
					}



					// Stacks rows 50 units apart going down, from row 0 at y 0 to row 29 at y
					// -1450.
					btnObj.transform.localPosition = new Vector3(0.0f,i * -50,0.0f);
					// Assigning transform.parent keeps the world transform, so the local scale is
					// set back to 1 after reparenting.
					btnObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					btnObj.gameObject.SetActive(true);
					btnObj.name = i + "List";
					
					
					buttons.Add(btnObj);
					
					
				}

				if(j == 0)
				{
					TopRankObjs = buttons;

				}else if(j == 1)
				{
					MyRankObjs = buttons;

				}

			}
		}

		base.OnStart();
	}

	/// <summary>
	/// Called after a name change. Resetting scene and LoadFlag makes the wait-and-refill step and
	/// the next opening's data request run again.
	/// </summary>
	public void RankingInit()
	{
		scene = 0;
		LoadFlag = false;
	}

	public override void OpenMove()
	{

		scene = 0;

		timer = 0.0f;

		mydata.initRankingMyDate();


		// Clearing before Add keeps repeated openings from stacking duplicate handlers on the same
		// button.
		ReturnButton.onClick.Clear();
		ReturnButton.enabled = true;
		ReturnButton.onClick.Add(new EventDelegate(() =>  {

			adClose();

			SoundManager.main.Play(SoundManager.SOUND_TYPE.decision, false,false);

			UIManager.main.UI_Open(UIEnum.UI_TYPE.DIFFICULTY_UI, true);

			Lib_MoveBase.buttonShake(ReturnButton.gameObject);
			
		} ));

		topButtonUpdate (0);

		TopRankButton.onClick.Clear();
		TopRankButton.enabled = true;
		TopRankButton.onClick.Add(new EventDelegate(() =>  {

			// Presses on the tab that is already shown are ignored, with no sound or shake.
			if(nowRankType != 0)
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false,false);
				Lib_MoveBase.buttonShake(TopRankButton.gameObject);
				topButtonUpdate (0);

			}

		} ));

		MyRankButton.onClick.Clear();
		MyRankButton.enabled = true;
		MyRankButton.onClick.Add(new EventDelegate(() =>  {

			if(nowRankType != 1)
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false,false);
				Lib_MoveBase.buttonShake(MyRankButton.gameObject);
				topButtonUpdate (1);

			}
			
		} ));


			adClose();


		base.OpenMove();

		// When data is already loaded the request is skipped. scene is still 0, so Move passes the
		// LoadFlag check on its first frame and refills the rows from save.
		if(!LoadFlag)
		{
			WebApi.main.RankingUpdate();
		}

		timer = 0.0f;

	}

	/// <summary>
	/// Index 0 shows the top list and index 1 shows the player's list. Each tab has two graphics,
	/// [0] and [1], toggled opposite to the other tab's. The scroll view is then reset so the newly
	/// shown list starts at its top.
	/// </summary>
	private void topButtonUpdate(int index)
	{

		if(index == 0)
		{
			TopButtons[0].SetActive (true);
			TopButtons[1].SetActive (false);
			MyButtons [0].SetActive (false);
			MyButtons [1].SetActive (true);
			topBase.SetActive (true);
			myRankBase.SetActive (false);

		}else if(index == 1)
		{

			TopButtons[0].SetActive (false);
			TopButtons[1].SetActive (true);
			MyButtons [0].SetActive (true);
			MyButtons [1].SetActive (false);
			topBase.SetActive (false);
			myRankBase.SetActive (true);

		}

		nowRankType = index;


		scView.ResetPosition();
	}

	private void adClose()
	{
		AdfurikunUtility.closeAdfuri = true;
		Library.BeandCloseOnOff(false);
	}

	public override void Move()
	{

		switch(scene)
		{
		case 0:

			timer += Time.deltaTime;

			// Called on every waiting frame, so the screen stays dark until settingObj calls
			// OutFead.
			FeadMove.main.blackOut();


			// There are three ways out: data already loaded, WebApi reports completion, or a 3.5
			// second timeout, in which case the rows are filled from whatever the save currently
			// holds.
			if(LoadFlag || WebApi.main.getLoadOk() || timer >= 3.5f)
			{
				timer = 0.0f;

				StartCoroutine(settingObj());
				
				// Case 1 does nothing, so the coroutine starts only once until scene is reset.
				scene = 1;

				LoadFlag = true;

			}



			break;

		case 1:

			break;

		}

		base.Move();
	}

	IEnumerator settingObj()
	{
		for(int j = 0;j < 2;j++)
		{
			List<ViewLabels> objData = null;

			if(j == 0)
			{
				objData = TopRankObjs;

			}else if(j == 1)
			{
				objData = MyRankObjs;

			}

			for(int i = 0;i < MAX_RANK_NUM;i++)
			{
				SaveSystemData.RANKING[] RankingData = null;

				if(j == 0)
				{
					RankingData = SaveLoad.MySystemData.getTopRanking();

				}else{
					RankingData = SaveLoad.MySystemData.getMyRanking();

				}


				// An empty name (null in a new save) marks an unused slot; its row is hidden
				// instead of filled, and a filled row is shown again.
				if(string.IsNullOrEmpty(RankingData[i].name))
				{
					objData[i].gameObject.SetActive(false);
				}else{
					objData[i].gameObject.SetActive(true);
					// Ranks 1 to 3 use a sprite named from the rank, for example rank 2 gives
					// "rk2"; lower ranks show the number display instead.
					if(RankingData[i].rank <= 3)
					{
						objData[i].objs[0].SetActive(true);
						objData[i].objs[1].SetActive(false);
						UISprite sp = objData[i].objs[0].GetComponent<UISprite>();
						sp.spriteName = "rk" + RankingData[i].rank;

					}else{
						objData[i].objs[0].SetActive(false);
						objData[i].objs[1].SetActive(true);
						number numObj = objData[i].objs[1].GetComponent<number>();
						numObj.setNumber(RankingData[i].rank);

					}
					objData[i].labels[0].text = RankingData[i].name;

					// The row whose rank equals the player's own rank gets a dark red name; every
					// other row gets black.
					if(SaveLoad.MySystemData.getRanking() == RankingData[i].rank)
					{
						objData[i].labels[0].color = new Color(0.7176471f,0.0f,0.0f);

					}else{
						objData[i].labels[0].color = new Color(0.0f,0.0f,0.0f);
					}
					
					objData[i].labels[1].text = RankingData[i].MaxKill + "人抜き";

					// Casting chara to the enum makes the sprite name use the enum member's name
					// rather than the number.
					objData[i].sprites[0].spriteName = "icon_" + (animeBase.CharaAnimeName)RankingData[i].chara;

				}
			}


			if(j == 0)
			{
				TopRankObjs = objData;

			}else if(j == 1)
			{
				MyRankObjs = objData;

			}

		}

		// Waits 0.1 seconds after filling the rows before fading the screen back in.
		yield return new WaitForSeconds(0.1f);


		FeadMove.main.OutFead();
	}
	


}
