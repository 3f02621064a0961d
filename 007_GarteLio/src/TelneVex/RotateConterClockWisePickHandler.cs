/*
 * Turns one picked contour a quarter turn about the centre of its working bounds once a valid pick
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
	/// Handler for the counter-clockwise rotate command: it turns the picked contour a quarter turn
	/// counter-clockwise about its centre.
	/// </summary>
	class RotateConterClockWisePickHandler : AbstractPickHandler
	{
		public override string CommandName
		{ get { return "Rotate 90° CCW"; } }

		public override string CommandNamePublic
		{ get { return CommandName; } }

		/// <summary>
		/// This is the same help resource string that the 180-degree handler uses.
		/// </summary>
		private static readonly string[] rotateConterClockWise = { ObtaNor.TelneVex.Properties.Resources.Select_a_counter_to_rotate};
		protected override string[] HelpSteps
		{ get { return rotateConterClockWise; } }

		public override Type[][] Constraints
		{ get { return oneContourConstraints; } }

		public override bool HandlePick(PickList list, bool control = false)
		{
			// If the pick entry or the constraints fail, nothing is rotated and Continue is
			// returned.
			if (!PickEntry(list) || !ConstraintsMet(list))
				return Continue;
			Contour contour = PickedContour(GetRealPick(list, 0));
			// An axis-aligned rectangle 40 wide and 20 high becomes 20 wide and 40 high, and its
			// centre stays where it was.
			contour.Transform(TransformUtils.GetRotationTransform(contour.WorkingBounds.Centroid, 90));
			// After the list is emptied, a further quarter turn needs a fresh pick of the contour.
			list.Clear();
			UpdateHelp(list);
			return Continue;
		}

		public  class PMRotateConterClockWiseToolStripMenuItem : PMToolStripMenuItem
		{
			private static readonly string Text = "Rotate 90° CCW";
			private static readonly string ToolTipText = "";
			/// <summary>
			/// These images are static, so a setter changes them for every instance of this menu
			/// item.
			/// </summary>
			private static Image DefaultAfterImage = ObtaNor.TelneVex.Properties.Resources.Rotate90After;
			private static Image DefaultBeforeImage = ObtaNor.TelneVex.Properties.Resources.Rotate90Before;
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
