using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenreLor;
using CalvoTia;

namespace TelneVex
{
	/// <summary>
	/// A toolstrip button that supports changing its appearance on mouseover - used by the TelneVex toolbar.
	/// </summary>
	public class PMAnimatedToolstripButton : ToolStripButton, PMTool
	{
		#region Fields

		/// <summary>
		/// The image to display when the cursor is over the button.
		/// </summary>
		private Image _OverImage;
		/// <summary>
		/// A toolstrip item has no padding event of its own; nothing raises this one.
		/// </summary>
		public event EventHandler PaddingChanged;

		/// <summary>
		/// The image to display when the cursor is not over the button.
		/// </summary>
		private Image _NotOverImage;

		private AbstractPickHandler handler;

		/// <summary>
		/// Weak reference, so the button keeps no strong hold on its owning form.
		/// </summary>
		private WeakReference _WeakPMForm;
		private readonly int cGreenOff;
		private readonly int cRedOff;
		private IContainer components;
		private Timer timer1;

		#endregion

		#region Public Methods

		/// <summary>
		/// The image to display when the mouse is over the button.
		/// </summary>
		public virtual Image BeforeImage
		{
			
			get { return null; }
			set { }
		}

		/// <summary>
		/// The image to display when the mouse is not over the button.
		/// </summary>
		public virtual Image AfterImage
		{
			get { return null; }
			set
			{
			}
		}

		/// <summary>
		/// The current button image.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image CurrentImage
		{
			get { return null; }

		}

		/// <summary>
		/// The pick handler for the button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AbstractPickHandler PickHandler
		{
			// Always returns null; a handler set through the setter or the constructor cannot be
			// read back.
			get { return null; }
			set { }
		}

		/// <summary>
		/// The PM Form.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TelneVexForm PMForm
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Find a tool given a pick handler.
		/// </summary>
		/// <param name="handler">The pick handler.</param>
		/// <returns>The tool.</returns>
		public PMTool FindTool(AbstractPickHandler handler)
		{
			return null;
		}

		/// <summary>
		/// Find a handler given a tool type.
		/// </summary>
		/// <param name="handlerType">The tool type.</param>
		/// <returns>The tool.</returns>
		public PMTool FindHandler(Type handlerType)
		{
			return null;
		}

		/// <summary>
		/// Explicit implementation: through PMTool the button always reads as visible and ignores
		/// assignment, apart from ToolStripItem.Visible.
		/// </summary>
		bool PMTool.Visible { get => true; set { } }

		#endregion

		#region PMTool Methods

		/// <summary>
		/// Enter the tool mode.
		/// </summary>
		public void EnterToolMode()
		{
		}

		/// <summary>
		/// LKeave the tool mode.
		/// </summary>
		public void ExitToolMode()
		{
		}

		#endregion

		/// <summary>
		/// Perpare for after button activation.
		/// </summary>
		public virtual void Activate()
		{
		}

		#region Event Handlers

		/// <summary>
		/// SyncModeOverride runs before any event is hooked up, so it cannot trigger these
		/// handlers.
		/// </summary>
		public PMAnimatedToolstripButton()
		{
			this.SyncModeOverride();

			this.MouseEnter += this.ButtonMouseEnter;
			this.MouseLeave += this.ButtonMouseLeave;
			this.PaddingChanged += this.ButtonPaddingChanged;
			this.Click += this.ButtonClick;
		}

		/// <summary>
		/// The handler is assigned before SyncModeOverride runs, so that call can see it; the
		/// events are wired the same way as in the parameterless constructor.
		/// </summary>
		public PMAnimatedToolstripButton(AbstractPickHandler handler)
		{
			this.PickHandler = handler;
			this.SyncModeOverride();

			this.MouseEnter += this.ButtonMouseEnter;
			this.MouseLeave += this.ButtonMouseLeave;
			this.PaddingChanged += this.ButtonPaddingChanged;


			this.Click += this.ButtonClick;
		}

		public virtual void SetImage()
		{
		}

		/// <summary>
		/// Called when cursor moves over the button.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Event args.</param>
		private void ButtonMouseEnter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Called when cursor moves away from the button.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Event args.</param>
		private void ButtonMouseLeave(object sender, EventArgs e)
		{
		}

		private void ButtonPaddingChanged(object a, EventArgs b)
		{
		}

		private void ButtonClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Does not call base.Dispose, so the disposal in the ToolStripButton base class is
		/// skipped, and components and timer1 are not disposed here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		}

		#endregion

		#region Sync Mode Properties Etc

		private void SyncModeOverride()
		{
		}

		#endregion
	}
}
