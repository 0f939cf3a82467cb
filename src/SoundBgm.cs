/*
 * Loops background music across two AudioSources loaded with the same clip: once playback passes
 * the track's loop end time, Update stops the current source and starts the other at the loop
 * start time. Volume is the per-track AudioVal times the saved BGM setting / 100. FeadOutBGM
 * starts a fade that Update steps down each frame until stop. The instance registers itself in
 * main and survives scene loads, and its loop logic starts only 0.1 seconds after playBgm.
 */
using UnityEngine;

public class SoundBgm : MonoBehaviour
{
    public static SoundBgm main;

    [SerializeField]
    private float[] AudioVal;
    public AudioSource[] audios;

    public AudioClip[] clips;

    private float feadval;
    private int nawSound;

    private GameEnum.SOUND_TYPE_BGM nawType;
#region 仕様を書こう
    //試験値
    //2ndから　Start　4.74ends59.597
    //カラオケStart　0.025sec END22.856

    //タイトル　0.025---22.856
    //Szuare　4.74---59.597
#endregion
    private float[] loopStartTimer = new float[] { 4.74f, 0.025f };
    /// <summary>
    /// Indexed by (int)nawType like loopStartTimer: type 0 loops from 4.74 s to 59.597 s, type 1
    /// from 0.025 s to 22.856 s.
    /// </summary>
    private float[] loopEndTimer = new float[] { 59.597f, 22.856f };

    private bool play;
    private bool end;
   
    void Awake()
    {
        main = this;
        DontDestroyOnLoad(transform.gameObject);
    }

   

    void Update()
    {
        if (play)
        {
                if (end)
                {
                    if (nawType == GameEnum.SOUND_TYPE_BGM.title)
                    {
                        // The step is fixed per frame: with fixedDeltaTime 0.02 and a start of
                        // 0.5, a title fade takes 375 frames and any other type 125.
                        feadval -= Time.fixedDeltaTime / 15f;
                    }
                    else
                    {
                        feadval -= Time.fixedDeltaTime / 5f;
                    }

                    audios[0].volume = feadval;
                    audios[1].volume = feadval;

                    if (feadval <= 0.0f)
                    {
                        stop();
                        return;
                    }
                }

            float length = audios[nawSound].clip.length;
            float time = audios[nawSound].time;
            // Alternating sources lets the new one start at the loop point while the old one is
            // stopped.
            if (time >= loopEndTimer[(int)nawType])
            {
                if (nawSound == 0)
                {
                    audios[0].Stop();
                    nawSound = 1;
                }
                else
                {
                    audios[1].Stop();
                    nawSound = 0;
                }

                audios[nawSound].time = loopStartTimer[(int)nawType];
                audios[nawSound].Play();
            }
        }
    }

    public void playBgm(GameEnum.SOUND_TYPE_BGM sound, bool first = false)
    {
        end = false;
        // Update ignores the track until playOn runs, so the times set below apply first.
        base.Invoke("playOn", 0.1f);
        
        nawSound = 0;
        nawType = sound;
        for (int i = 0; i < clips.Length; i++)
        {
            // Clips are matched by enum name; with no match the sources keep their previous clip
            // and only LogError is called.
            if (clips[i].name == sound.ToString())
            {
                audios[0].clip = clips[i];
                audios[1].clip = clips[i];

                UpdateVoluem();

                audios[0].time = 0;
                audios[1].time = 0;
                audios[0].Play();
                return;
            }
        }

        Library.LogError("PlayBGMERR" + sound.ToString());

    }
    void playOn()
    {
        play = true;
    }

    public void FeadOutBGM()
    {
        // Starts the fade from the same value UpdateVoluem sets.
        feadval = AudioVal[(int)nawType] * (SaveLoad.MySystemData.getbgm() / 100f);
        end = true;
    }
    public void StopFirst()
    {
        stop();
    }
    private void stop()
    {
        end = false;
        audios[0].Stop();
        audios[1].Stop();
        play = false;
    }

    public void UpdateVoluem()
    {
        audios[0].volume = AudioVal[(int)nawType] * (SaveLoad.MySystemData.getbgm() / 100f);
        audios[1].volume = AudioVal[(int)nawType] * (SaveLoad.MySystemData.getbgm() / 100f);

    }



}
