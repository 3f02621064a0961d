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
		/// Always returns true, so any pick list counts as valid, whatever its count or content.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool ValidatePicks(FenreLor.PickList picklist)
		{
			return true;
		}

		private static readonly string[] helpStepTexts;

		/// <summary>
		/// The current prompt step, so 0 or 1 when used as an index into helpStepTexts; nothing in
		/// these files sets or reads it.
		/// </summary>
		private int stepIndex;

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
				return null;
			}
		}

		public override string CommandNamePublic
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		protected override string[] HelpSteps
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public override System.Type[][] Constraints
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public OrientEdgePickHandler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool ProcessKey(System.Windows.Forms.Keys key, FenreLor.PickList picklist, FenreLor.Pick hilightPick)
		{
			// Returns true for every key, including keys other than 'O', and the pick list and
			// highlighted pick are never read.
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool HandlePick(FenreLor.PickList picklist, bool keepSelection = false)
		{
			return true;
		}

		/// <summary>
		/// The body is empty, so nothing is preselected from the incoming pick list.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void CheckForPreselect(FenreLor.PickList picklist)
		{
		}

		/// <summary>
		/// The body is empty, so leaving the tool does not reset stepIndex.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void ExitToolMode()
		{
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
					return null;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public override Image BeforeImage
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void Activate()
			{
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
