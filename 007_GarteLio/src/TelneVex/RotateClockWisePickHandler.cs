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
	/// Handler for the clockwise rotate command; it accepts every pick without acting on it.
	/// </summary>
	class RotateClockWisePickHandler : AbstractPickHandler
	{
		public override string CommandName
		{ get { return null; } }

		public override string CommandNamePublic
		{ get { return null; } }

		/// <summary>
		/// Uses the same resource prompt as the counter-clockwise handler.
		/// </summary>
		private static readonly string[] rotateClockWise = { ObtaNor.TelneVex.Properties.Resources.Select_a_counter_to_rotate };
		protected override string[] HelpSteps
		{ get { return null; } }

		public override Type[][] Constraints
		{ get { return null; } }

		public override bool HandlePick(PickList list, bool control = false)
		{
			// Returning true marks the pick as handled, so later handlers are skipped.
			return true;
		}

		public  class PMRotateClockWiseToolStripMenuItem : PMToolStripMenuItem
		{
			/// <summary>
			/// The label reads 180 degrees and the images are Rotate180 ones, whatever the class
			/// name says.
			/// </summary>
			private static readonly string Text = "Rotate 180°";
			private static readonly string ToolTipText = "";
			private static Image DefaultAfterImage = ObtaNor.TelneVex.Properties.Resources.Rotate180After;
			private static Image DefaultBeforeImage = ObtaNor.TelneVex.Properties.Resources.Rotate180Before;
			/// <summary>
			/// Overrides return null and discard assignments, so the static default images are
			/// never shown through them.
			/// </summary>
			public override Image BeforeImage
			{
				get { return null; }
				set { }
			}
			public override Image AfterImage
			{
				get { return null; }
				set { }
			}

		}

	}
}
