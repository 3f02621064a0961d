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

        /// <summary>
        /// The transform depends on the viewport the note is drawn in, not on the note itself, so
        /// it is kept out of the saved XML.
        /// </summary>
        [XmlIgnore]
        public BasicMatrix WorkingTransform { 
            get
            {
                return default(BasicMatrix);
            }
            set 
            {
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
                return true;
            }
            set
            {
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
                return default(LastPickedType);
            }
            set
            {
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
		{
		}

		/// <summary>
		/// Copy constructor.  
		/// </summary>
        public GartelioNote(GartelioNote note)
		{
		}

		/// <summary>
		/// Set the working viewport.
		/// </summary>
		public void SetWorkingTransform (BasicMatrix transform) 
		{
		}

		/// <summary>
		/// Draws the marker of an anchor that is being edited.
		/// </summary>
		public static void DrawEditingAnchor(IGeometryRenderer device, BasicPoint anchor)
		{
		}

        #region IGeometry Members

        /// <summary>
        /// Renders the note object and its attributes.  Note a viewport must
        /// be specified.
        /// </summary>
        /// <param name="device">Output device</param>
        public override void Render (IGeometryRenderer device)
		{
		}

		private void 
		RenderEditing (IGeometryRenderer device)
		{
		}

		private List<BasicPoint> 
		GetTextBoundaryPoints (IGeometryRenderer device, Rectangle bounds)
		{
            return default(List<BasicPoint>);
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
            return default(TextAnchor);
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
            distance = default(Double);
            return true;
		}

		/// <summary>
		/// iterates thru all points and modifies the object in accordance 
		/// with the picked vertex and its delta vector
		/// </summary>
		public void 
		MovePickedAnchor (BasicVector deltaVector)
		{
        }

		/// <summary>
		/// converts to a string
		/// </summary>
		public override string 
		ToString ()
		{
            return default(string);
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
