/*
 * Holds the costume part table in a static instance set in Awake, so getInstance returns null
 * until this component has woken. playerAnimeWearList has one row per CharaAnimeName member before
 * num and five slots per row. Only slot 0 is filled, naming the part each character's costume
 * swaps. The other slots keep the default None, which CharaGrahicChange never matches because it
 * starts after None.
 */
using UnityEngine;

public class animeDataBase : MonoBehaviour
{

	public static animeDataBase main;

	private const int maxPartuKind = 5;
	private const int maxPartuCastamuKind = 5;

	public animeBase.PartType[,] playerAnimeWearList;

	void Awake()
	{
		main = this;

		initSettingCharaAnimeCasutam ();
	}

	public static animeDataBase getInstance()
	{
		return main;
	}

	private void initSettingCharaAnimeCasutam()
	{
		playerAnimeWearList = new animeBase.PartType[(int)animeBase.CharaAnimeName.num,5];
		playerAnimeWearList[(int)animeBase.CharaAnimeName.playerAnime,0] = animeBase.PartType.head_item3;//ゆめこ
		playerAnimeWearList[(int)animeBase.CharaAnimeName.koharuAnime,0] = animeBase.PartType.mouth;//こはる
		playerAnimeWearList[(int)animeBase.CharaAnimeName.minatoAnime,0] = animeBase.PartType.head_item;//みなと
		playerAnimeWearList[(int)animeBase.CharaAnimeName.tenkaAnime,0] = animeBase.PartType.mouth;//てんか
		playerAnimeWearList[(int)animeBase.CharaAnimeName.humikaAnime,0] = animeBase.PartType.megane;//ふみか
		playerAnimeWearList[(int)animeBase.CharaAnimeName.nanahiAnime,0] = animeBase.PartType.kaban;//ななひ
		playerAnimeWearList[(int)animeBase.CharaAnimeName.izanaAnime,0] = animeBase.PartType.head_item2;//いざな
	}

}
