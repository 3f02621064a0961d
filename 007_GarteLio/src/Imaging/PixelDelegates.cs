using System.Drawing;

namespace Imaging {
	/// <summary>Decides whether the gapless fill takes a pixel of the given color.</summary>
	internal delegate bool AcceptedPixel(Color color);

	/// <summary>Decides whether two neighbouring pixel colors are close enough for the fill to cross.</summary>
	internal delegate bool AllowedPixelDiffs(Color first, Color second);
}
