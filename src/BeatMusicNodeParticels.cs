/*
 * Every 0.1 seconds this reads one of AudioSampler's eight frequency bands and scales it; above
 * beatValue it starts a particle burst in the first idle system, checking nodeParticle1 first.
 * With both systems busy the beat is dropped, so at most two bursts overlap.
 */
using UnityEngine;

public class BeatMusicNodeParticels : MonoBehaviour
{
    [Header("Particles")]
    [SerializeField]
    private ParticleSystem nodeParticle1;
    [SerializeField]
    private ParticleSystem nodeParticle2;

    [Space(10)]
    [Header("Beat Configration")]
    [SerializeField]
    private int beatFreq;
    [SerializeField]
    private float scaleMultiplier;
    [SerializeField]
    private float beatValue;


    // Start is called before the first frame update
    void Start()
    {
		InvokeRepeating("DoDance", 0.1f, 0.1f);
    }

   
    void DoDance()
    {
        if((AudioSampler.instance._freqBands[beatFreq]*scaleMultiplier)>beatValue)
        {
            if(nodeParticle1.isPlaying)
            {
                if (!nodeParticle2.isPlaying)
                {
                    // Simulate(0) rewinds the system to its start, so the burst begins fresh.
                    nodeParticle2.Simulate(0.0f);
                    nodeParticle2.Play();
                }
            }
            else
            {
                nodeParticle1.Simulate(0.0f);
                nodeParticle1.Play();
            }
        }
       
    }

}
