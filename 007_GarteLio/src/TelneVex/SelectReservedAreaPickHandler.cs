using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using TelneVex;
using GarviZo;
using CalvoTia;
using ValtaVel;
using FenreLor;
using GarteLio;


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
		/// Toolbar button for this handler.
		/// </summary>
		public class PMChangeReservedToolStripButton : PMAnimatedToolstripButton
		{
			private static Image beforeImage = ObtaNor.TelneVex.Properties.Resources.ReservedAreaPolyBefore;
			private static Image afterImage = ObtaNor.TelneVex.Properties.Resources.ReservedAreaPolyAfter;
			private static readonly string HintText = "";

			public override Image AfterImage
			{
				get { return afterImage; }
				set { afterImage = value; }
			}

			public override Image BeforeImage
			{
				get { return beforeImage; }
				set { beforeImage = value; }
			}

			public override void Activate()
			{
				base.Activate();
			}
		}
		#endregion
		#region State/Variables

		internal SelectReservedAreaPickHandler()
		{
			reservedAreaFrameVM = new ReservedAreaPickHandlerViewModel();
		}

		private readonly ReservedAreaPickHandlerViewModel reservedAreaFrameVM;

		/// <summary>
		/// The reserved area picked last; null when none is selected.
		/// </summary>
		public ReservedArea SelectedReservedArea { get; private set; }

		#endregion
		/// <summary>
		/// Single hint step, read from the resources once when the type is initialised.
		/// </summary>
		protected static readonly string[] HintStepsSelectReservedArea = { ObtaNor.TelneVex.Properties.Resources.Click_to_modify_the_reserved_a };

		protected override string[] HelpSteps
		{ get { return HintStepsSelectReservedArea; } }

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
			get { return "Select reserved area"; }
		}

		public override string CommandNamePublic
		{
			get { return CommandName; }
		}

		#region IInteractiveGeometryModel Members

		protected StateTrackingList<IInteractiveGeometry> _InteractiveGeometry;

		#endregion

		public override Type[][] Constraints
		{
			get { return new Type[][] { new Type[] { typeof(ReservedArea) } }; }
		}
		#region Methods

		/// <summary>
		/// A reserved area picked before the tool was entered is selected at once.
		/// </summary>
		public override void CheckForPreselect(PickList list)
		{
			base.CheckForPreselect(list);
		}

		public override void EnterToolMode(bool fake = false)
		{
			base.EnterToolMode(fake);
			RefreshReservedAreas();
		}

		public override void ExitToolMode()
		{
			ClearReservedAreaViewModel();
			base.ExitToolMode();
		}

		protected virtual void ClearReservedAreaViewModel()
		{
			SelectedReservedArea = null;
			NotifyViewModel(this, nameof(ReservedAreaFrameVM));
		}


		#region State

		/// <summary>
		/// The reserved areas of the form that can be picked while the tool is on.
		/// </summary>
		public StateTrackingList<IInteractiveGeometry> InteractiveGeometry
		{
			get
			{
				return _InteractiveGeometry;
			}
			set
			{
				_InteractiveGeometry = value;
			}
		}

		#endregion
		/// <summary>
		/// A reserved area can be selected only while the layout has some.
		/// </summary>
		private bool ProjectCanBeReservedAreaSelected()
		{
			return _InteractiveGeometry != null && _InteractiveGeometry.Count > 0;
		}

		/// <summary>
		/// Called when the left button is released; the selection is made in HandlePick, so the
		/// view goes on with the release.
		/// </summary>
		/// <param name="list">The list of objects picked.</param>
		/// <param name="d3dview">The D3DView in which the selection has been made.</param>
		/// <param name="controlDown">If true, the user had the CTRL key for multiple selection.</param>
		/// <returns>True if no other handler of the selection process should be called after this one.</returns>
		public override bool MouseUp(PickList list, D3DView d3dview, bool controlDown)
		{
			return false;
		}

		public override bool MouseMove(PickList list, D3DView view, BasicVector pt)
		{
			return false;
		}

		/// <summary>
		/// Called when the selection process is finished: the picked reserved area becomes the
		/// selected one.
		/// </summary>
		public override bool HandlePick(PickList picked, bool control = false)
		{
			if (!PickEntry(picked) || !ConstraintsMet(picked) || !ProjectCanBeReservedAreaSelected())
				return Continue;
						object area = GetRealPick(picked, 0).unknownObject;
			for (int index = 0; _InteractiveGeometry != null && index < _InteractiveGeometry.Count; index++)
			{
				if (ReferenceEquals(_InteractiveGeometry[index], area))
					SelectReservedArea((uint)index);
			}
			picked.Clear();
			return Continue;
		}

		public override void DrawHoverAction(PickList a, Pick b, D3DView c, Camera d, float e)
		{
			// Only a reserved area under the pointer is drawn as hovered.
			if (b.IsForm(typeof(ReservedArea)))
				base.DrawHoverAction(a, b, c, d, e);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The ViewModel for this interface - for access in binding.
		/// </summary>
		public ReservedAreaPickHandlerViewModel ReservedAreaFrameVM
		{
						get
			{
				return reservedAreaFrameVM;
			}
		}

		/// <summary>
		/// CallerMemberName fills command with the calling member's name when no value is passed.
		/// </summary>
		private async void NotifyViewModel(object sender, [CallerMemberName] string command = "", params object[] args)
		{
			PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(command));
		}

		private void ReservedAreaFrame_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			NotifyViewModel(sender, e.PropertyName);
		}

		void ReservedAreaFrame_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			RefreshReservedAreas();
		}

		/// <summary>
		/// Takes the form's reserved areas as the ones that can be picked.
		/// </summary>
		private void RefreshReservedAreas()
		{
			_InteractiveGeometry = new StateTrackingList<IInteractiveGeometry>();
			if (PMForm != null)
				foreach (ReservedArea area in PMForm.generatedReservedAreas)
					_InteractiveGeometry.Add(area);
			NotifyViewModel(this, nameof(InteractiveGeometry));
		}

		/// <summary>
		/// Drops the pickable reserved areas and the selection.
		/// </summary>
		public void Dispose()
		{
			_InteractiveGeometry = null;
			SelectedReservedArea = null;
		}

		/// <summary>
		/// Selects the reserved area at areaId in the pickable list.
		/// </summary>
		private void SelectReservedArea(uint areaId)
		{
			SelectedReservedArea = _InteractiveGeometry.Read((int)areaId) as ReservedArea;
			NotifyViewModel(this, nameof(SelectedReservedArea));
		}


		#endregion
	}

}
