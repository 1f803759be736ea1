using UnityEngine;

[RequireComponent (typeof(Camera))]
public class DancingCamera : MonoBehaviour {

	private Camera camera;

	[SerializeField]
	//Dancing camera will move on Beat of particluar freq value
	private int  beatFreq;
	[SerializeField]
	//in which value band , the dancer will move if exceeds...
	private float beatValue;
	[SerializeField]
	//how much will camera move on defined freq band.. to what to scale to..
	private float scaleRegulater;
	[SerializeField]
	private float minFiledOfView;
	[SerializeField]
	private float maxFiledOfView;

	private float defaultCameraFV;

	// Use this for initialization
	void Start () {
		camera = GetComponent<Camera>();
		defaultCameraFV = camera.fieldOfView;
		// The 0.1 s delay lets AudioSampler.Start create its arrays before the first read.
		InvokeRepeating("DoDance", 0.1f, 0.1f);
	}
	
	// Called every 0.1 seconds
	void DoDance () {

		if(AudioSampler.instance._freqBands[beatFreq] >beatValue)
		{
			 // With default 60, band value 2 and scaleRegulater 0.5 this gives 64, kept between
			 // min and max. Below beatValue it snaps back to default.
			 camera.fieldOfView =  Mathf.Clamp((defaultCameraFV + (AudioSampler.instance._freqBands[beatFreq])/ scaleRegulater), minFiledOfView, maxFiledOfView);
		}
		else
		{
			camera.fieldOfView =  defaultCameraFV ;
		}
		
	}
}
