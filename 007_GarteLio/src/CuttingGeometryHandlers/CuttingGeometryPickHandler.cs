/*
 * A two-pick tool that ties one nest contour to another. Once both picks pass PickEntry and
 * ConstraintsMet, the first picked contour is marked as a saw boundary and gets the second
 * contour's UniqueID as its ParentID. The pick list is then cleared and the help prompt updated,
 * so the next pair starts again from the first prompt. A nested menu item holds the off and on
 * images shown for the command.
 */
using System;
using System.Windows.Forms;
using TelneVex;
using FenreLor;
using GarteLio;
using Bitmap = System.Drawing.Bitmap;
using IO = System.IO;
using System.Drawing;
using ClasslibCPP;
using ObtaNor.TelneVex.Properties;

namespace CuttingGeometryHandlers
{
	internal class CuttingGeometryPickHandler : TelneVex.AbstractPickHandler
	{
		private static readonly string[] helpStepTexts;

		public override int PickToleranceMultiplier
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Returns 0 in place of the inherited multiplier for this tool.
				return 0;
			}
		}

		public override string CommandName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return Resources.Assign_cutting_geometry_to_cou;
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
				// A new array is built on each read. Both picks must be NestContour, which is why
				// HandlePick can cast the PickedContour results without checking them.
				return new System.Type[][] { new System.Type[] { typeof(NestContour) }, new System.Type[] { typeof(NestContour) } };
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CuttingGeometryPickHandler()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool HandlePick(FenreLor.PickList picklist, bool keepSelection = false)
		{
			// the first pick becomes the saw boundary (cutting geometry) of the counter picked second
			if (!PickEntry(picklist) || !ConstraintsMet(picklist))
				return Continue;
						// Pick 0 is the geometry and pick 1 the counter, in the same order as the
						// two help prompts.
						AssignCuttingGeometry((NestContour)PickedContour(GetRealPick(picklist, 0)), (NestContour)PickedContour(GetRealPick(picklist, 1)));
			// Clearing the list before UpdateHelp makes the prompt return to the first step for
			// the next pair.
			picklist.Clear();
			UpdateHelp(picklist);
			return Continue;
		}

		/// <summary>
		/// The geometry becomes a saw boundary (cutting geometry) belonging to the counter.
		/// </summary>
		internal static void AssignCuttingGeometry(NestContour geometry, NestContour counter)
		{
			// Only these two fields change and the geometry is not moved. Assigning the same
			// geometry to another counter overwrites its ParentID.
			geometry.IsSawBoundary = true;
			geometry.ParentID = counter.UniqueID;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static CuttingGeometryPickHandler()
		{
			helpStepTexts = new string[]
			{
				Resources.Select_the_cutting_geometry,
				Resources.Select_the_counter_the_cutting
			};
		}

		public class SawBoundaryMenuItem : TelneVex.PMToolStripMenuItem
		{
			private static readonly string menuText;

			private static readonly string menuToolTip;

			/// <summary>
			/// Static, so an image set on any instance is shared by all of them.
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
			static SawBoundaryMenuItem()
			{
				// Same resource as CommandName. The images differ between before (off) and after
				// (on).
				menuText = Resources.Assign_cutting_geometry_to_cou;
				menuToolTip = "";
				beforeImage = Resources.SawBoundaryOff;
				afterImage = Resources.SawBoundaryOn;
			}
		}
	}
}
