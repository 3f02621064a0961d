using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace Imaging
{
	/// <summary>
	/// A bitmap of on/off pixels that can be blended onto other bitmaps in a colour.
	/// </summary>
	public class EditableBinaryBitmap : EditableBitmap
	{
		#region Pixel Setter and Getter

		/// <summary>
		/// Colour used when a blend call takes no explicit colour.
		/// </summary>
		private Color _defaultBlendColor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetBinaryPixel(int x, int y, bool on)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetBinaryPixel(int x, int y)
		{
			return true;
		}

		public Color DefaultBlendColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(Color);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BlendFrom(EditableBitmap source)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BlendFrom(EditableBitmap source, Rectangle area)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void BlendWith(EditableBitmap blendTarget)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void BlendWith(EditableBitmap blendTarget, Rectangle area)
		{
		}

		/// <summary>
		/// These overloads take the blend colour per call instead of using DefaultBlendColor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BlendWith(EditableBitmap blendTarget, Color blendColor)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BlendWith(EditableBitmap blendTarget, Color blendColor, Rectangle area)
		{
		}
		#endregion
	}
}
