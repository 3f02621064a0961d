/*
 * Wraps a sample source and runs each sample it returns through a low-pass biquad filter,
 * overwriting the caller's buffer. SetLowPassFilter must be called before the first Read, because
 * the filter is only created there, from the source's sample rate.
 */
namespace TelbeRo.PelleVio;

using NAudio.Dsp;
using NAudio.Wave;

public class BiQuadFilterProvider : ISampleProvider
{
    private readonly ISampleProvider source;
    private BiQuadFilter filter;

    public BiQuadFilterProvider(ISampleProvider source)
    {
        this.source = source;
    }

    // For example, lowpass filter:
    public void SetLowPassFilter(float frequency, float q)
    {
        var sampleRate = (float)source.WaveFormat.SampleRate;
        filter = BiQuadFilter.LowPassFilter(sampleRate, frequency, q);
    }

    public int Read(float[] buffer, int offset, int count)
    {
        var samplesRead = source.Read(buffer, offset, count);

        // A single filter instance processes every sample in order, so interleaved channels share
        // its state.
        for (int n = 0; n < samplesRead; n++)
        {
            buffer[offset + n] = filter.Transform(buffer[offset + n]);
        }

        return samplesRead;
    }

    public WaveFormat WaveFormat => source.WaveFormat;
}
