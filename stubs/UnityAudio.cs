// Stand-in for Unity's AudioClip and AudioSource, not Unity's code: a clip holds its samples, and a
// source plays one on the player loop's clock and gives the real magnitude spectrum at its play
// position, computed with MathNet.Numerics.
using System;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float[] data;
        internal int channels, frequency;

        /// <summary>
        /// Length in seconds.
        /// </summary>
        public float length { get { return (float)data.Length / channels / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, data = new float[lengthSamples * channels], channels = channels, frequency = frequency };
        }

        /// <summary>
        /// Copies interleaved samples into the clip from sample frame offsetSamples on.
        /// </summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            int offset = offsetSamples * channels;
            Array.Copy(data, 0, this.data, offset, Math.Min(data.Length, this.data.Length - offset));
            return true;
        }

        internal float Sample(int index, int channel)
        {
            return index >= 0 && index * channels < data.Length ? data[index * channels + channel] : 0f;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float startTime;
        bool played;

        /// <summary>
        /// True from Play until the clip's length has passed.
        /// </summary>
        public bool isPlaying { get { return played && clip != null && Time.time - startTime < clip.length; } }

        /// <summary>
        /// Plays the clip from its start at the current time.
        /// </summary>
        public void Play()
        {
            startTime = Time.time;
            played = true;
        }

        /// <summary>
        /// Fills samples with the magnitude spectrum of the 2 x samples.Length clip samples from the
        /// play position on, Blackman-windowed, each bin divided by that size; zeros while not playing.
        /// </summary>
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            int size = samples.Length * 2;
            int start = isPlaying ? (int)((Time.time - startTime) * clip.frequency) : 0;
            double[] blackman = Window.Blackman(size);
            Complex32[] spectrum = new Complex32[size];
            for (int i = 0; i < size; i++)
            {
                spectrum[i] = new Complex32(isPlaying ? clip.Sample(start + i, channel) * (float)blackman[i] : 0f, 0f);
            }
            Fourier.Forward(spectrum, FourierOptions.NoScaling);
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = spectrum[i].Magnitude / size;
            }
        }
    }
}
