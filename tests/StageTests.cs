/*
 * Checks the audio-driven stage scripts against the sampler that Stage sets up. Most scripts are
 * placed twice: once on band 3, which the tone fills, and once on band 7, which stays near 0.
 * Scripts are built with Script and configured by field name through Set. Run then steps enough
 * frames for the values to settle before the scale, field of view, range, material, colour or
 * child count is compared. Colours are checked against SceneTest's colors array, which Stage hands
 * to RandomColorGenrator.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The stage scripts on a sampler playing a 440 Hz tone: band 3 is about 3.7, band 7 near 0.
/// </summary>
public class StageTests : SceneTest
{
    [Fact]
    public void CubesFollowTheirBandOrItsBuffer()
    {
        // The 0.3 s tone ends before the 0.5 s run does, so the raw band has fallen to 0 while the
        // buffer still holds more than 3.
        AudioSampler sampler = Stage(0.3f, useBuffer: true);
        CuberDance raw = Script<CuberDance>(), buffered = Script<CuberDance>();
        raw.useBandNo = buffered.useBandNo = 3;
        raw.sizeRequlator = buffered.sizeRequlator = 2f;
        buffered.useBufferValue = true;
        Run(0.5f);
        Assert.Equal(0f, raw.transform.localScale.y);
        Assert.True(sampler._freqBandsBuffer[3] > 3f);
        // The buffered cube's height is the buffer value times a sizeRequlator of 2.
        Assert.Equal(sampler._freqBandsBuffer[3] * 2f, buffered.transform.localScale.y);
    }

    [Fact]
    public void CameraWidensAboveTheBeatAndSnapsBackBelowIt()
    {
        Stage();
        Camera loud = Dancer(3), quiet = Dancer(7);
        Run(0.5f);
        // Band 3 exceeds beatValue 0.5 and widens the view to its 62 cap. Band 7 stays below the
        // threshold and leaves the view at 60.
        Assert.Equal(62f, loud.fieldOfView);
        Assert.Equal(60f, quiet.fieldOfView);
    }

    static Camera Dancer(int band)
    {
        return Script<DancingCamera>().Set("beatFreq", band).Set("beatValue", 0.5f).Set("scaleRegulater", 0.5f)
            .Set("minFiledOfView", 40f).Set("maxFiledOfView", 62f).GetComponent<Camera>();
    }

    [Fact]
    public void CircleScalesWithinItsBoundsInARandomColour()
    {
        Stage();
        SpriteRenderer loud = Circle(3), quiet = Circle(7);
        Run(0.5f);
        // Band 3 times the multiplier of 10 overshoots the circle's upper bound, so x and y sit at
        // 3.5 while z stays 1. Band 7 leaves the circle at 1.
        Assert.Equal(new Vector3(3.5f, 3.5f, 1f), loud.transform.localScale);
        Assert.Equal(new Vector3(1f, 1f, 1f), quiet.transform.localScale);
        Assert.Contains(loud.color, colors);
    }

    static SpriteRenderer Circle(int band)
    {
        GameObject ring = new GameObject("Ring");
        SpriteRenderer sprite = ring.AddComponent<SpriteRenderer>();
        Script<DancingCircule>().Set("dancingRingObject", ring.transform).Set("spriteRenderer", sprite)
            .Set("useBand", true).Set("scaleMultiplier", 10f).Set("freqOrBandNumber", band);
        return sprite;
    }

    [Fact]
    public void RingsSpawnPerTickAboveTheThresholdAndDestroyThemselves()
    {
        Stage();
        GameObject prefab = new GameObject("Ring prefab");
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<DestroyGenratedRing>();
        Transform bands = Script<DancingRings>().Set("ringObject", prefab).Set("useBands", true)
            .Set("bandNumber", 3).Set("bandBeatValue", 0.5f).transform;
        Transform samples = Script<DancingRings>().Set("ringObject", prefab).Set("sampleNumber", 10)
            .Set("sampleBeatValue", 0.5f).transform;
        // Band 3 spawns five rings in 0.55 s. The sample-driven rings on sample 10 stay under
        // their threshold and spawn none.
        Run(0.55f);
        Assert.Equal(5, bands.childCount);
        Assert.Equal(0, samples.childCount);
        GameObject ring = bands.GetChild(0).gameObject;
        Assert.Contains(ring.GetComponent<SpriteRenderer>().color, colors);
        // DestroyGameObject removes the ring, so four are left after the next frame.
        ring.SendMessage("DestroyGameObject");
        PlayerLoop.Frame();
        Assert.Equal(4, bands.childCount);
    }

    [Fact]
    public void HaloRangeStaysWithinItsBounds()
    {
        Stage();
        Light loud = Halo(3), quiet = Halo(7);
        Run(0.5f);
        // The range is capped at 5 on band 3 and floored at 1 on band 7.
        Assert.Equal(5f, loud.range);
        Assert.Equal(1f, quiet.range);
    }

    static Light Halo(int band)
    {
        GameObject halo = new GameObject("Halo");
        Light light = halo.AddComponent<Light>();
        halo.AddComponent<MusicEffectOnSpawner>().Set("beatFreq", band).Set("scaleMultiplier", 10f);
        return light;
    }

    [Fact]
    public void StageTakesTheBeatMaterialAboveTheThreshold()
    {
        Stage();
        Material beat = new Material(), calm = new Material();
        MeshRenderer loud = Blink(3, beat, calm), quiet = Blink(7, beat, calm);
        Run(1.2f);
        // Band 3 beats, so its stage takes the beat material. Band 7 keeps the calm material.
        Assert.Same(beat, loud.material);
        Assert.Same(calm, quiet.material);
    }

    static MeshRenderer Blink(int band, Material beat, Material calm)
    {
        MeshRenderer stage = new GameObject("Stage").AddComponent<MeshRenderer>();
        StageBeatBlinking blinking = Script<StageBeatBlinking>().Set("stageRender", stage).Set("UseAudioBands", true)
            .Set("stageBeatFreq", band).Set("stageBeatValue", 0.5f);
        blinking.stageBeatColor = beat;
        blinking.stageNonBeatColor = calm;
        return stage;
    }

    [Fact]
    public void BarsTakeTheirDepthFromTheBandsOrTheBuffer()
    {
        Stage(0.3f, useBuffer: true);
        MeshRenderer[] raw = Bars(false), buffered = Bars(true);
        Run(0.5f);
        // Bar 3 of the raw set reads a band that has fallen to 0 after the 0.3 s tone. Bar 15 of
        // the buffered set still has a depth of 5. Both keep 0.1 on x and y.
        Assert.Equal(new Vector3(0.1f, 0.1f, 0f), raw[3].transform.localScale);
        Assert.Equal(new Vector3(0.1f, 0.1f, 5f), buffered[15].transform.localScale);
        Assert.All(raw.Concat(buffered), bar => Assert.Contains(bar.material.color, colors));
    }

    static MeshRenderer[] Bars(bool useBuffer)
    {
        MeshRenderer[] bars = Enumerable.Range(0, 16).Select(i => new GameObject("Bar " + i).AddComponent<MeshRenderer>()).ToArray();
        Script<StageDancingBars>().Set("barsRenerers", bars).Set("scaleMultiplier", 10f).Set("useBuffer", useBuffer);
        return bars;
    }

    [Fact]
    public void LightRowsLightInTheirColourOrDimKeepingTheirs()
    {
        Stage();
        // The unlit colour is distinctive, which shows that dim rows keep their own RGB and change
        // only alpha.
        Color unlit = new Color(0.2f, 0.4f, 0.6f);
        SpriteRenderer[][] rows = new SpriteRenderer[4][];
        StageLight_AudioControlled lights = Script<StageLight_AudioControlled>().Set("UseAudioBands", true)
            .Set("minLightOpacity", 0.1f).Set("maxLightOpacity", 0.9f);
        for (int row = 1; row <= 4; row++)
        {
            rows[row - 1] = new[] { new GameObject("Light").AddComponent<SpriteRenderer>(), new GameObject("Light").AddComponent<SpriteRenderer>() };
            Array.ForEach(rows[row - 1], light => light.color = unlit);
            // Odd rows follow band 3 and even rows band 7. Row 4's threshold field is named with
            // bandbeat instead of bandBeat, which is why the name is chosen per row.
            lights.Set("stageLightList" + row, rows[row - 1]).Set("freqBandForLine" + row, row % 2 == 1 ? 3 : 7)
                .Set("band" + row + "Color", new Color(0f, row / 4f, 0f)).Set((row == 4 ? "bandbeat" : "bandBeat") + "ValueLightList" + row, 0.5f);
        }
        Run(1.2f);
        for (int row = 1; row <= 4; row++)
        {
            // Lit rows take their band colour at maxLightOpacity 0.9. Dim rows keep the unlit RGB
            // at minLightOpacity 0.1.
            Color expected = row % 2 == 1 ? new Color(0f, row / 4f, 0f, 0.9f) : new Color(0.2f, 0.4f, 0.6f, 0.1f);
            Assert.All(rows[row - 1], light => Assert.Equal(expected, light.color));
        }
    }

    [Fact]
    public void BeatParticlesPlayTheIdleSystemAndSkipWhenBothPlay()
    {
        Stage();
        // Each system lasts 0.25 s, so the first can finish while the second still plays, and the
        // later checks depend on this.
        ParticleSystem[] nodes = Particles();
        Script<BeatMusicNodeParticels>().Set("nodeParticle1", nodes[0]).Set("nodeParticle2", nodes[1])
            .Set("beatFreq", 3).Set("scaleMultiplier", 1f).Set("beatValue", 0.5f);
        Run(7 / 60f); // the first beat check, at frame 7
        Assert.True(nodes[0].isPlaying);
        Assert.False(nodes[1].isPlaying);
        // Within the next 0.1 s, a check finds the first system busy and starts the second.
        Run(0.1f);
        Assert.True(nodes[1].isPlaying);
        Run(10 / 60f); // the check at frame 19 found both playing
        Assert.False(nodes[0].isPlaying);
        Assert.True(nodes[1].isPlaying);
        Run(7 / 60f); // the check at frame 25 found the first idle
        Assert.True(nodes[0].isPlaying);
        Assert.False(nodes[1].isPlaying);
    }

    static ParticleSystem[] Particles()
    {
        return Enumerable.Range(0, 2).Select(i => new GameObject("Particles " + i).AddComponent<ParticleSystem>())
            .Select(particles => { particles.duration = 0.25f; return particles; }).ToArray();
    }

    [Fact]
    public void SmashBurstsTakeAFreeSlotAtThePosition()
    {
        ParticleSystem[] red = Particles(), blue = Particles();
        Script<BeatsSmashParticlesController>().Set("RedCubeDestructionParticles", red).Set("BlueCubeDestructionParticles", blue);
        // One frame lets the controller set itself as instance.
        PlayerLoop.Frame();
        BeatsSmashParticlesController smash = BeatsSmashParticlesController.instance;
        (Action<Vector3> play, ParticleSystem[] slots)[] colours = { (smash.PlayRedDestructionParticle, red), (smash.PlayBlueDestructionParticle, blue) };
        foreach ((Action<Vector3> play, ParticleSystem[] slots) in colours)
        {
            // Three smashes on two slots: the first two take slots 0 and 1 at x = 1 and x = 2. The
            // third finds no slot free, so both slots keep their positions.
            for (int smashes = 1; smashes <= 3; smashes++)
            {
                play(new Vector3(smashes, 0f, 0f));
            }
            Assert.All(slots, slot => Assert.True(slot.isEmitting));
            Assert.Equal(new Vector3(1f, 0f, 0f), slots[0].transform.localPosition);
            Assert.Equal(new Vector3(2f, 0f, 0f), slots[1].transform.localPosition);
        }
    }
}
