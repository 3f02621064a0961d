/*
 * Layer modes: none, one layer, two layers, or many layers.
 */
#pragma warning disable 1591

namespace GarteLio.GallevanDatabase.DXF
{
    public enum LayerMode
    {
        None, OneLayer, TwoLayers, ManyLayers
    }
}
