/*
 * EffectMax holds pool sizes by EFFECT_TYPE index: None 0, HitEf 30.
 */
using UnityEngine;

public class EffectConst
{

	public enum EFFECT_TYPE
	{
		None,
		HitEf,
		Num
	}
	
	
	public static int[] EffectMax = { 0, 30};
	
	public static int Effect_MAX_One = 35;	//一種類あたりのエフェクトのインスタンスの生成数
	
}
