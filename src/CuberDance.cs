using UnityEngine;

public class CuberDance : MonoBehaviour
{
	public bool useBufferValue;
	//will help to defing which bandNo should controll dance..
	public int useBandNo;
	//will help us to make our dance perfact after creating multiple "cubers"
	public float sizeRequlator;
	

	// Update is called once per frame
	void LateUpdate ()
	{
		//change y size depending upon value..
		if(useBufferValue)
		{
			// Runs every frame, but the sampler refreshes about 15 times a second, so the height
			// changes in steps. Needs useBuffer on the sampler.
			transform.localScale = new Vector3(1.0f, AudioSampler.instance._freqBandsBuffer[useBandNo]* sizeRequlator, 1.0f);
		}
		else
		{
			transform.localScale = new Vector3(1.0f, AudioSampler.instance._freqBands[useBandNo]* sizeRequlator, 1.0f);
		}
		

		
	}
}
