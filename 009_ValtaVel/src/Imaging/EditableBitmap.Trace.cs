using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Imaging
{
	public partial class EditableBitmap
	{
		/// <summary>
		/// Background colour of the image when the caller names none.
		/// </summary>
		public Color DefaultBackgroundColor { get; set; } = Color.White;

		/// <summary>
		/// Left and top of the area that the last TrimByBounds kept, in pixels of the image before
		/// it; 0 when the image was not trimmed.
		/// </summary>
		public int TrimmingMinx { get; private set; }

		public int TrimmingMiny { get; private set; }

		/// <summary>
		/// Cuts the image to the bounds of the traced outlines, grown by margin pixels on each
		/// side; where that area reaches past the image it is filled with the background colour.
		/// Without outlines the image stays whole.
		/// </summary>
		public void TrimByBounds(List<List<Point>> trace, Color background, int margin)
		{
			var points = trace.SelectMany(contour => contour).ToList();
			if (points.Count == 0)
				return;
			int minX = points.Min(p => p.X) - margin, maxX = points.Max(p => p.X) + margin;
			int minY = points.Min(p => p.Y) - margin, maxY = points.Max(p => p.Y) + margin;
			var trimmed = new EditableBitmap(maxX - minX + 1, maxY - minY + 1, PixelFormat);
			trimmed.Fill(background);
			Rectangle kept = Rectangle.Intersect(new Rectangle(minX, minY, trimmed.Width, trimmed.Height), new Rectangle(0, 0, Width, Height));
			for (int y = kept.Top; y < kept.Bottom; y++)
				Buffer.BlockCopy(bits, Offset(kept.X, y), trimmed.bits, trimmed.Offset(kept.X - minX, y - minY), kept.Width * bytesPerPixel);
			trimmed.CopyResolution(bitmap);
			Take(trimmed);
			TrimmingMinx = minX;
			TrimmingMiny = minY;
		}

		// the eight neighbours, clockwise from east (y grows downwards)
		private static readonly int[] dx = { 1, 1, 0, -1, -1, -1, 0, 1 };
		private static readonly int[] dy = { 0, 1, 1, 1, 0, -1, -1, -1 };

		/// <summary>
		/// The outer outlines of the areas that differ from the background: a pixel belongs to an
		/// area when one of its R, G, B values is more than tolerance away from the background's,
		/// and touching pixels (diagonals too) form one area. Each outline lists the area's border
		/// pixels clockwise from its top-left pixel; the outlines come in the order of those
		/// pixels, row by row.
		/// </summary>
		public List<List<Point>> CreateEdgeTrace(Color background, int tolerance)
		{
			int w = Width, h = Height;
			var foreground = new bool[w * h];
			ForEachPixel(i =>
			{
				Color c = GetPixel(i);
				foreground[i] = Math.Abs(c.R - background.R) > tolerance || Math.Abs(c.G - background.G) > tolerance || Math.Abs(c.B - background.B) > tolerance;
			});
			bool IsForeground(int x, int y) => x >= 0 && y >= 0 && x < w && y < h && foreground[y * w + x];

			var result = new List<List<Point>>();
			var done = new bool[w * h];
			var queue = new Queue<int>();
			for (int start = 0; start < w * h; start++)
			{
				if (!foreground[start] || done[start])
					continue;
				// mark the whole area so that it is traced once
				done[start] = true;
				queue.Enqueue(start);
				while (queue.Count > 0)
				{
					int i = queue.Dequeue();
					for (int d = 0; d < 8; d++)
					{
						int nx = i % w + dx[d], ny = i / w + dy[d];
						if (IsForeground(nx, ny) && !done[ny * w + nx])
						{
							done[ny * w + nx] = true;
							queue.Enqueue(ny * w + nx);
						}
					}
				}
				// Moore-neighbour tracing from the top-left pixel, whose west neighbour is background
				var first = new Point(start % w, start / w);
				var contour = new List<Point> { first };
				Point current = first;
				int back = 4, firstMove = -1;
				while (true)
				{
					int move = -1;
					for (int k = 1; k <= 8; k++)
					{
						int d = (back + k) % 8;
						if (IsForeground(current.X + dx[d], current.Y + dy[d]))
						{
							move = d;
							break;
						}
					}
					if (move < 0)
						break;                                   // a single pixel
					if (current == first && move == firstMove)
						break;                                   // round once
					if (firstMove < 0)
						firstMove = move;
					// the last background neighbour looked at, seen from the new pixel
					int px = current.X + dx[(move + 7) % 8], py = current.Y + dy[(move + 7) % 8];
					current = new Point(current.X + dx[move], current.Y + dy[move]);
					for (int d = 0; d < 8; d++)
						if (current.X + dx[d] == px && current.Y + dy[d] == py)
							back = d;
					if (current != first)
						contour.Add(current);
				}
				result.Add(contour);
			}
			return result;
		}
	}
}
