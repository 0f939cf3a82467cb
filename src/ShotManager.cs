/*
 * Keeps fixed pools of shot and item objects, created and hidden once in Start, and exposes itself
 * through a static instance. ShotBase uses that instance to reach ZanzouBase. createShotBase and
 * createItem reuse the first inactive entry, and eraseShotAll hides every entry.
 */
using UnityEngine;

public class ShotManager : MonoBehaviour {
    [SerializeField]
    ShotBase MakuraOriginal;

    [SerializeField]
    public GameObject ZanzouBase;

    ShotBase[] MakuraObjs;

    [SerializeField]
    ShotBase ItemOriginal;    
    ShotBase[] ItemObjs;

    /// <summary>
    /// Set in Start, so GetInstance returns null before that runs.
    /// </summary>
    static ShotManager main;

    /// <summary>
    /// Random points added up over createItem calls. An item spawns once the total reaches 50.
    /// </summary>
    int itemCreatePoint = 0;

    // Use this for initialization
    void Start()
    {
        main = this;

        MakuraObjs = new ShotBase[GameConst.MAX_SHOT];
        for (int i = 0; i < MakuraObjs.Length; i++)
        {
            MakuraObjs[i] = Instantiate(MakuraOriginal) as ShotBase;
            MakuraObjs[i].gameObject.SetActive(false);
            MakuraObjs[i].transform.parent = transform;
        }

        ItemObjs = new ShotBase[GameConst.MAX_ITEM];
        for (int i = 0; i < ItemObjs.Length; i++)
        {
            ItemObjs[i] = Instantiate(ItemOriginal) as ShotBase;
            ItemObjs[i].gameObject.SetActive(false);
            ItemObjs[i].transform.parent = transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static ShotManager GetInstance()
    {
        return main;
    }

    public void eraseShotAll()
    {        
        for (int i = 0; i < MakuraObjs.Length; i++)
        {  
            if (MakuraObjs[i].gameObject.activeSelf)
            {
                // Only active objects have their shadow and zanzou copies hidden.
                MakuraObjs[i].initShadows();
            }
            MakuraObjs[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < ItemObjs.Length; i++)
        {
            if (ItemObjs[i].gameObject.activeSelf)
            {
                ItemObjs[i].initShadows();
            }           
            ItemObjs[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns null when every pooled shot is active. CreateInit must run before settingData
    /// because it caches the collider and resets randomShot.
    /// </summary>
    public ShotBase createShotBase(bool enemy, float speed, Transform trans, int powerDamage = 0)
    {
        for (int i = 0; i < MakuraObjs.Length; i++)
        {
            if (!MakuraObjs[i].gameObject.activeSelf)
            {                
                MakuraObjs[i].CreateInit();

                MakuraObjs[i].settingData(enemy, speed, trans, powerDamage);                

                return MakuraObjs[i];
            }
        }

        return null;
    }

    public void createItem(int par)
    {
        itemCreatePoint += Library.getRandomInt(0, par);
        // Life as a fraction of its maximum. At 50% or less a second roll is added, and at 20% or
        // less a third, so at 15% life each call adds three rolls.
        float life = (float)CharacterManager.GetInstance().getPlayerLife() / CharacterManager.GetInstance().getPlayer().getLifeMax();
        if (life <= 0.5f)
        {
            itemCreatePoint += Library.getRandomInt(0, par);
        }
        if (life <= 0.2f)
        {
            itemCreatePoint += Library.getRandomInt(0, par);
        }


        if (itemCreatePoint >= 50)
        {
            // The total resets even when no item slot is free, so that spawn is lost.
            itemCreatePoint = 0;

            for (int a = 0; a < ItemObjs.Length; a++)
            {
                if (!ItemObjs[a].gameObject.activeSelf)
                {
                    ItemObjs[a].CreateInit();
                    ItemObjs[a].initItem();
                    break;
                }
            }
        }
    }
}
