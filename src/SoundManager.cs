/*
 * Plays one-shot sound effects by cycling through a pool of AudioSources, so overlapping effects
 * use different sources, with one special source kept outside the rotation. Clips are found by
 * enum name, and volume comes from audioVol indexed by the enum value, scaled by the saved SE
 * setting / 100 unless valNotSave is set. The instance registers itself in main and survives scene
 * loads.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    [SerializeField]
    private AudioSource[] audioSources;
    [SerializeField]
    private AudioSource specialSource;

    private int audioIndex = 0;

    public AudioClip[] audioClips;


    public static SoundManager main;

    /// <summary>
    /// Indexed by (int)SOUND_TYPE, so the 19 entries must stay in step with the enum values 0 to
    /// 18.
    /// </summary>
    private float[] audioVol = new float[]
    {
        1.0f,//	piiii = 0,
        1.0f,//	pipiiiii = 1,
        0.5f,//  Hit = 2,
        0.5f,//  HitMakura = 3,
        0.7f,//  swing = 4,
        0.4f,//  kawauso = 5,
        1.0f,//  decision = 6,
        0.55f,//  cancel = 7,
        0.7f,//  walk = 8,
        0.5f,//  select = 9,
        0.4f,//  titleKirakira = 10,
        0.4f,//  gameover = 11,
        0.25f,//  point = 12,
		0.45f,//  opening_Star = 13,
		0.45f,//  opening_Light = 14,
		0.45f,//  opening_project = 15,
		0.45f,//  opening_cap = 16,
		0.95f,//  piyo = 17,
		0.95f,//  guni = 18,
    };

    public enum SOUND_TYPE
    {
        piiii = 0,
        pipiiiii = 1,
        Hit = 2,
        HitMakura = 3,
        swing = 4,
        kawauso = 5,
        decision = 6,
        cancel = 7,
        walk = 8,
        select = 9,
        titleKirakira = 10,
        gameover = 11,
        point = 12,
		opening_Star = 13,
		opening_Light = 14,
		opening_project = 15,
		opening_cap = 16,
		piyo = 17,
		guni = 18,
    }

    void Start()
    {
        main = this;

        DontDestroyOnLoad(transform.gameObject);
    }

    void Update()
    {
    }

    public void Play(SOUND_TYPE sound, bool special = false,bool valNotSave = false)
    {
        bool find = false;
        // These five effects stop every pooled source first, but not specialSource.
        if (sound == SOUND_TYPE.decision || sound == SOUND_TYPE.select || sound == SOUND_TYPE.piiii ||
            sound == SOUND_TYPE.pipiiiii || sound == SOUND_TYPE.cancel
            )
        {
            allStop();
        }

        for (int i = 0; i < audioClips.Length; i++)
        {
            if (audioClips[i].name == sound.ToString())
            {
                AudioSource source = audioSources[audioIndex];
                if (special)
                {
                    source = specialSource;
                }
                source.clip = audioClips[i];
                if (valNotSave)
                {
                    source.volume = audioVol[(int)sound];
                }
                else
                {

                    // E.g. select at 0.5 with the setting at 50 plays at 0.25.
                    source.volume = audioVol[(int)sound] * (SaveLoad.MySystemData.getse() / 100f);
                }

                source.Play();
                if (special)
                {
                }
                else
                {

                    // Only pooled plays advance the index; with N sources it runs 0 to N - 1 and
                    // wraps to 0.
                    audioIndex++;
                    if (audioIndex >= audioSources.Length)
                    {
                        audioIndex = 0;
                    }
                }
                find = true;
                break;
            }
        }
        if (!find)
        {
            // An unmatched sound logs an error and leaves the index where it was.
            Debug.LogError("NOTSOUND!!!" + sound.ToString());
        }
    }

    public void allStop()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].Stop();
        }
    }
}
