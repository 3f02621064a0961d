using SlimDX;
using SlimDX.Direct3D9;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
    public partial class ThickenEffect : RenderLayerEffect
    {
        // Sets the size of the texture being used, important for sampling purposes by shader
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTextureSize(int width, int height)
        {
        }
    }
}
