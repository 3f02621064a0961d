/*
 * Paints a ruler of scale ticks along the top and left edges of the layer's target, on a white
 * background inside a red border. Composite turns the grid's default increment into a pixel step
 * and draws a labelled major tick every fourth step under the English convention, or every tenth
 * step otherwise. The mouse handlers only return true. Pens and fonts are created on each
 * Composite call and disposed in its finally block.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

using GarviZo;
using PririRen;
using ObveRex;
using FenreLor;
using ValtaVel;
using Rectangle = System.Drawing.Rectangle;
using Region = System.Drawing.Region;

namespace GarteLio
{
	public class MapIndicators : DrawnLayer
	{
		public void SetGrid(Grid grid, int properLevel, MillimetersPerPixel mpp, bool forDistortion, int scaleDivisor)
		{
			DistortionMetrics.SetGrid(grid, properLevel, mpp, forDistortion, scaleDivisor);
		}

		public MapIndicators(bool alwaysShowNumbers)
			: base()
		{
			SetGrid(new Grid(0, 48), 10, new MillimetersPerPixel(), false, 24);
		}

		public override bool MouseButtonDown(MouseButtons buttons, PointF cursorBitmapLocation)
		{
			return true;
		}

		public override bool MouseButtonUp(MouseButtons buttons, PointF cursorBitmapLocation)
		{
			return true;
		}

		int DrawScaleTick(System.Drawing.Graphics graphics, System.Drawing.Font font, System.Drawing.Pen majorPen, System.Drawing.Pen minorPen, int majorLength, int minorLength, float value, BasicPoint location)
		{
			System.Drawing.SizeF	textDimensions;
			string					s;
			string					fraction;

			// Under the English convention, values over 100 are divided by INCH and get the long
			// major line, and smaller values get the short minor line.
			if(Parent.WorkingWorld.Coordinates == OrdinateConvention.EnglishDeprecated)
				if(value > 100.0)
				{
					value /= INCH;
					graphics.DrawLine(majorPen, ToPointF(new BasicPoint(location.x, location.y + 2)), ToPointF(new BasicPoint(location.x, location.y - majorLength)));
				}
				else
					graphics.DrawLine(minorPen, ToPointF(new BasicPoint(location.x, location.y + 2)), ToPointF(new BasicPoint(location.x, location.y - minorLength)));

			s = value.ToString("##,##0");
			textDimensions = graphics.MeasureString(s, font);
			DrawText(graphics, font, s, new BasicPoint(location.x + 2, location.y + 2), Brushes.Black);

			// Hundredths of the absolute value: 12.25 gives 1225 % 100 = 25, so the sub-label
			// reads "25".
			fraction = ((int)(Math.Abs(value) * 100) % 100).ToString();
			return DrawSubLabel(graphics, font, 3, (int)textDimensions.Width, ref fraction, location);
		}

		int DrawSubLabel(System.Drawing.Graphics graphics, System.Drawing.Font font, int tickLength, int labelOffset, ref string label, BasicPoint location)
		{
			System.Drawing.SizeF	textDimensions;
			// A single digit is padded to two, so "7" is drawn as "07".
			string s2 = (label ?? String.Empty).PadLeft(2, '0');

			graphics.DrawLine(Pens.Black, ToPointF(new BasicPoint(location.x, location.y + 2)), ToPointF(new BasicPoint(location.x, location.y + 2 + tickLength)));

			textDimensions = graphics.MeasureString(s2, font);
			// The sub-label is placed just past the main label, using the main label's width
			// passed in as labelOffset.
			DrawText(graphics, font, s2, new BasicPoint(location.x + labelOffset + 2, location.y + 2), Brushes.Black);

			return (int)textDimensions.Width;
		}

		public override void Composite(RenderLayerTarget target, bool allowImmediate)
		{
			float					mpp = Parent.displayContext.mmPerPixel.qm.x, offset;
			Pen						pGrayPen = null;
			Pen						penBlack = null;
			Pen						penRed = null;
			Font					fBold = null, fNormal = null;
			int						majors;
			// The parent grid is requested when the proper grid level is below 7.
			Grid					grid = Parent.gridAndOrigin.GetParentGrid(Parent.displayContext.properGridLevel < 7);

			// The target is cleared to white on every pass, so nothing from earlier passes
			// remains.
			target.graphics.Clip = new Region(new Rectangle(0, 0, target.maxX, target.maxY));
			target.graphics.Clear(System.Drawing.Color.White);

			try
			{
				if(Parent.WorkingWorld.Coordinates == OrdinateConvention.EnglishDeprecated)
					majors = 4;
				else
					majors = 10;
				offset = (float)(((double)grid.showOffset) * mpp);

				pGrayPen = new Pen(Brushes.Gray);
				penBlack = new Pen(Brushes.Black);
				penRed = new Pen(Brushes.Red);

				fBold = new Font("Times New Roman", 8.0f, System.Drawing.FontStyle.Bold);
				fNormal = new Font("Times New Roman", 8.0f, System.Drawing.FontStyle.Regular);

				double	increment = (double)grid.defaultIncrements.dx;
				// The shift comes out equal to showOffset in pixels, because mpp cancels. With an
				// increment of 10 and an mpp of 0.5, the step is 20 pixels, and i = 10 lands at
				// 200 - shift with the label 100.
				float	step = (float)(increment / mpp);
				float	shift = offset / mpp;

				// Ticks are skipped when they would be half a pixel apart or closer. This also
				// stops the loops from running without end when the step is zero.
				if(step > 0.5f)
				{
					for(int i = 0; i * step - shift <= target.maxX; i++)
					{
						float	x = i * step - shift;

						// Ticks left of the edge are skipped while i still counts up, so major
						// ticks stay on multiples of majors.
						if(x < 0)
							continue;
						if((i % majors) == 0)
							DrawScaleTick(target.graphics, fBold, penBlack, pGrayPen, 10, 4, (float)(i * increment), new BasicPoint(x, 40, 0));
						else
							target.graphics.DrawLine(pGrayPen, ToPointF(new BasicPoint(x, 42, 0)), ToPointF(new BasicPoint(x, 46, 0)));
					}

					for(int i = 0; i * step - shift <= target.maxY; i++)
					{
						float	y = i * step - shift;

						if(y < 0)
							continue;
						// On the left ruler, major ticks are 16 pixels long and minor ticks 8.
						// Major labels sit at x = 18, raised 6 pixels.
						target.graphics.DrawLine((i % majors) == 0 ? penBlack : pGrayPen, ToPointF(new BasicPoint(0, y, 0)), ToPointF(new BasicPoint((i % majors) == 0 ? 16 : 8, y, 0)));
						if((i % majors) == 0)
							DrawText(target.graphics, fNormal, ((float)(i * increment)).ToString("##,##0"), new BasicPoint(18, y - 6, 0), Brushes.Black);
					}
				}

				// The border is inset by one pixel so its right and bottom edges fall inside the
				// target.
				target.graphics.DrawRectangle(penRed, 0, 0, target.maxX - 1, target.maxY - 1);

				var mop = Parent.displayContext;
				if(mop != null && mop.properState == ApplicationState.distortionChartPreview)
				{
					DrawText(target.graphics, fBold, String.Format("{0:##0.#}%", Parent.displayContext.distortionLevel), new BasicPoint(7, 7, 0), Brushes.Black);
				}
			}
			finally
			{
				pGrayPen?.Dispose();
				penBlack?.Dispose();
				penRed?.Dispose();
				fBold?.Dispose();
				fNormal?.Dispose();
			}
		}

		/// <summary>
		/// Faster integer based rounding
		/// </summary>
		/// <returns>the point rounded to the nearest pixel</returns>
		System.Drawing.PointF ToPointF(BasicPoint point)
		{
			// Rounds half up: 2.5 becomes 3 and -2.5 becomes -2.
			return new System.Drawing.PointF((int)Math.Floor(point.x + 0.5), (int)Math.Floor(point.y + 0.5));
		}

		BasicVector ToVector(System.Drawing.SizeF size) => new BasicVector(size.Width, size.Height, 0);

		void DrawText(System.Drawing.Graphics graphics, Font font, string text, BasicPoint location, Brush brush)
		{
			graphics.DrawString(text, font, brush, ToPointF(location));
		}
	}
}
