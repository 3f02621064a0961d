/*
 * Rotates one picked contour half a turn about the centre of its working bounds once a valid pick
 * arrives, then clears the pick list. The nested menu item keeps its images in static fields that
 * every instance shares.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarviZo;
using FenreLor;
using ValtaVel;
using CalvoTia;
using TelneVex;
using ObtaNor.TelneVex;
using PelleVio;

namespace TelneVex
{
	/// <summary>
	/// Handler for the clockwise rotate command: it turns the picked contour half a turn about
	/// its centre (the menu item reads 180 degrees).
	/// </summary>
	class RotateClockWisePickHandler : AbstractPickHandler
	{
		public override string CommandName
		{ get { return "Rotate 180°"; } }

		public override string CommandNamePublic
		{ get { return CommandName; } }

		private static readonly string[] rotateClockWise = { ObtaNor.TelneVex.Properties.Resources.Select_a_counter_to_rotate };
		protected override string[] HelpSteps
		{ get { return rotateClockWise; } }

		/// <summary>
		/// Only picks that meet these constraints reach the rotation in HandlePick.
		/// </summary>
		public override Type[][] Constraints
		{ get { return oneContourConstraints; } }

		public override bool HandlePick(PickList list, bool control = false)
		{
			// If either check fails, the list and the contour stay untouched and Continue is still
			// returned.
			if (!PickEntry(list) || !ConstraintsMet(list))
				return Continue;
			Contour contour = PickedContour(GetRealPick(list, 0));
			// A turn of -180 equals one of 180, so a point 10 units right of the centroid ends 10
			// units left of it.
			contour.Transform(TransformUtils.GetRotationTransform(contour.WorkingBounds.Centroid, -180));
			// Clearing the list makes the next pick start a new selection; UpdateHelp then shows
			// the help for the emptied list.
			list.Clear();
			UpdateHelp(list);
			return Continue;
		}

		public  class PMRotateClockWiseToolStripMenuItem : PMToolStripMenuItem
		{
			private static readonly string Text = "Rotate 180°";
			private static readonly string ToolTipText = "";
			/// <summary>
			/// These images are static, so a setter changes them for every instance of this menu
			/// item at once.
			/// </summary>
			private static Image DefaultAfterImage = ObtaNor.TelneVex.Properties.Resources.Rotate180After;
			private static Image DefaultBeforeImage = ObtaNor.TelneVex.Properties.Resources.Rotate180Before;
			public override Image BeforeImage
			{
				get { return DefaultBeforeImage; }
				set { DefaultBeforeImage = value; }
			}
			public override Image AfterImage
			{
				get { return DefaultAfterImage; }
				set { DefaultAfterImage = value; }
			}
		}
	}
}
