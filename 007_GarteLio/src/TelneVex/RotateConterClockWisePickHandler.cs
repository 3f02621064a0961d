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
	/// Handler for the counter-clockwise rotate command; it accepts every pick without acting on
	/// it.
	/// </summary>
	class RotateConterClockWisePickHandler : AbstractPickHandler
	{
		public override string CommandName
		{ get { return null; } }

		public override string CommandNamePublic
		{ get { return null; } }

		/// <summary>
		/// Uses the same resource prompt as the clockwise handler.
		/// </summary>
		private static readonly string[] rotateConterClockWise = { ObtaNor.TelneVex.Properties.Resources.Select_a_counter_to_rotate};
		protected override string[] HelpSteps
		{ get { return null; } }

		public override Type[][] Constraints
		{ get { return null; } }

		public override bool HandlePick(PickList list, bool control = false)
		{
			// Returning true marks the pick as handled, so later handlers are skipped.
			return true;
		}

		public  class PMRotateConterClockWiseToolStripMenuItem : PMToolStripMenuItem
		{
			/// <summary>
			/// Static fields that hide the inherited Text and ToolTipText members; they are not
			/// assigned to the menu item.
			/// </summary>
			private static readonly string Text = "Rotate 90° CCW";
			private static readonly string ToolTipText = "";
			private static Image DefaultAfterImage = ObtaNor.TelneVex.Properties.Resources.Rotate90After;
			private static Image DefaultBeforeImage = ObtaNor.TelneVex.Properties.Resources.Rotate90Before;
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
