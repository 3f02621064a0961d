using System;
using System.Drawing;
using System.Windows.Forms;
using Bitmap = System.Drawing.Bitmap;
using TelneVex;
using FenreLor;
using ClasslibCPP;
using ObtaNor.TelneVex.Properties;

namespace OrientEdgeHandlers
{
	/// <summary>
	/// Pick tool that orients a part by an edge; it takes up to two edge picks, and the 'O' key
	/// reorients the previous part.
	/// </summary>
	internal class OrientEdgePickHandler : AbstractPickHandler
	{
				/// <summary>
		/// Valid while there are at most two picks and each is on an edge.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool ValidatePicks(FenreLor.PickList picklist)
		{
			return picklist.Count <= 2 && picklist.Picks.TrueForAll(pick => pick.entity is PririRen.BasicLine);
		}

		private static readonly string[] helpStepTexts;

		/// <summary>
		/// The current prompt step, so 0 or 1 when used as an index into helpStepTexts.
		/// </summary>
		private int stepIndex;

		/// <summary>
		/// The part oriented last; the 'O' key turns it over again.
		/// </summary>
		private Contour previousPart;

		public override int PickToleranceMultiplier
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
		}

		public override string CommandName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return "Orient part";
			}
		}

		public override string CommandNamePublic
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return CommandName;
			}
		}

		protected override string[] HelpSteps
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return helpStepTexts;
			}
		}

		public override System.Type[][] Constraints
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return twoLinesConstraints;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public OrientEdgePickHandler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool ProcessKey(System.Windows.Forms.Keys key, FenreLor.PickList picklist, FenreLor.Pick hilightPick)
		{
			// 'O' turns the part oriented last half a turn about its centre
			if (key != Keys.O || previousPart == null)
				return base.ProcessKey(key, picklist, hilightPick);
			previousPart.Transform(TransformUtils.GetRotationTransform(previousPart.WorkingBounds.Centroid, 180));
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		/// <summary>
		/// The first edge lays its part along the x axis; a second edge then turns that part so the
		/// first edge runs parallel to the second.
		/// </summary>
		public override bool HandlePick(FenreLor.PickList picklist, bool keepSelection = false)
		{
			if (!PickEntry(picklist))
				return Continue;
			if (!ValidatePicks(picklist))
			{
				picklist.RejectLastPick();
				return Continue;
			}
			Pick last = picklist.LastPick;
			if (stepIndex == 0)
			{
				previousPart = last.entity.ParentContour;
				previousPart.Transform(TransformUtils.GetForceAngleTransform(last, 0, last.SpecificPick));
				stepIndex = 1;
				return Continue;
			}
			// the first edge as it lies now, after the part was laid along the x axis
			Pick first = GetRealPick(picklist, 0);
			first.entity = previousPart.Geometries[first.entity.ContourIndex];
			previousPart.Transform(TransformUtils.GetForceParallelTransform(first, last, first.SpecificPick));
			stepIndex = 0;
			picklist.Clear();
			UpdateHelp(picklist);
			return Continue;
		}

		/// <summary>
		/// An edge picked before the tool was entered is oriented at once, as the base tool does.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void CheckForPreselect(FenreLor.PickList picklist)
		{
			base.CheckForPreselect(picklist);
		}

		/// <summary>
		/// Entering the tool (again for a new or opened layout) starts at the first step.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void EnterToolMode(bool softEnter = false)
		{
			stepIndex = 0;
			base.EnterToolMode(softEnter);
		}

		/// <summary>
		/// Leaving the tool starts the next use at the first step.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void ExitToolMode()
		{
			stepIndex = 0;
			base.ExitToolMode();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static OrientEdgePickHandler()
		{
			// These prompts are literals rather than resources; the first one names the 'O'
			// shortcut that ProcessKey is the place to handle.
			helpStepTexts = new string[]
			{
				"Select an edge to orient ('O' to reorient previous part)",
				"Select a second edge"
			};
		}

		/// <summary>
		/// Menu entry for orienting a part; it overrides Activate, which the other menu items in
		/// these files do not.
		/// </summary>
		public class OrientPartMenuItem : TelneVex.PMToolStripMenuItem
		{
			private static readonly string menuText;

			private static readonly string menuToolTip;

			private static Image beforeImage;

			private static Image afterImage;

			public override Image AfterImage
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return afterImage;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					afterImage = value;
				}
			}

			public override Image BeforeImage
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return beforeImage;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
					beforeImage = value;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void Activate()
			{
				base.Activate();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static OrientPartMenuItem()
			{
				menuText = "Orient part";
				menuToolTip = "";
				beforeImage = Resources.Orient;
				// The before and after images are the same resource, so both states of this entry
				// look the same.
				afterImage = Resources.Orient;
			}
		}
	}
}
