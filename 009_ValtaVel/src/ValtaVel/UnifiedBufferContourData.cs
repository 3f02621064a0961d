/*
 * Bundles one contour's drawing data: layout, preview and texture matrices, a colour, a texture
 * index and a forced-colour flag. All are set once in the constructor and exposed read-only.
 */
using GarviZo;
using SharpDX.Direct3D11;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
	public class UnifiedBufferContourData
	{
		/// <summary>
		/// Every field is readonly and every property has only a getter, so a changed colour or
		/// matrix needs a new instance.
		/// </summary>
		private readonly bool forcedColor;
		private readonly BasicMatrix layout;

		private readonly BasicMatrix preview;

		private readonly BasicMatrix texture;

		private readonly Color color;

		private readonly uint textureIndex;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UnifiedBufferContourData(BasicMatrix layout, BasicMatrix preview, BasicMatrix texture, Color color, uint textureIndex, bool forcedColor) {
			this.layout = layout;
			this.preview = preview;
			this.texture = texture;
			this.color = color;
			this.textureIndex = textureIndex;
			this.forcedColor = forcedColor;
        }

		public bool ForcedColor { [MethodImpl(MethodImplOptions.NoInlining)] get { return forcedColor; } }
		public BasicMatrix Layout { [MethodImpl(MethodImplOptions.NoInlining)] get { return layout; } }
		public BasicMatrix Preview { [MethodImpl(MethodImplOptions.NoInlining)] get { return preview; } }
		public BasicMatrix Texture { [MethodImpl(MethodImplOptions.NoInlining)] get { return texture; } }
		public Color Color { [MethodImpl(MethodImplOptions.NoInlining)] get { return color; } }
		public uint TextureIndex { [MethodImpl(MethodImplOptions.NoInlining)] get { return textureIndex; } }
	}
}
