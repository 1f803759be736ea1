/*
 * Blinks four groups of stage-light sprites to the music. Start schedules one Blink method per
 * group every 0.1 seconds, starting after 1 second. Each method compares one AudioSampler value
 * with its group's threshold: _freqBands when UseAudioBands is set, otherwise _samples, always at
 * the group's freqBandForLine index. Above the threshold the group takes its band colour at
 * maxLightOpacity. Otherwise it keeps the colour of its first sprite and drops alpha to
 * minLightOpacity. All four methods share the spriteColor scratch field.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageLight_AudioControlled : MonoBehaviour

{
    [Header("Light Opacity")]
    [SerializeField] private bool UseAudioBands;
    [SerializeField] private bool UseAudioSamples;

    // Stag Lights Values
    [Space(10)]
    [Header("Stage Light as Sprite Renderers")]
    #region List of Stag Lights
    [SerializeField] private SpriteRenderer[] stageLightList1;
    /// <summary>
    /// Each list needs at least one sprite, because the dimming branch reads element 0.
    /// </summary>
    [SerializeField] private SpriteRenderer[] stageLightList2;
    [SerializeField] private SpriteRenderer[] stageLightList3;
    [SerializeField] private SpriteRenderer[] stageLightList4;
    #endregion

    [Space(10)]
    [Header("Freqs Band for Stage Lights")]
    //Beats Frequecy Band Level Controllers
    [SerializeField] int freqBandForLine1;
    /// <summary>
    /// Each index must be valid in both _freqBands and _samples, since either array may be read
    /// with it.
    /// </summary>
    [SerializeField] int freqBandForLine2;
    [SerializeField] int freqBandForLine3;
    [SerializeField] int freqBandForLine4;

    [Space(10)]
    [Header("Band Colors")]
    //Beats Color Of The Lines
    [SerializeField] Color band1Color;
    [SerializeField] Color band2Color;
    [SerializeField] Color band3Color;
    [SerializeField] Color band4Color;

    [Space(10)]
    [Header("Light Opacity")]
    //Beats Value Levels (Opaque or Not)
    [SerializeField, Range(0, 1)] float minLightOpacity;
    [SerializeField, Range(0, 1)] float maxLightOpacity;
    [Space(10)]
    [Header("Band Beat Detection Value")]

    [SerializeField, Range(0, 1)] float bandBeatValueLightList1;
    /// <summary>
    /// Range(0, 1) only limits the inspector slider and does not clamp values set from code.
    /// </summary>
    [SerializeField, Range(0, 1)] float bandBeatValueLightList2;
    [SerializeField, Range(0, 1)] float bandBeatValueLightList3;
    [SerializeField, Range(0, 1)] float bandbeatValueLightList4;
    [Space(10)]
    [Header("Sample Beat Detection Value")]

    [SerializeField, Range(0, 1)] float sampleBeatValueLightList1;
    [SerializeField, Range(0, 1)] float sampleBeatValueLightList2;
    [SerializeField, Range(0, 1)] float sampleBeatValueLightList3;
    [SerializeField, Range(0, 1)] float sampleBeatValueLightList4;

    [Space(20)]
    [Header("Stage color")]

    Color spriteColor;

    // Start is called before the first frame update
    void Start()
    {
        // The four methods are called by name string, so renaming one silently stops that group.
        InvokeRepeating("LightList1Blink", 1.0f, 0.1f);
        InvokeRepeating("LightList2Blink", 1.0f, 0.1f);
        InvokeRepeating("LightList3Blink", 1.0f, 0.1f);
        InvokeRepeating("LightList4Blink", 1.0f, 0.1f);
    }

    void LightBlick()
    {}
  
    void LightList1Blink()
	{
        if (UseAudioBands)
		{
            // For example, with a threshold of 0.3, a band value of 0.4 lights the group in
            // band1Color at maxLightOpacity, while 0.2 dims it.
            if (AudioSampler.instance._freqBands[freqBandForLine1] > bandBeatValueLightList1)
            {
                spriteColor = band1Color;
                spriteColor.a = maxLightOpacity;
                for (int i = 0; i < stageLightList1.Length; i++)
                {
                    stageLightList1[i].color = spriteColor;
                }
            }
            else
            {
                // Dimming keeps the colour currently on element 0, so after a beat the group fades
                // in its band colour instead of changing hue. Only alpha is lowered.
                spriteColor = stageLightList1[0].color;
                spriteColor.a = minLightOpacity;
                for (int i = 0; i < stageLightList1.Length; i++)
                {
                    stageLightList1[i].color = spriteColor;
                }
            }
        }
		else if (AudioSampler.instance._samples[freqBandForLine1] > sampleBeatValueLightList1)
        {
            spriteColor = band1Color;
            spriteColor.a = maxLightOpacity;
            for (int i = 0; i < stageLightList1.Length; i++)
            {
                stageLightList1[i].color = spriteColor;
            }
        }
        else
        {
            spriteColor = stageLightList1[0].color;
            spriteColor.a = minLightOpacity;
            for (int i = 0; i < stageLightList1.Length; i++)
            {
                stageLightList1[i].color = spriteColor;
            }
        }
    }
    /// <summary>
    /// Works like LightList1Blink but uses the second group's list, band index, colour and
    /// thresholds.
    /// </summary>
    void LightList2Blink()
    {
        if (UseAudioBands)
        {
			if (AudioSampler.instance._freqBands[freqBandForLine2] > bandBeatValueLightList2)
			{
				spriteColor = band2Color;
				spriteColor.a = maxLightOpacity;
				for (int i = 0; i < stageLightList2.Length; i++)
				{
					stageLightList2[i].color = spriteColor;
				}
			}
			else
			{
				spriteColor = stageLightList2[0].color;
				spriteColor.a = minLightOpacity;
				for (int i = 0; i < stageLightList2.Length; i++)
				{
					stageLightList2[i].color = spriteColor;
				}
			}
		}
		else if(AudioSampler.instance._samples[freqBandForLine2] > sampleBeatValueLightList2)
        {
            spriteColor = band2Color;
            spriteColor.a = maxLightOpacity;
            for (int i = 0; i < stageLightList2.Length; i++)
            {
                stageLightList2[i].color = spriteColor;
            }
        }
        else
        {
            spriteColor = stageLightList2[0].color;
            spriteColor.a = minLightOpacity;
            for (int i = 0; i < stageLightList2.Length; i++)
            {
                stageLightList2[i].color = spriteColor;
            }
        }
    }
    /// <summary>
    /// Works like LightList1Blink but uses the third group's fields.
    /// </summary>
    void LightList3Blink()
    {
        if (UseAudioBands)
		{
			if (AudioSampler.instance._freqBands[freqBandForLine3] > bandBeatValueLightList3)
			{
				spriteColor = band3Color;
				spriteColor.a = maxLightOpacity;
				for (int i = 0; i < stageLightList3.Length; i++)
				{
					stageLightList3[i].color = spriteColor;
				}
			}
			else
			{
				spriteColor = stageLightList3[0].color;
				spriteColor.a = minLightOpacity;
				for (int i = 0; i < stageLightList3.Length; i++)
				{
					stageLightList3[i].color = spriteColor;
				}
			}
		}
		else if (AudioSampler.instance._samples[freqBandForLine3] > sampleBeatValueLightList3)
        {
            spriteColor = band3Color;
            spriteColor.a = maxLightOpacity;
            for (int i = 0; i < stageLightList3.Length; i++)
            {
                stageLightList3[i].color = spriteColor;
            }
        }
        else
        {
            spriteColor = stageLightList3[0].color;
            spriteColor.a = minLightOpacity;
            for (int i = 0; i < stageLightList3.Length; i++)
            {
                stageLightList3[i].color = spriteColor;
            }
        }
    }
    /// <summary>
    /// Works like LightList1Blink but uses the fourth group's fields. The band threshold is the
    /// field spelled bandbeatValueLightList4.
    /// </summary>
    void LightList4Blink()
    {
        if (UseAudioBands)
		{
			if (AudioSampler.instance._freqBands[freqBandForLine4] > bandbeatValueLightList4)
			{
				spriteColor = band4Color;
				spriteColor.a = maxLightOpacity;
				for (int i = 0; i < stageLightList4.Length; i++)
				{
					stageLightList4[i].color = spriteColor;
				}
			}
			else
			{
				spriteColor = stageLightList4[0].color;
				spriteColor.a = minLightOpacity;
				for (int i = 0; i < stageLightList4.Length; i++)
				{
					stageLightList4[i].color = spriteColor;
				}
			}
		}
		else if (AudioSampler.instance._samples[freqBandForLine4] > sampleBeatValueLightList4)
        {
            spriteColor = band4Color;
            spriteColor.a = maxLightOpacity;
            for (int i = 0; i < stageLightList4.Length; i++)
            {
                stageLightList4[i].color = spriteColor;
            }
        }
        else
        {
            // As in the other groups, the dimmed colour comes from the first sprite, so this group
            // must not be empty.
            spriteColor = stageLightList4[0].color;
            spriteColor.a = minLightOpacity;
            for (int i = 0; i < stageLightList4.Length; i++)
            {
                stageLightList4[i].color = spriteColor;
            }
        }
    }
}
