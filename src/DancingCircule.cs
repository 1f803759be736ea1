using UnityEngine;

public class DancingCircule : MonoBehaviour
{
    [Header("Dancing ring")]
    [SerializeField]
    private Transform dancingRingObject;
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    [Space(10)]
    [SerializeField]
    private bool useBand;

    [Space(10)]
    [SerializeField]
    private float scaleMultiplier;
    [SerializeField]
    private int freqOrBandNumber;

    private Vector3 scale; // how much do store sacle from audio sampler beat value.. im storing the value temparory in this vector3 variable..

    // Start is called before the first frame update
    void Start()
    {
        scale = new Vector3(1.0f, 1.0f, 1.0f);
        InvokeRepeating("StartRingDancing", 0.1f, 0.2f);
    }

    void StartRingDancing()
    {
       if(useBand)
        {
            // The band index must be 0 to 7, and the sample index in the other branch below
            // _sampleCount. A value of 0.5 times multiplier 4 gives 2, kept within 1 to 3.5.
            scale.x = Mathf.Clamp((AudioSampler.instance._freqBands[freqOrBandNumber]) * scaleMultiplier, 1.0f, 3.5f); // control scale value of circle..
            // y copies the already clamped x so the ring stays round. z stays 1 from Start.
            scale.y = Mathf.Clamp(scale.x, 1.0f, 3.5f);
            // The colour changes on every 0.2 s tick, beat or not.
            spriteRenderer.color = RandomColorGenrator.instance.GetRandomeColor();
            dancingRingObject.localScale = scale;   // update Obstacle scale...
        }
       else
        {
            scale.x = Mathf.Clamp((AudioSampler.instance._samples[freqOrBandNumber]) * scaleMultiplier, 1.0f, 3.5f); // control scale value of circle..
            scale.y = Mathf.Clamp(scale.x, 1.0f, 3.5f);
            spriteRenderer.color = RandomColorGenrator.instance.GetRandomeColor();
            dancingRingObject.localScale = scale;   // update Obstacle scale...
        }
        
    }
}
