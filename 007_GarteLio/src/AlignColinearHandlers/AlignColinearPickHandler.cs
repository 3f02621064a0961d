/*
 * A two-step pick tool: the user picks an edge to move and then a stationary edge, and HandlePick
 * gives MovePickedPart from the base handler a transform built from the moving pick and the second
 * real pick. The command name and help prompts come from resources, and the pick rules come from
 * an inherited table. A nested menu item keeps the before and after images shown for the command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bitmap = System.Drawing.Bitmap;
using TelneVex;
using FenreLor;
using ObtaNor.TelneVex.Properties;

namespace AlignColinearHandlers
{
	internal class AlignColinearPickHandler : AbstractPickHandler
	{
		/// <summary>
		/// Filled once by the static constructor. Index 0 is the prompt for the first pick and
		/// index 1 the prompt for the second, in the pick order HandlePick relies on.
		/// </summary>
		private static readonly string[] helpStepTexts;

		public override string CommandName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return Resources.Align_colinear;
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
				// Returns the inherited twoLinesConstraints table, which decides which entities
				// each of the two picks may be. The edge-moving handler returns the same table.
				return twoLinesConstraints;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public AlignColinearPickHandler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool HandlePick(FenreLor.PickList picklist, bool keepSelection = false)
		{
			// the part of the first edge turns and moves until that edge lies on the line of the second
			return MovePickedPart(picklist, moving => TransformUtils.GetColinearTransform(moving, GetRealPick(picklist, 1)));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static AlignColinearPickHandler()
		{
			helpStepTexts = new string[]
			{
				Resources.Select_the_edge_to_move,
				Resources.Select_the_stationary_edge
			};
		}

		public class AlignColinearMenuItem : TelneVex.PMToolStripMenuItem
		{
			private static readonly string menuText;

			private static readonly string menuToolTip;

			/// <summary>
			/// Static, so an image set through the property on any instance is seen by every
			/// instance of this menu item.
			/// </summary>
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
			static AlignColinearMenuItem()
			{
				// The menu text uses the same resource as CommandName, so the menu and the command
				// read alike. The tool tip is left empty.
				menuText = Resources.Align_colinear;
				menuToolTip = "";
				beforeImage = Resources.MakeEdgesColinearBefore;
				afterImage = Resources.MakeEdgesColinearAfter;
			}
		}
	}
}
