/*
 * Fades a background texture between grey and white over several frames while a flag set by
 * darkBack or lightBack stays on. Start hides the result panel and registers the instance that
 * GetInstance returns.
 */
using UnityEngine;

public class Back : MonoBehaviour {
	[SerializeField]
	private UITexture	spriteBack;
	[SerializeField]
	private GameObject	ResultBack=null;

	private bool		darkFlag;
	private bool		lightFlag;

	static private Back main;
	void Start () {
		ResultBack.gameObject.SetActive(false);
		main = this;
	}
	void Update () {
		if (darkFlag){
			MoveDark();
		}
		if(lightFlag){
			MoveLight();
		}
	}
	static public Back GetInstance (){
		return main;
	}
	public void darkBack (){
		darkFlag = true;
	}
	void MoveDark (){
		Color col = spriteBack.color;
		// Red drops one unit per second, so from 1.0 it stops at 0.7 after about 0.3 seconds.
		col.r -= Time.deltaTime;
		if(col.r <= 0.7f){
			col.r = 0.7f;
			darkFlag = false;
		}
		col.g = col.r;
		col.b = col.r;
		spriteBack.color = col;
	}
	public void lightBack (){
		lightFlag = true;
	}
	void MoveLight (){
		Color col = spriteBack.color;
		col.r += Time.deltaTime;
		if(col.r >= 1.0f){
			col.r = 1.0f;
			lightFlag = false;
		}
		col.g = col.r;
		col.b = col.r;
		spriteBack.color = col;
	}
	public void backUIOpen (){
		ResultBack.gameObject.SetActive(true);
		spriteBack.gameObject.SetActive(false);
	}
}
