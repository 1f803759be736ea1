using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays bgMusics on bgAudioSource and interface clips on seconderyAudioSource. bgMusics must hold
/// at least one clip, or indexing throws.
/// </summary>
public class AudioManager : MonoBehaviour
{
    //Create singlton instance
    public static AudioManager instance;

    // Audio sources to play.
    [Header("Audio sources")]
    [SerializeField]
    private AudioSource bgAudioSource;
    [SerializeField]
    private AudioSource seconderyAudioSource;

    // External Varibles.
    [Space(20)]
    [Header("BackGround Sounds")]
    [SerializeField]
    private AudioClip[] bgMusics;
    [SerializeField]
    private AudioClip buttonClickSound;
    [SerializeField]
    private AudioClip slushSound;
    [SerializeField]
    private AudioClip mouseClickSoundEffect;
    [SerializeField]
    private AudioClip[] playerSelectionSounds;
    [SerializeField]
    private AudioClip[] playerActionSounds;

    //Repeate and shuffle;
    [SerializeField]
    private bool doRepeate;
    [SerializeField]
    private bool doShufle;


    private int selectedBgAudio; // store currect/selected audio from bgMusics.

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            //fill up the instance with "this" object to make it singleton
            instance = this;
            selectedBgAudio = 0; // select 1st bgMusics[0] audio.
            playBGAudio();
        }
       

    }

    // Update is called once per frame
    void Update()
    {


        // isPlaying also turns false when the source is stopped or paused, so another track starts
        // then too. Shuffle wins over repeat if both are set.
        if (bgAudioSource.isPlaying==false) // if audio not playing...
        {
          if(doShufle)
            {
                Shuffle();
            }
          else if(doRepeate)
            {
                playBGAudio(selectedBgAudio);
            }
          else
            {
                PlayBGAudioInSequenc();
            }

        }

    }

    /// <summary>
    /// Function to play bg audio.
    /// </summary>
    public void playBGAudio()
    {
        // Int Range excludes the top, so this gives 0 to Length-1 and can pick the same track
        // again.
        selectedBgAudio = Random.Range(0, bgMusics.Length); // choose selected music number."-------"
        bgAudioSource.clip = bgMusics[selectedBgAudio]; // assigning audio clip.
        bgAudioSource.Play(); //Starts playing background sound.

    }

    public void playBGAudio(int BgAudioNo) // overload function to play selected bg sound..
    {
        bgAudioSource.clip = bgMusics[BgAudioNo];
        bgAudioSource.Play();
        selectedBgAudio = BgAudioNo;
    }


    /// <summary>
    /// Play button click sound 
    /// </summary>
    public void ButtonClick() 
    {
        // Both interface sounds share one source, so a new click cuts off the one still playing.
        seconderyAudioSource.clip = buttonClickSound;
        seconderyAudioSource.Play();

    }
    public void PlaySlushSound()
    {
        seconderyAudioSource.clip = slushSound;
        seconderyAudioSource.Play();

    }

    public void NextBGAudio()
    {
      // Steps forward and wraps from the last track to 0.
      if(selectedBgAudio+1 < bgMusics.Length)
        {

            selectedBgAudio++;
            playBGAudio(selectedBgAudio);
        }
      else
        {
            selectedBgAudio = 0;
            playBGAudio(selectedBgAudio);
        }
    }
 

   /// <summary>
   /// With neither flag set this steps backwards, wrapping from 0 to the last track.
   /// </summary>
   private void PlayBGAudioInSequenc()
    {
        if(doShufle)
        {
            Shuffle();
        }
       else if(doRepeate)
        {
            playBGAudio(selectedBgAudio);
        }
        else if(selectedBgAudio-1 >= 0 )
        {
            selectedBgAudio--;
            playBGAudio(selectedBgAudio);
        }
        else
        {
            selectedBgAudio = bgMusics.Length-1;
            playBGAudio(selectedBgAudio);
        }
    }
    

    public void PreviousAudio()
    {
        if(selectedBgAudio-1>=0)
        {
            selectedBgAudio--;
            playBGAudio(selectedBgAudio);
        }
        else
        {
            selectedBgAudio = bgMusics.Length-1;
            playBGAudio(selectedBgAudio);

        }
    }


    private void Shuffle()
    {
        selectedBgAudio = Random.Range(0, bgMusics.Length);
        playBGAudio(selectedBgAudio);
    }

    /// <summary>
    /// Shuffle and repeat stay exclusive. Turning one on clears the other, and turning it off
    /// leaves both off.
    /// </summary>
    public bool EDShuffle()  // Enable Disable Shuffle.
    {
        doShufle = !doShufle;



        if(doShufle && doRepeate)
        {
              doRepeate = false;
        }

        return doShufle; // return current state.
    }

    public bool EDRepeate() // Enable Disable Repeate.
    {
            doRepeate = !doRepeate;

        
        if (doRepeate && doShufle)
        {
            doShufle = false;
        }

        return doRepeate; // return current state.

    }

    public bool GetRepeatState()
    {
        return doRepeate;
    }
    public bool GetShuffleState()
    {
        return doShufle;
    }

    public int GetSelectedBGSound()
    {
        return selectedBgAudio;
    }


    public void playPlayerSelectionSound(int selectionSoundNo)
    {
        seconderyAudioSource.clip = playerSelectionSounds[selectionSoundNo];
        seconderyAudioSource.Play();
    }
    public void playPlayerActionSound(int actionSoundNo)
    {
        seconderyAudioSource.clip = playerActionSounds[actionSoundNo];
        seconderyAudioSource.Play();
    }
}
