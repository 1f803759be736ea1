using UnityEngine;

//this will ensure that the Body has "AudioSource" Component by default if we forget to put it.
[RequireComponent (typeof(AudioSource))] 
public class AudioSampler : MonoBehaviour 
{

    /// <summary>
    /// Set by the first sampler, and later copies destroy their GameObject. Other scripts read its
    /// arrays from their own timed callbacks.
    /// </summary>
    public static AudioSampler instance; // Create Audio sampler Singlton Instance.


    //values to store music samples
    public float [] _samples;
    public float [] _freqBands;
    public float[] _freqBandsBuffer;
    public float[] _freqBufferDec;

	public bool useBuffer;

    AudioSource _audioSource;

    //this is the amount ok samples you can take
    public  int _sampleCount = 512; // always use power of 2
    /// <summary>
    /// GetFrequencyBands always builds 8 bands and reads bins 0 to 254 whatever this holds. So
    /// _sampleCount must be at least 256, and GetSpectrumData needs a power of two from 64 to 8192.
    /// </summary>
    public  int _bandsCount = 8; // allways limit to 8
    //play your music at well.. 15fps..
    public int frameRate = 15;


    private void Start()
    {


        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            Application.runInBackground = true;


            _samples = new float[_sampleCount]; // for every sample you should have one "float" in fload array to store data.
            _freqBands = new float[8]; // frequency would be 8.
            // The buffers exist only when useBuffer is on at Start. CuberDance with useBufferValue
            // needs them.
            if(useBuffer)
            {
                _freqBandsBuffer = new float[8];
                _freqBufferDec = new float[8];
            }
            _audioSource = GetComponent<AudioSource>();

        }
        else
        {
            Destroy(this.gameObject);
        }
            //set samples..
            //originaly it needs to update the sampler each time frame is changed... ( like this.. if audio source play sound update the sampler)
            //however, my implimentatio required to play the sound first and then update the sampler value..  ' >>> This method is not as accurate  as above is.. 
            InvokeRepeating("UpdateAudioSourceSampling", 0.0f, 1.0f/ frameRate);
       


    }


    /// <summary>
    /// Runs every 1/frameRate s, about 0.067 s at 15. Readers in between see the last values.
    /// </summary>
    void UpdateAudioSourceSampling() // Screening is the process , In which we can get the music distributian.. or refelection of the samples of music..
    {
        GetAudioSourceSpectrumSamples(); // get spectrun data..
        GetFrequencyBands(); // Distribute spectrum data in frequency bands..

        if(useBuffer) // if worksing with buffered values..
        {
            BandBufferCalculator(); // Get frequency buond buffer..
        }
    }


    //fill _samples array with music data
    public void GetAudioSourceSpectrumSamples()
    {
        _audioSource.GetSpectrumData(_samples, 0, FFTWindow.Blackman); // from my understanding.. Blakman gives more accurate and proper data.
    }


    //Grouping these values together depending on their frequency.
    public void GetFrequencyBands()
    {
        int count = 0;
        for (int i = 0; i < 8; i++)
        {
            //________________________)averaging the samples.
            float average = 0;
            // Band i averages 2^i bins (1, 2, 4 and so on up to 128), covering bins 0 to 254.
            int sampleCount = (int)Mathf.Pow(2, i); // Mathf is Mathmetics of Unity , Pow defines - value of value.. e.g 2^2... ( 2 power 2)
            for( int j =0; j < sampleCount; j++)
            {
                //add 512 sample to average
                average += _samples[count] * (count +1);
                count++;
            }

            // count is cumulative, so the sum is divided by every bin read so far, not just this
            // band's. Band 3 sums bins 7 to 14, each times its index + 1, and divides by 15.
            average /= count;
            //___________________________

            //finnaly store the average value in list..
            _freqBands[i] = average*10; //*10 to make value appealing .. else i get negligible float values..

        }
    }


	public void BandBufferCalculator()
	{
		for(int i =0;i< 8;  i++)
		{
			// A rise is copied at once. A fall drops by a step that starts at 0.003 and grows 10%
			// per tick (0.003, 0.0033, 0.00363) until the next rise resets it. Before any rise the
			// step is 0, so the buffer holds.
			if(_freqBands[i] > _freqBandsBuffer[i])  // audio is higher than buffer.
			{

				_freqBandsBuffer[i] =  _freqBands[i];
				_freqBufferDec[i]= 0.003f; // This value just gives us a rate at which this value descends our BufferDesending values..

			}
			else
			{
				_freqBandsBuffer[i] -= _freqBufferDec[i];
				_freqBufferDec[i] *= 1.1f; // this is just for optimization of Buffer value.
			}

		}

	}



}
