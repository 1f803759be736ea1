/*
 * Checks AudioSampler's band values for a 440 Hz tone, the rule of a single instance, and the band
 * buffer's rise and fall. The first test plays the tone through Stage and rebuilds band 3 from
 * _samples. The second writes _freqBands by hand and calls BandBufferCalculator directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioSamplerTests : SceneTest
{
    [Fact]
    public void ToneLandsInItsBandAndASecondSamplerDestroysItself()
    {
        AudioSampler sampler = Stage();
        // A second sampler must destroy its own object and leave instance pointing at the first.
        new GameObject("Second sampler").AddComponent<AudioSampler>();
        Run(0.5f);
        Assert.Same(sampler, AudioSampler.instance);
        Assert.Null(GameObject.Find("Second sampler"));
        // Band 3 weighs bins 7 to 14 by their index + 1 and divides by every bin read so far.
        Assert.Equal(Enumerable.Range(7, 8).Sum(bin => sampler._samples[bin] * (bin + 1)) / 15f * 10f, sampler._freqBands[3], 4);
        // The tone must put more into band 3 than into any other band.
        for (int band = 0; band < 8; band++)
        {
            Assert.True(band == 3 || sampler._freqBands[3] > sampler._freqBands[band], "band " + band);
        }
    }

    [Fact]
    public void BufferedBandsRiseAtOnceAndFallByAGrowingStep()
    {
        AudioSampler sampler = Script<AudioSampler>();
        sampler.useBuffer = true;
        PlayerLoop.Frame();
        // A band above its buffer is copied into the buffer at once.
        sampler._freqBands[0] = 1f;
        sampler.BandBufferCalculator();
        Assert.Equal(1f, sampler._freqBandsBuffer[0]);
        // As the band drops to 0, the buffer falls by a step that grows: 1 − 0.003 = 0.997, then
        // 0.997 − 0.0033 = 0.9937.
        sampler._freqBands[0] = 0f;
        sampler.BandBufferCalculator();
        Assert.Equal(0.997f, sampler._freqBandsBuffer[0], 5);
        sampler.BandBufferCalculator();
        Assert.Equal(0.9937f, sampler._freqBandsBuffer[0], 5);
    }
}
