/*
 * Fades a full-screen sprite to and from black through a scene value: -1 idle, 0 fading in, 1 held
 * black, 2 fading out, 3 done; the start methods set the colour and scene, and Update advances it.
 */
using UnityEngine;

public class FeadMove : MonoBehaviour
{
	public static FeadMove main;

	[SerializeField]
	private UISprite feadObj;
	private int scene;

	
	// Use this for initialization
	void Start ()
	{
		main = this;
		feadObj.gameObject.SetActive (false);
		
		scene = -1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Color c = feadObj.color;
		switch (scene) {
		case 0:
			// Alpha changes by 2 per second, so a full fade takes 0.5 seconds.
			c.a += Time.deltaTime * 2;


			if (c.a >= 1) {
				c.a = 1;
				scene++;
			}

			break;

		case 1:
//黒いまんま〜
			break;
		
		case 2:
			c.a -= Time.deltaTime * 2;

			if (c.a <= 0f) {
				c.a = 0;
				// The sprite is hidden once it is fully clear.
				feadObj.gameObject.SetActive (false);
				scene++;
			}

			break;

		case 3:

			break;

		default:
			break;
		}

		feadObj.color = c;

	}

	public static FeadMove getInstance ()
	{
		
		return main;
	}
	
	public void startFead ()
	{
		feadObj.gameObject.SetActive (true);
		feadObj.color = new Color (0f, 0f, 0f, 0f);
		scene = 0;
	}
	
	
	public void blackOut ()
	{
		feadObj.gameObject.SetActive (true);
		feadObj.color = new Color (0f, 0f, 0f, 1f);
		scene = 1;
	}

	public void OutFead ()
	{
		feadObj.gameObject.SetActive (true);
		feadObj.color = new Color (0f, 0f, 0f, 1f);
		scene = 2;
	}

}
