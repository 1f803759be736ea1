/*
 * Scales and recolours sixteen bar meshes from AudioSampler band values on a fixed timer. Start
 * schedules UpdateBarsScale every 0.05 seconds. Each tick reads bands 0 to 3 from _freqBandsBuffer
 * or _freqBands, depending on useBuffer, multiplies by scaleMultiplier and clamps to 0..5. The
 * result becomes one bar's z scale, and each bar gets a random colour. The four loops copy the
 * same four bands onto bars 0-3, 4-7, 8-11 and 12-15, so each band drives four bars.
 */
using UnityEngine;

public class StageDancingBars : MonoBehaviour
{
    // Renderers for all Bars
    [Space(10)]
    [Header("Bars Object Renerers")]
    [SerializeField] MeshRenderer[] barsRenerers;

    /// <summary>
    /// barsRenerers must hold at least sixteen renderers.
    /// </summary>
    [Space(10)] [SerializeField]
    // Scale multiplier for bars scale size
    private float scaleMultiplier;

    [SerializeField]
    // Bool to determain of the bars wont use the audiobuffer values or not
    private bool useBuffer;

    /// <summary>
    /// Overwritten on every tick as a scratch value, so a value set in the inspector only lasts
    /// until the first update.
    /// </summary>
    [SerializeField]
    // Audio sampler for all 16 bars 
    private float audioSamplerFrequency;

    //Noraml frequency bands range
    private float normalFrequencyRange;

    // Scale vector object to be assigned to bars renerers
    Vector3 scale = new Vector3(0.1f, 0.1f, 0.0f);
     
    //Intializing normal frequency range for game functionality

    private void Start()
    {
        // For example, a scaleMultiplier of 6 gives 6 / 3 * 2 = 4.
        normalFrequencyRange = scaleMultiplier / 3f * 2f;
        // InvokeRepeating finds the method by its name string, so renaming UpdateBarsScale
        // silently stops the updates.
        InvokeRepeating("UpdateBarsScale", 0.1f, 0.05f);
    }

    #region useBuffer functionality on or off
    void UpdateBarsScale()
    {
        if (useBuffer)
        {
            #region BUFFER VALUE FOR SCALING
            for (int i = 0; i < 4; i++)
            {
                // For example, a band value of 0.8 times a multiplier of 10 gives 8, which the
                // clamp cuts to 5; a negative product becomes 0.
                audioSamplerFrequency = AudioSampler.instance._freqBandsBuffer[i] * scaleMultiplier;
                // Reading .material gives each renderer its own material instance, so every bar
                // can carry its own random colour.
                barsRenerers[i].material.color = RandomColorGenrator.instance.GetRandomeColor();
                // The shared scale vector keeps x and y at 0.1, and only z changes from bar to
                // bar.
                scale.z = Mathf.Clamp(audioSamplerFrequency, 0, 5);
                barsRenerers[i].transform.localScale = scale;
            }

            for (int i = 0; i < 4; i++)
            {
                audioSamplerFrequency = AudioSampler.instance._freqBandsBuffer[i] * scaleMultiplier;
                barsRenerers[4 + i].material.color = RandomColorGenrator.instance.GetRandomeColor();
                scale.z = Mathf.Clamp(audioSamplerFrequency, 0, 5);
                barsRenerers[4 + i].transform.localScale = scale;
            }

            for (int i = 0; i < 4; i++)
            {
                audioSamplerFrequency = AudioSampler.instance._freqBandsBuffer[i] * scaleMultiplier;
                barsRenerers[8 + i].material.color = RandomColorGenrator.instance.GetRandomeColor();
                scale.z = Mathf.Clamp(audioSamplerFrequency, 0, 5);
                barsRenerers[8 + i].transform.localScale = scale;
            }

            for (int i = 0; i < 4; i++)
            {
                audioSamplerFrequency = AudioSampler.instance._freqBandsBuffer[i] * scaleMultiplier;
                barsRenerers[12 + i].material.color = RandomColorGenrator.instance.GetRandomeColor();
                scale.z = Mathf.Clamp(audioSamplerFrequency, 0, 5);
                barsRenerers[12 + i].transform.localScale = scale;
            }
            #endregion
        }
        else
        {
            #region FREQ BANDS VALUES FOR SCALING
            for (int i = 0; i < 4; i++)
            {
                // This branch has the same layout as the buffer branch but reads the _freqBands
                // values instead.
                audioSamplerFrequency = AudioSampler.instance._freqBands[i] * scaleMultiplier;
                barsRenerers[i].material.color = RandomColorGenrator.instance.GetRandomeColor();
                scale.z = Mathf.Clamp(audioSamplerFrequency, 0, 5);
                barsRenerers[i].transform.localScale = scale;
            }

            for (int i = 0; i < 4; i++)
            {
                audioSamplerFrequency = AudioSampler.instance._freqBands[i] * scaleMultiplier;
                barsRenerers[4 + i].material.color = RandomColorGenrator.instance.GetRandomeColor();
                scale.z = Mathf.Clamp(audioSamplerFrequency, 0, 5);
                barsRenerers[4 + i].transform.localScale = scale;
            }

            for (int i = 0; i < 4; i++)
            {
                audioSamplerFrequency = AudioSampler.instance._freqBands[i] * scaleMultiplier;
                barsRenerers[8 + i].material.color = RandomColorGenrator.instance.GetRandomeColor();
                scale.z = Mathf.Clamp(audioSamplerFrequency, 0, 5);
                barsRenerers[8 + i].transform.localScale = scale;
            }

            for (int i = 0; i < 4; i++)
            {
                audioSamplerFrequency = AudioSampler.instance._freqBands[i] * scaleMultiplier;
                barsRenerers[12 + i].material.color = RandomColorGenrator.instance.GetRandomeColor();
                scale.z = Mathf.Clamp(audioSamplerFrequency, 0, 5);
                barsRenerers[12 + i].transform.localScale = scale;
            }
            #endregion
        }

    }

    #endregion

}
