/*
 * Fades a trail sprite by 1 alpha per second from the colour createZanzou gives it, then
 * deactivates it at zero so ShotBase can reuse the slot.
 */
using UnityEngine;

public class ShotZanzou : MonoBehaviour {

    float timer = 0;
    [SerializeField]
    tk2dSprite sprite;

	// Use this for initialization
	void Start () {
        sprite.color = new Color(1, 1, 1, 0);
	}
	
	// Update is called once per frame
	void Update () {
        

	    // Copies at alpha 0 do nothing, including new ones after Start.
	    if(sprite.color.a > 0){
            Color col = sprite.color;
            col.a -= Time.deltaTime;
            sprite.color = col;
            if(sprite.color.a <= 0){
                this.gameObject.SetActive(false);
            }
        }
	}

    public void createZanzou(Color col)
    {
        sprite.color = col;
    }
}
