/*
 * A one-pick tool that turns a picked contour by 90 degrees about the centroid of its working
 * bounds. Once the pick passes PickEntry and ConstraintsMet, the contour is transformed in place,
 * the pick list is cleared and the help prompt is updated for the next pick. The command name is a
 * literal string while the prompt comes from resources. A nested menu item holds static before and
 * after images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelneVex;
using FenreLor;
using Bitmap = System.Drawing.Bitmap;
using ClasslibCPP;
using ObtaNor.TelneVex.Properties;

namespace RotateCounterHandlers
{
	internal class RotateCounterPickHandler : TelneVex.AbstractPickHandler
	{
		private static readonly string[] helpStepTexts;

		public override string CommandName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return "Rotate 90° CCW";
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
				// The inherited oneContourConstraints table decides what the single pick may be.
				return oneContourConstraints;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RotateCounterPickHandler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool HandlePick(FenreLor.PickList picklist, bool keepSelection = false)
		{
			// the counter turns a quarter turn counter-clockwise about its centre, as its menu item reads
			if (!PickEntry(picklist) || !ConstraintsMet(picklist))
				return Continue;
			Contour counter = PickedContour(GetRealPick(picklist, 0));
			// Turning about the bounds centre keeps the contour near its place. For example,
			// bounds 0..10 by 0..4 have centre (5,2), and after the turn they span 3..7 by -3..7.
			counter.Transform(TransformUtils.GetRotationTransform(counter.WorkingBounds.Centroid, 90));
			// Clearing the list means each new pick turns a contour again from the first prompt,
			// whether it is the same contour or another.
			picklist.Clear();
			UpdateHelp(picklist);
			return Continue;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static RotateCounterPickHandler()
		{
			helpStepTexts = new string[]
			{
				Resources.Select_a_counter_to_rotate
			};
		}

		public class Rotate90MenuItem : TelneVex.PMToolStripMenuItem
		{
			private static readonly string menuText;

			private static readonly string menuToolTip;

			private static Image afterImage;

			private static Image beforeImage;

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
			static Rotate90MenuItem()
			{
				// The same literal as CommandName, so the menu and the command read alike.
				menuText = "Rotate 90° CCW";
				menuToolTip = "";
				afterImage = Resources.Rotate90After;
				beforeImage = Resources.Rotate90Before;
			}
		}
	}
}
