/*
 * Every 0.1 seconds this spawns a copy of ringObject as a child at this object's position, given a
 * random color from RandomColorGenrator, whenever the chosen audio value beats its threshold.
 */
using UnityEngine;

public class DancingRings : MonoBehaviour
{
    [Header("Basic Info")]
    [SerializeField]
    private GameObject ringObject;
    [SerializeField]
    private bool useBands;


    [Space(10)]
    [Header("Bands info")]
    [SerializeField]
    private int bandNumber;
    [SerializeField]
    private float bandBeatValue;

    [Space(10)]
    [Header("Bands info")]
    [SerializeField]
    private int sampleNumber;
    [SerializeField]
    private float sampleBeatValue;


    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("StartRingDancing", 0.1f, 0.1f);
    }


    /// <summary>
    /// useBands chooses between a smoothed band value (bandNumber, below 8) and a raw spectrum
    /// sample (sampleNumber, below _sampleCount).
    /// </summary>
    void StartRingDancing()
    {       if(useBands)
        {
            if (AudioSampler.instance._freqBands[bandNumber] > bandBeatValue)
            {
                GameObject RingSprite = Instantiate(ringObject, this.transform.position, this.transform.rotation) as GameObject;
                // Parenting makes spawned rings move with this object and be destroyed along with
                // it.
                RingSprite.transform.parent = this.transform;
                RingSprite.GetComponent<SpriteRenderer>().color = RandomColorGenrator.instance.GetRandomeColor();
            }

        }
		else
        {

            if (AudioSampler.instance._samples[sampleNumber] > sampleBeatValue)
            {
                GameObject RingSprite = Instantiate(ringObject, this.transform.position, this.transform.rotation) as GameObject;
                RingSprite.transform.parent = this.transform;
                RingSprite.GetComponent<SpriteRenderer>().color = RandomColorGenrator.instance.GetRandomeColor();
            }
        }
    }
}
