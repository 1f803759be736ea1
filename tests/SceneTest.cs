using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with the scripts' singletons, the saved prefs and the ad
/// stand-ins reset. PlayerPrefs keeps its file in a folder of the tests' own.
/// </summary>
public abstract class SceneTest
{
    protected static readonly Color[] colors = { new Color(1f, 0f, 0f), new Color(0f, 0f, 1f) };

    static SceneTest()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "stage-tests"));
    }

    protected SceneTest()
    {
        PlayerLoop.Clear();
        AudioSampler.instance = null;
        AudioManager.instance = null;
        RandomColorGenrator.instance = null;
        BeatsSmashParticlesController.instance = null;
        PlayerPrefs.DeleteAll();
        typeof(AdsManager).GetField("_manager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AdsManager.iswait = AdsManager.iswaitA = false;
        MobileAds.Reset();
        HeyzapAds.noFill = false;
        Advertisement.Reset();
    }

    protected static void Run(float seconds)
    {
        for (int frame = (int)Math.Round(seconds * PlayerLoop.frameRate); frame > 0; frame--)
        {
            PlayerLoop.Frame();
        }
    }

    protected static T Script<T>() where T : MonoBehaviour, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>
    /// A full-scale sine at 44100 Hz.
    /// </summary>
    protected static AudioClip Tone(float hz, float seconds)
    {
        float[] data = new float[(int)(seconds * 44100)];
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = MathF.Sin(2f * MathF.PI * hz * i / 44100);
        }
        AudioClip clip = AudioClip.Create(hz + " Hz", data.Length, 1, 44100, false);
        clip.SetData(data, 0);
        return clip;
    }

    /// <summary>
    /// An AudioSampler playing a 440 Hz tone of that length, which lands in band 3, and the colours
    /// for the scripts that use RandomColorGenrator.
    /// </summary>
    protected static AudioSampler Stage(float seconds = 10f, bool useBuffer = false)
    {
        AudioSampler sampler = Script<AudioSampler>();
        sampler.useBuffer = useBuffer;
        AudioSource source = sampler.GetComponent<AudioSource>();
        source.clip = Tone(440f, seconds);
        source.Play();
        Script<RandomColorGenrator>().Set("colorsList", colors);
        return sampler;
    }

    /// <summary>
    /// What the action and the next few frames print.
    /// </summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
            Run(0.05f);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Trim();
    }
}
