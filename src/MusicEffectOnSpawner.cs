using UnityEngine;

public class MusicEffectOnSpawner : MonoBehaviour
{
    //HaloLight will flow in music beat.
    private Light haloLight;

	[SerializeField]
	//Halo light will react to the beat of this freq band
	private int  beatFreq;

    [SerializeField]
    private float minRange = 1.0f;
    [SerializeField]
    private float maxRange = 5.0f;
 	
    [SerializeField]
    private float scaleMultiplier = 1.5f;

	// Use this for initialization
	void Start () {
        haloLight = GetComponent<Light>();
		InvokeRepeating("DoDance", 0.1f, 0.1f);
	}

    public void DoDance()
    {

        // Needs a Light on this GameObject. Band value 2 times 1.5 gives range 3, and the result
        // stays within 1 to 5.
        haloLight.range = Mathf.Clamp((AudioSampler.instance._freqBands[beatFreq]*scaleMultiplier), minRange, maxRange) ;
		
	}
}
