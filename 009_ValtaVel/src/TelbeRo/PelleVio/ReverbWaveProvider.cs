namespace TelbeRo.PelleVio;

using NAudio.Wave;

public class ReverbWaveProvider : ISampleProvider
{
    private readonly ISampleProvider source;
    private readonly float[] delayBuffer;
    private int position;

    public float Decay { get; set; } = 0.5f;   // feedback amount (0–1)
    public float DelayMs { get; set; } = 300;  // echo time in ms

    public ReverbWaveProvider(ISampleProvider source)
    {
        this.source = source;
        // Sized once from DelayMs, so later DelayMs changes do not resize it. At 44100 Hz, 300 ms
        // and 2 channels this is 13230 × 2 = 26460 slots.
        int delaySamples = (int)(source.WaveFormat.SampleRate * DelayMs / 1000) * source.WaveFormat.Channels;
        delayBuffer = new float[delaySamples];
    }

    public int Read(float[] buffer, int offset, int count)
    {
        var samplesRead = source.Read(buffer, offset, count);

        // The echo is output at full level and only the stored copy is scaled by Decay, so each
        // later repeat shrinks by Decay.
        for (int n = 0; n < samplesRead; n++)
        {
            int index = offset + n;
            float input = buffer[index];

            // Read echo
            var echo = delayBuffer[position];

            // Mix delayed signal back in
            var feedback = input + echo * Decay;

            // Store new signal in buffer for next delay cycle
            delayBuffer[position] = feedback;

            // Output: original + echo
            buffer[index] = input + echo;

            // Advance buffer index
            position = (position + 1) % delayBuffer.Length;
        }

        return samplesRead;
    }

    public WaveFormat WaveFormat => source.WaveFormat;
}
