using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using TelneVex;
using GarviZo;
using CalvoTia;
using ValtaVel;
using FenreLor;


using System.Resources;
using System.Runtime.CompilerServices;
using ObtaNor.TelneVex;
using PelleVio;

namespace TelneVex
{
	/// <summary>
	/// Pick handler for choosing a reserved area on a slab; it also exposes its geometry through
	/// IInteractiveGeometryModel and raises PropertyChanged for binding.
	/// </summary>
	internal class SelectReservedAreaPickHandler : AbstractPickHandler, IInteractiveGeometryModel, INotifyPropertyChanged
	{
		#region Nested type: PMChangeReservedToolStripButton

		/// <summary>
		/// Toolbar button for this handler; both image properties return null and ignore
		/// assignment, so the button shows no before or after image.
		/// </summary>
		public class PMChangeReservedToolStripButton : PMAnimatedToolstripButton
		{
			private static readonly string HintText = "";

			public override Image AfterImage
			{
				get { return null; }
				set { }
			}

			public override Image BeforeImage
			{
				get { return null; }
				set { }
			}

			public override void Activate()
			{
			}
		}
		#endregion
		#region State/Variables

		internal SelectReservedAreaPickHandler()
		{
		}

		#endregion
		/// <summary>
		/// Single hint step, read from the resources once when the type is initialised.
		/// </summary>
		protected static readonly string[] HintStepsSelectReservedArea = { ObtaNor.TelneVex.Properties.Resources.Click_to_modify_the_reserved_a };

		protected override string[] HelpSteps
		{ get { return null; } }

		/// <summary>
		/// Returns zero, so anything that scales the pick tolerance by this value gets zero.
		/// </summary>
		public override int PickToleranceMultiplier
		{
			get { return 0; }
		}
		private PelleVio.ModelViewTestHelper helper = null;

		public override string CommandName
		{
			get { return null; }
		}

		public override string CommandNamePublic
		{
			get { return null; }
		}

		#region IInteractiveGeometryModel Members

		protected StateTrackingList<IInteractiveGeometry> _InteractiveGeometry;

		#endregion

		public override Type[][] Constraints
		{
			get { return null; }
		}
		#region Methods

		/// <summary>
		/// Empty override, so preselection does nothing while this tool is active.
		/// </summary>
		public override void CheckForPreselect(PickList list)
		{
		}

		public override void EnterToolMode(bool fake = false)
		{
		}


		public override void ExitToolMode()
		{
		}


		protected virtual void ClearReservedAreaViewModel()
		{

		}


		#region State

		/// <summary>
		/// Always returns null and discards assigned values, so callers get no list, whatever
		/// _InteractiveGeometry holds.
		/// </summary>
		public StateTrackingList<IInteractiveGeometry> InteractiveGeometry
		{
			get
			{
				return null;
			}
			set
			{

			}
		}

		#endregion
		/// <summary>
		/// Always true, so no project is kept from reserved area selection by this check.
		/// </summary>
		private bool ProjectCanBeReservedAreaSelected()
		{
			return true;
		}

		/// <summary>
		/// Called when the left button is released.
		/// </summary>
		/// <param name="list">The list of objects picked.</param>
		/// <param name="d3dview">The D3DView in which the selection has been made.</param>
		/// <param name="controlDown">If true, the user had the CTRL key for multiple selection.</param>
		/// <returns>True if no other handler of the selection process should be called after this one.</returns>
		public override bool MouseUp(PickList list, D3DView d3dview, bool controlDown)
		{
			// Returning true stops any later handler from seeing the mouse up.
			return true;

		}
		/// <summary>
		/// Returns true, so this handler takes every mouse move and later handlers never receive
		/// it.
		/// </summary>
		public override bool MouseMove(PickList list, D3DView view, BasicVector pt)
		{
			return true;
		}

		/// <summary>
		/// Called when the selection process is finished.
		/// </summary>
		public override bool HandlePick(PickList picked, bool control = false)
		{

			return true;
		}


		/// <summary>
		/// Every key is reported as handled, so no other handler receives key presses while this
		/// tool is active.
		/// </summary>
		public override bool ProcessKey(Keys key, PickList lPickedObjects, Pick pick)
		{
			return true;
		}

		public override void DrawHoverAction(PickList a, Pick b, D3DView c, Camera d, float e)
		{

		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The ViewModel for this interface - for access in binding.
		/// </summary>
		public ReservedAreaPickHandlerViewModel ReservedAreaFrameVM
		{
			get
			{
				// Binding to this property always gets null.
				return null;
			}
		}

		/// <summary>
		/// CallerMemberName fills command with the calling member's name when no value is passed.
		/// </summary>
		private async void NotifyViewModel(object sender, [CallerMemberName] string command = "", params object[] args)
		{
		}

		private void ReservedAreaFrame_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		void ReservedAreaFrame_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{


		}

		private void RefreshReservedAreas()
		{
		}

		private void SelectReservedArea(uint areaId)
		{
		}


		#endregion
	}

}
