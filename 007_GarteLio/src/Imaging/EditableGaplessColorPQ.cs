/*
 * Holds a list of index-and-color queue entries alongside fields for a fill: source and target
 * bitmaps, size, pixel grid, seed color and two pixel callbacks. Of the shown methods, Fill stores
 * the callbacks, GetSourceBitmap returns the source field and IsEmpty returns true. The remaining
 * members return fixed values or return at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Imaging {
	internal sealed partial class EditableGaplessColorPQ : IDisposable {
		private static readonly Color colorYellow = Color.Yellow;
		/// <summary>
		/// Replaces Color.Orange in entries that are built from an int index.
		/// </summary>
		private static readonly Color colorLightOrange = Color.FromArgb(255, 223, 96);
		private static readonly Color colorOrange = Color.Orange;

		private static readonly Color colorGreen = Color.FromArgb(0, 255, 0);
		private static readonly Color colorLightBlue = Color.FromArgb(148, 196, 255);
		private static readonly Color colorMediumBlue = Color.FromArgb(96, 96, 255);
		private static readonly Color colorBlue = Color.FromArgb(0, 0, 255);

		private struct QueueEntry {
			public int Index;
			public Color Color;
			public QueueEntry(int index, Color color) {
				// Color equality compares ARGB and also known-color state, so only Color.Orange
				// itself is swapped. Color.FromArgb(255, 165, 0) does not match and is stored as
				// given.
				Index = index; if (color == colorOrange)
					color = colorLightOrange;
				Color = color;
			}
			public QueueEntry(double value, Color color) {
				// The cast truncates toward zero: 3.9 gives 3 and -1.5 gives -1. This constructor
				// keeps the color as passed, orange included.
				Index = (int)value;
				Color = color;
			}
		}
		/// <summary>List of stored values and indexes.</summary>
		private static List<QueueEntry> entries;
		private int count;     // <summary>Number of stored values and indexes.</summary>
		private int minIndex;
		private int maxIndex;
		private bool modified;

		EditableBitmap sourceBitmap;
		EditableBitmap targetBitmap;
		int width;
		int height;
		int pixelCount;
		Color[,] pixels;
		Color seedColor;

		AllowedPixelDiffs allowedPixelDiffs;
		AcceptedPixel acceptedPixel;

		public int GetThreshold() { return 0; }
		public void SetThreshold(int value) { }
		internal void Push(Color color) { }
		public EditableGaplessColorPQ(
			 EditableBitmap source, EditableBitmap target

			) {
			return;
		}
		public void Fill(
			 Color color, double tolerance, int limit,
			AcceptedPixel accepted, AllowedPixelDiffs allowedDiffs
			) {
			// Only the two callbacks are kept in fields; color, tolerance and limit are not read
			// here.
			acceptedPixel = accepted;
			allowedPixelDiffs = allowedDiffs;
			return;
		}

		public void Process(double value) { }
		private Color MapColor(Color color) {
			return Color.Empty;
		}
		private Rectangle GetBounds(int x, int y, int radius) {
			return Rectangle.Empty;
		}
		private void Prepare() { return; }
		private void Finish() { return; }
		public EditableBitmap GetSourceBitmap() {
			return sourceBitmap;
		}
		public bool IsEmpty() {
			return true;
		}

		// Dispose
		public void Dispose() {
			return; 
		}
		private void Dispose(bool disposing) {
			return;
		}
	}
}
