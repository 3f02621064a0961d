using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Linq;

using PririRen;
using GarviZo;
using ObveRex;
using ValtaVel;
using TelbeRo;
using Rectangle = System.Drawing.Rectangle;

namespace GarteLio
{
	/// <summary>
	/// GarteLio note class.  Derived based on computed anchor points for notes.
	/// Also handles viewport text scale.
	/// </summary>
	[Serializable()]
    [DebuggerDisplay("{Text}{(Editing)?, editing:}, pick:{LastPicked}, txt:{TextAnchor}, lead:{LeaderAnchor}")]
	public class GartelioNote : Note
	{
		/// <summary>
		/// None is listed first, so it is the zero value: a new note, or a field that is never set,
		/// reads as "nothing picked".
		/// </summary>
		public enum LastPickedType { None, Text, Leader };

		/// <summary>
		/// Both fields are still written by binary serialization under [Serializable]. [XmlIgnore]
		/// on the matching properties only keeps them out of the XML form.
		/// </summary>
		private bool _editing;
		private LastPickedType _lastPicked;

		[NonSerialized]
		private BasicMatrix workingTransform;

		/// <summary>
		/// The size of an editing anchor's marker, and how near a pick must come to an anchor.
		/// </summary>
		private const float EditingAnchorSize = 6;
		private const double PickReach = 10;

        /// <summary>
        /// The transform depends on the viewport the note is drawn in, not on the note itself, so
        /// it is kept out of the saved XML.
        /// </summary>
        [XmlIgnore]
        public BasicMatrix WorkingTransform {
            get
            {
                return workingTransform;
            }
            set 
            {
                workingTransform = value;
            }
        }

        /// <summary>
        /// Flag indicating that the note is currently in an "edit" state--i.e. it is
        /// not considered a "real" note and should be "invisible" or not saved.
        /// </summary>
        [XmlIgnore]
        public bool Editing
        {
            get
            {
                return _editing;
            }
            set
            {
                _editing = value;
            }
        }

		/// <summary>
		/// The "last part of the note picked" indicator.
		/// </summary>
        [XmlIgnore]
        public LastPickedType LastPicked
        {
            get
            {
                return _lastPicked;
            }
            set
            {
                _lastPicked = value;
            }
        }
	
		/// <summary>
		/// Default constructor.
		/// </summary>
		public GartelioNote () 
		{
		}

		/// <summary>
		/// Construct a note from a note
		/// </summary>
		public GartelioNote (Note note)
			: base(note)
		{
		}

		/// <summary>
		/// Copy constructor.  
		/// </summary>
        public GartelioNote(GartelioNote note)
			: base(note)
		{
			_editing = note._editing;
			_lastPicked = note._lastPicked;
			workingTransform = note.workingTransform;
		}

		/// <summary>
		/// Set the working viewport.
		/// </summary>
		public void SetWorkingTransform (BasicMatrix transform) 
		{
			WorkingTransform = transform;
		}

		/// <summary>
		/// Draws the marker of an anchor that is being edited.
		/// </summary>
		public static void DrawEditingAnchor(IGeometryRenderer device, BasicPoint anchor)
		{
			device.Render(anchor, EditingAnchorSize, ValtaVel.Styles.PointStyle.Square);
		}

        #region IGeometry Members

        /// <summary>
        /// Renders the note object and its attributes.  Note a viewport must
        /// be specified.
        /// </summary>
        /// <param name="device">Output device</param>
        public override void Render (IGeometryRenderer device)
		{
			// A note being edited draws its anchors; an empty note draws nothing else.
			if (Editing)
				RenderEditing(device);
			if (string.IsNullOrEmpty(Text) || TextAnchor == null)
				return;
			if (Leader && LeaderAnchor != null && Font != null)
				base.Render(device);
			device.Render(TextAnchor, Text, Font, Color, GetTextAnchor());
		}

		private void 
		RenderEditing (IGeometryRenderer device)
		{
			if (TextAnchor != null)
				DrawEditingAnchor(device, TextAnchor);
			if (LeaderAnchor != null)
				DrawEditingAnchor(device, LeaderAnchor);
		}

		private List<BasicPoint> 
		GetTextBoundaryPoints (IGeometryRenderer device, Rectangle bounds)
		{
            // The corners of the text's box, from its anchor, turned with the note.
            BasicVector along = new BasicVector(bounds.Width, 0, 0).RotateZ(Rotation == null ? 0 : Rotation.Radians);
            BasicVector up = new BasicVector(0, bounds.Height, 0).RotateZ(Rotation == null ? 0 : Rotation.Radians);
            BasicPoint corner = new BasicPoint(TextAnchor.X + bounds.X, TextAnchor.Y + bounds.Y, TextAnchor.Z);
            return new List<BasicPoint> { corner, corner + along, corner + along + up, corner + up };
		}

		/// <summary>
		/// In builds without DEBUG defined, the compiler drops every call to this method, including
		/// the evaluation of its arguments. Put no side effects in those arguments.
		/// </summary>
		[Conditional("DEBUG")]
		private static void
		DebugDrawPoints(IGeometryRenderer device, List<BasicPoint> points)
		{
		}

        #endregion

        /// <summary>
        /// This helper is private, so the anchor is only worked out inside the note and never set
        /// from outside.
        /// </summary>
        private TextAnchor
        GetTextAnchor()
        {
            return Alignment;
        }

		/// <summary>
		/// Set size or the dimension lines and the height depending on the viewport scale
		/// </summary>
		private void 
		ScaleLeaderLine (IGeometryRenderer device, Font font, ref BasicLine line)
		{
        }

		#region IGeometry Members

		/// <summary>
		/// Determins if the object is picked or not
		/// </summary>
		public bool 
		Pick (out Double distance, BasicPickVector pick)
		{
            // An out parameter must be assigned on every path before the method returns, including
            // when nothing is picked.
            distance = double.MaxValue;
            BasicPoint p = pick.startingPoint;
            if (TextAnchor != null)
            {
                distance = new BasicPoint(p.X, p.Y, TextAnchor.Z).DistanceFrom(TextAnchor);
                LastPicked = LastPickedType.Text;
            }
            if (Leader && LeaderAnchor != null && new BasicPoint(p.X, p.Y, LeaderAnchor.Z).DistanceFrom(LeaderAnchor) < distance)
            {
                distance = new BasicPoint(p.X, p.Y, LeaderAnchor.Z).DistanceFrom(LeaderAnchor);
                LastPicked = LastPickedType.Leader;
            }
            return distance <= PickReach;
		}

		/// <summary>
		/// iterates thru all points and modifies the object in accordance 
		/// with the picked vertex and its delta vector
		/// </summary>
		public void 
		MovePickedAnchor (BasicVector deltaVector)
		{
            // The anchor picked last moves; with none picked the whole note moves.
            if (LastPicked != LastPickedType.Leader && TextAnchor != null)
                TextAnchor = TextAnchor + deltaVector;
            if (LastPicked != LastPickedType.Text && LeaderAnchor != null)
                LeaderAnchor = LeaderAnchor + deltaVector;
        }

		/// <summary>
		/// converts to a string
		/// </summary>
		public override string 
		ToString ()
		{
			return Text;
		}

		#endregion
	
        /// <summary>
        /// The outline of the note's text, and the holes of its letters, once it is laid out for
        /// cutting or printing.
        /// </summary>
        [XmlIgnore]
        public FenreLor.Contour textContour { get; set; }
        [XmlIgnore]
        public List<FenreLor.Contour> holes { get; set; }
	}

}
