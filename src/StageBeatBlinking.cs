/*
 * Swaps stageRender's material between a beat and a non-beat material, every 0.1 seconds after a
 * one-second delay, by comparing one audio value from AudioSampler with stageBeatValue.
 */
using UnityEngine;

public class StageBeatBlinking : MonoBehaviour
{

    [Header("Stage Beat Configration")]
    [SerializeField]
    private Renderer stageRender;
    [SerializeField]
    private bool UseAudioBands;


    [Space(10)]
    [Header("Stage colors")]
    public Material stageNonBeatColor;
    public Material stageBeatColor;

    [Space(10)]
    [Header("Stage colors")]
    [SerializeField]
    [Range(0.0f, 7f)]
    private int stageBeatFreq;
    [SerializeField]
    [Range (0.0f , 2.0f)]
    private float stageBeatValue;


    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("stageBlink", 1.0f, 0.1f);
    }
    void stageBlink()
    {

        // The comparison is strictly greater, so a value equal to stageBeatValue shows the
        // non-beat material.
        if(UseAudioBands)
        {
            if (AudioSampler.instance._freqBands[stageBeatFreq] > stageBeatValue)
            {
                stageRender.material = stageBeatColor;
            }
            else
            {
                stageRender.material = stageNonBeatColor;
            }
        }
        else
        {
            // Logs on every tick of the sample path, about ten lines a second.
            Debug.Log("samples,  value: "+ AudioSampler.instance._samples[stageBeatFreq]);
            if(AudioSampler.instance._samples[stageBeatFreq]  > stageBeatValue)
            {
                stageRender.material = stageBeatColor;
            }
            else
            {
                stageRender.material = stageNonBeatColor;
            }
        }

    }
   
}
