/*
 * Ping-pongs the sprite's alpha between 0 and 1 at one unit per second, fading out first because
 * turn starts false, so a full cycle takes about two seconds.
 */
using UnityEngine;

public class SpriteFeadLoop : MonoBehaviour
{

    private UISprite sprite;
    private bool turn;

    // Use this for initialization
    void Start()
    {
        sprite = this.gameObject.GetComponent<UISprite>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!turn)
        { 
            sprite.alpha -= Time.deltaTime;
            if (sprite.alpha <= 0)
            {
                sprite.alpha = 0;
                turn = true;
            }
        }else
        {
            sprite.alpha += Time.deltaTime;
            if (sprite.alpha >= 1f)
            {
                sprite.alpha = 1f;
                turn = false;
            }
        }
    }
}
