/*
 * Hard-clips each sample from a source at the Fuzz threshold after applying gain, then blends the
 * clipped and dry signals by Mix and writes the result back into the caller's buffer.
 */
namespace TelbeRo.PelleVio;

using NAudio.Wave;
using System;

public class FuzzDistortionWaveProvider : ISampleProvider
{
    private readonly ISampleProvider source;

    public FuzzDistortionWaveProvider(ISampleProvider source)
    {
        this.source = source;
    }

    /// <summary>
    /// The ranges in these comments are not enforced; any float value is used as given.
    /// </summary>
    public float Gain { get; set; } = 1.0f;    // 1–10
    public float Fuzz { get; set; } = 0.5f;    // threshold 0.1–0.9
    public float Mix { get; set; } = 1.0f;     // 0–1

    public int Read(float[] buffer, int offset, int count)
    {
        var samplesRead = this.source.Read(buffer, offset, count);

        for (int n = 0; n < samplesRead; n++)
        {
            int index = offset + n;
            float input = buffer[index];

            // Apply drive
            var driven = input * this.Gain;

            // Clip at the fuzz threshold
            var clipped = Math.Max(-this.Fuzz, Math.Min(this.Fuzz, driven));
            var distorted = clipped;

            // Mix dry/wet
            float mix = this.Mix;
            // Example: input 0.3 with Gain 3 drives to 0.9 and clips to a Fuzz of 0.5; with Mix
            // 0.5 the output is 0.3*0.5 + 0.5*0.5 = 0.4.
            buffer[index] = input * (1 - mix) + distorted * mix;
        }

        return samplesRead;
    }

    public WaveFormat WaveFormat => this.source.WaveFormat;
}
