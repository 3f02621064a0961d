/*
 * A two-step edge tool with the same pick flow as the collinear alignment handler: the part of the
 * first edge is moved by MovePickedPart, using the collinear transform toward the second pick. It
 * differs in its command name resources and its menu images, and it returns 0 as its pick
 * tolerance multiplier. The nested menu item keeps static before and after images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelneVex;
using ObtaNor.TelneVex.Properties;
using FenreLor;
using Bitmap = System.Drawing.Bitmap;
using ClasslibCPP;

namespace MoveEdgeHandlers
{
	internal class MoveEdgePickHandler : AbstractPickHandler
	{
		private static readonly string[] helpStepTexts;

		public override int PickToleranceMultiplier
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// 0 replaces the inherited multiplier for this tool.
				return 0;
			}
		}

		public override string CommandName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return Resources.Common_line;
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
				// The same inherited table as the alignment handler, so both tools accept the same
				// kinds of picks.
				return twoLinesConstraints;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MoveEdgePickHandler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool HandlePick(FenreLor.PickList picklist, bool keepSelection = false)
		{
			// the part of the first edge turns and moves until that edge lies on the line of the second
			return MovePickedPart(picklist, moving => TransformUtils.GetColinearTransform(moving, GetRealPick(picklist, 1)));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static MoveEdgePickHandler()
		{
			// Two prompts, one for the moving edge and then one for the stationary edge. HelpSteps
			// returns this array.
			helpStepTexts = new string[]
			{
				Resources.Select_the_edge_to_move,
				Resources.Select_the_stationary_edge
			};
		}

		public class CommonLineMenuItem : TelneVex.PMToolStripMenuItem
		{
			private static readonly string menuText;

			private static readonly string menuToolTip;

			private static Image beforeImage;

			private static Image afterImage;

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

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			static CommonLineMenuItem()
			{
				// The menu text uses Common_line0 while CommandName uses Common_line, so the two
				// strings can differ.
				menuText = Resources.Common_line0;
				menuToolTip = "";
				beforeImage = Resources.MakeEdgesCommonLineBefore;
				afterImage = Resources.MakeEdgesCommonLineAfter;
			}
		}
	}
}
