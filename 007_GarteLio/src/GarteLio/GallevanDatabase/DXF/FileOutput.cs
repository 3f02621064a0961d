/*
 * How the output is split: one file per job, slab or layer.
 */
#pragma warning disable 1591

namespace GarteLio.GallevanDatabase.DXF
{
    public enum FileOutput
    {
        OneFilePerJob,
        OneFilePerSlab,
        OneFilePerLayer
    }
}
