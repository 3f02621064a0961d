using PririRen;
using FenreLor;
using System;
using Resources = ObtaNor.TelneVex.Properties.Resources;
using System.Runtime.CompilerServices;

namespace CounterTools
{
	/// <summary>
	/// Pick handler for the tool that deletes the selected counter.
	/// </summary>
	internal class CounterPickHandler : TelneVex.AbstractPickHandler
	{
		/// <summary>
		/// Help text for the tool, filled once by the static constructor. It holds one step: select
		/// the counter to delete.
		/// </summary>
		private static readonly string[] helpSteps;

		public override string CommandName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public override string CommandNamePublic
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		protected override string[] HelpSteps
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public override Type[][] Constraints
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		public CounterPickHandler()
		{
		}

		/// <summary>
		/// The unnamed bool parameter keeps the base signature. Its value is not used here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void EnterToolMode(bool _ = false)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void CheckForPreselect(PickList picks)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool HandlePick(PickList picks, bool keepSelection = false)
		{
		    return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static CounterPickHandler()
		{
		    // A one-element array, so the user sees a single instruction step.
		    helpSteps = new string[1] { Resources.Select_a_counter_to_delete };
		}

		/// <summary>
		/// Menu entry for the delete tool. It shows before and after images that illustrate the
		/// change.
		/// </summary>
		public class DeleteCounterMenuItem : TelneVex.PMToolStripMenuItem
		{
			private static readonly string title;

			private static readonly string help;

			private static System.Drawing.Image afterImage;

			private static System.Drawing.Image beforeImage;

			public override System.Drawing.Image BeforeImage
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public override System.Drawing.Image AfterImage
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			static DeleteCounterMenuItem()
			{
			    // Title and images are loaded from resources once per process. help is empty, so
			    // the entry shows no extra help text.
			    title = Resources.Delete_current_selection;
			    help = "";
			    afterImage = Resources.DeleteAfter;
			    beforeImage = Resources.DeleteBefore;
			}
		}
	}
}
