/*
 * Describes a text annotation with an optional leader line that runs from a leader anchor to a
 * point beside the text. XML serialization goes through proxy properties that turn the anchors
 * into serialized points and the color and font into strings, while the serializer ignores the
 * real members. GetTextBox measures the text with GDI+ and rotates that size into a box at the
 * text anchor.
 */
using PririRen;
using GarviZo;
using System;
using ValtaVel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Xml.Serialization.Advanced;


namespace ObveRex
{
	[Serializable]
	public class Note : IDisposable
	{
		#region IDisposable Members

		public void Dispose()
		{
			// Dispose of the managed and unmanaged resources
			Dispose(true);

			// Tell the GC that the Finalize process no longer needs
			// to be run for this object.
			GC.SuppressFinalize(this);
		}

		public bool Disposed
		{
			get;
		}

		protected virtual void Dispose(bool disposing)
		{
		}
		#endregion

		//===============================================

		#region Serialization

		[XmlElement("LeaderAnchor")]
		public GarviZo.BasicPointSerialized oldLeaderAnchor
		{
			// A null anchor is written as the origin, so after a round trip through XML it comes
			// back as the origin rather than null.
			get { return new GarviZo.BasicPointSerialized(this.LeaderAnchor ?? BasicPoint.Origin); }
			set { this.LeaderAnchor = value.P; }
		}

        [XmlElement("TextAnchor")]
		public GarviZo.BasicPointSerialized oldTextAnchor
		{
			get { return new GarviZo.BasicPointSerialized(this.TextAnchor ?? BasicPoint.Origin); }
			set { this.TextAnchor = value.P; }
		}


        [XmlIgnore]
		public GarviZo.BasicPoint LeaderAnchor { get; set; }

        [XmlIgnore]
		public GarviZo.BasicPoint TextAnchor { get; set; }

		public string Text { get; set; }
		public bool Arrow { get; set; }
		public bool Leader { get; set; }
		public GarviZo.Unit.Degree Rotation { get; set; }

        [XmlIgnore]
		public Font Font { get; set; }

        [XmlIgnore]
		public Color Color { get; set; }

		// these exist mostly to deal with color/font serialization
		[XmlElement("Color")]
		public string XMLColor
		{
			// Stored as an HTML color string; the setter parses it back with
			// ColorTranslator.FromHtml.
			get
			{
				return ColorTranslator.ToHtml(this.Color);
			}
			set
			{
				this.Color = ColorTranslator.FromHtml(value);
			}
		}

		[XmlElement("Font")]
		public string XMLFont
		{
			// The font is kept as a hex string built by Strings; the setter casts the decoded
			// result back to Font.
			get
			{
				return Strings.FontToHexString(this.Font);
			}
			set
			{
				this.Font = (Font)Strings.HexStringToFont(value);
			}
		}

		public ValtaVel.TextAnchor Alignment { get; set; }
		#endregion Serialization

		/// <summary>
		/// Measures the text on a throwaway 1x1 bitmap, then spans a box from the text anchor to
		/// the measured corner rotated by Rotation. For example, at zero rotation a 40 by 10 size
		/// gives a box from the anchor to anchor + (40, 10).
		/// </summary>
		protected internal PririRen.BoundingBox GetTextBox()
		{
			Graphics graph = null;
			StringFormat sf = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);
			SizeF s;

			try
			{
				graph = Graphics.FromImage(new Bitmap(1, 1));
				s = graph.MeasureString(this.Text, this.Font, new SizeF(0, 0), sf);
			}
			finally
			{
				if (graph != null) graph.Dispose();
			}

			BasicPoint acad_corner_pt = new BasicPoint(s.Width, s.Height);
			BasicVector acad_corner_vec = new BasicVector(acad_corner_pt);

			BasicVector rot_corner_vec = acad_corner_vec.RotateZ(this.Rotation.Radians);

			BasicPoint ll = this.TextAnchor;
			BasicPoint ur = ll + rot_corner_vec;

			PririRen.BoundingBox retval = new PririRen.BoundingBox(ll, ur);

			return retval;
		}

		/// <summary>
		/// Uses a band of (size + 2) * 0.085 around the leader anchor's Y. With a 10-point font the
		/// band is 1.02: text more than 1.02 above the leader gets a point 1.02 above the text
		/// anchor, and every other case gets a point 0.85 below it.
		/// </summary>
		protected virtual GarviZo.BasicPoint TextLeaderPosition
		{
			get
			{
				GarviZo.BasicPoint textLP;

				if (this.TextAnchor.Y < (this.LeaderAnchor.Y - ((this.Font.SizeInPoints + 2) * .085)))
						textLP = new BasicPoint(this.TextAnchor.X, (this.TextAnchor.Y - (this.Font.SizeInPoints * .085)));
				else if (this.TextAnchor.Y > (this.LeaderAnchor.Y + ((this.Font.SizeInPoints + 2) * .085)))
						textLP = new BasicPoint(this.TextAnchor.X, (this.TextAnchor.Y + ((this.Font.SizeInPoints + 2) * .085)));
				else if (this.TextAnchor.X < this.LeaderAnchor.X)
						textLP = new BasicPoint(this.TextAnchor.X, (this.TextAnchor.Y - (this.Font.SizeInPoints * .085)));
				else
						textLP = new BasicPoint(this.TextAnchor.X, (this.TextAnchor.Y - (this.Font.SizeInPoints * .085)));

				return textLP; 
			}
		}

        /// <summary>
        /// Anchors and Font start null and Leader starts false, and TextLeaderPosition and
        /// GetTextBox read the anchors and Font, so these must be set before either is used.
        /// </summary>
        public Note()
        {
			this.Color = Color.Black;
            this.LeaderAnchor = null;
			this.TextAnchor = null;
			this.Arrow = true;
			this.Leader = false;
			this.Text = "";
        }

        public Note(Note note)
        {
			this.Color = note.Color;
            // The anchors are copied into new points, while Font is shared by reference.
            this.LeaderAnchor = note.LeaderAnchor == null ? null : new BasicPoint(note.LeaderAnchor);
			this.TextAnchor = note.TextAnchor == null ? null : new BasicPoint(note.TextAnchor);
			this.Arrow = note.Arrow;
			this.Leader = note.Leader;
			this.Text = note.Text;
			this.Rotation = note.Rotation;
			this.Font = note.Font;
			this.Alignment = note.Alignment;
        }


		protected void DrawLeaderLine(ValtaVel.IGeometryRenderer device, PririRen.BasicLine leaderLine)
		{
			// Draws only when Leader is on and the line has positive length, so a leader anchor
			// that sits exactly on the leader point draws nothing.
			if (this.Leader && 
				(leaderLine != null) &&
				(leaderLine.Length > 0))
			{
				Pen pen = null;

				try
				{
					pen = new Pen(Color.Black, 0);
					device.SetColor(pen.Color);
					device.Render(leaderLine);
				}
				finally
				{
					if (pen != null) pen.Dispose();
				}
			}
		}


		public virtual void Render(ValtaVel.IGeometryRenderer device)
		{
            this.DrawLeaderLine(device, new PririRen.BasicLine(this.LeaderAnchor, this.TextLeaderPosition));
		}

        public virtual bool IsEqual(Note note)
        {
            bool areEqual = true;

            // Null anchors match only when both are null. This first check sets the result
            // outright, since nothing comes before it.
            if (this.LeaderAnchor == null)
                areEqual = note.LeaderAnchor == null;
            else
                areEqual = areEqual && this.LeaderAnchor.IsEqual(note.LeaderAnchor);

            if (this.TextAnchor == null)
                areEqual = areEqual && note.TextAnchor == null;
            else
                areEqual = areEqual && this.TextAnchor.IsEqual(note.TextAnchor);

            areEqual = areEqual && this.Text.Equals(note.Text);

            areEqual = areEqual && this.Arrow == note.Arrow;

            areEqual = areEqual && this.Leader == note.Leader;

            areEqual = areEqual && this.Rotation.Equals(note.Rotation);

            // object.Equals treats two null fonts as equal, but Text is compared through
            // this.Text.Equals, so this note's Text must not be null.
            areEqual = areEqual && object.Equals(this.Font, note.Font);

            areEqual = areEqual && this.Color.Equals(note.Color);

            areEqual = areEqual && this.Alignment.Equals(note.Alignment);

            return areEqual;
        }
    }
}
