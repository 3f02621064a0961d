namespace ValtaVel.Internal
{
    using global::System.Runtime.CompilerServices;

    /// <summary>
    /// A render layer with no content of its own.
    /// </summary>
    internal class BlankLayer : RenderLayer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BlankLayer()
        {
        }
    }
}
