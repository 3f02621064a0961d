/*
 * Removes a picked contour from the collection that owns the picks. CheckForPreselect passes any
 * picks that are already present to HandlePick. HandlePick checks them against the one-contour
 * constraints, removes the first real pick's contour from picks.Owner, then clears the picks and
 * refreshes the help. The nested menu item keeps its before and after images in static fields, so
 * every instance shares them.
 */
using PririRen;
using FenreLor;
using System;
using Resources = ObtaNor.TelneVex.Properties.Resources;
using System.Runtime.CompilerServices;

namespace CounterTools
{
	internal class CounterPickHandler : TelneVex.AbstractPickHandler
	{
		private static readonly string[] helpSteps;

		public override string CommandName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Resources.Delete_counter;
			}
		}

		public override string CommandNamePublic
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CommandName;
			}
		}

		protected override string[] HelpSteps
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return helpSteps;
			}
		}

		public override Type[][] Constraints
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return oneContourConstraints;
			}
		}
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		public CounterPickHandler()
		{
		}

		/// <summary>
		/// The unnamed bool parameter keeps the base signature; it is passed on to the base.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void EnterToolMode(bool _ = false)
		{
			base.EnterToolMode(_);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void CheckForPreselect(PickList picks)
		{
			// a counter already selected is deleted at once
			if (picks != null && picks.Count > 0)
				HandlePick(picks);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool HandlePick(PickList picks, bool keepSelection = false)
		{
			// Picks that are not a usable entry, or that break the one-contour rule, leave the
			// model as it is. The handler returns Continue in every case.
			if (!PickEntry(picks) || !ConstraintsMet(picks))
				return Continue;
			// Only the first real pick is used. If picks.Owner is not an IList, nothing is
			// removed, but the picks are still cleared below.
			Contour counter = PickedContour(GetRealPick(picks, 0));
			(picks.Owner as System.Collections.IList)?.Remove(counter);
			// The help is refreshed from the emptied pick list, after the removal.
			picks.Clear();
			UpdateHelp(picks);
			return Continue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static CounterPickHandler()
		{
		    // One help step, so the tool asks for a single counter.
		    helpSteps = new string[1] { Resources.Select_a_counter_to_delete };
		}

		public class DeleteCounterMenuItem : TelneVex.PMToolStripMenuItem
		{
			private static readonly string title;

			private static readonly string help;

			/// <summary>
			/// The image fields are static, so an image set through the property on any menu item
			/// is the one every DeleteCounterMenuItem returns.
			/// </summary>
			private static System.Drawing.Image afterImage;

			private static System.Drawing.Image beforeImage;

			public override System.Drawing.Image BeforeImage
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return beforeImage;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					beforeImage = value;
				}
			}

			public override System.Drawing.Image AfterImage
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return afterImage;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					afterImage = value;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			static DeleteCounterMenuItem()
			{
			    title = Resources.Delete_current_selection;
			    help = "";
			    afterImage = Resources.DeleteAfter;
			    beforeImage = Resources.DeleteBefore;
			}
		}
	}
}
