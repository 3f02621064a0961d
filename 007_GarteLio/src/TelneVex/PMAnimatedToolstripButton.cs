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
			get { return _OverImage; }
			set
			{
				_OverImage = value;
				SetImage();
			}
		}

		/// <summary>
		/// The image to display when the mouse is not over the button.
		/// </summary>
		public virtual Image AfterImage
		{
			get { return _NotOverImage; }
			set
			{
				_NotOverImage = value;
				SetImage();
			}
		}

		/// <summary>
		/// The current button image.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image CurrentImage
		{
			// As the menu items: the after image while the handler is active.
			get { return handler != null && handler.IsActive ? AfterImage : BeforeImage; }
		}

		/// <summary>
		/// The pick handler for the button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AbstractPickHandler PickHandler
		{
			get { return handler; }
			set
			{
				handler = value;
				SetImage();
			}
		}

		/// <summary>
		/// The PM Form.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TelneVexForm PMForm
		{
			get { return _WeakPMForm?.Target as TelneVexForm; }
			set { _WeakPMForm = new WeakReference(value); }
		}

		/// <summary>
		/// Find a tool given a pick handler.
		/// </summary>
		/// <param name="handler">The pick handler.</param>
		/// <returns>The tool.</returns>
		public PMTool FindTool(AbstractPickHandler handler)
		{
			return this.handler == handler ? this : null;
		}

		/// <summary>
		/// Find a handler given a tool type.
		/// </summary>
		/// <param name="handlerType">The tool type.</param>
		/// <returns>The tool.</returns>
		public PMTool FindHandler(Type handlerType)
		{
			return handler != null && handler.GetType() == handlerType ? this : null;
		}

		/// <summary>
		/// Through PMTool the button's visibility is whether it is available on its strip.
		/// </summary>
		bool PMTool.Visible { get => Available; set => Available = value; }

		#endregion

		#region PMTool Methods

		/// <summary>
		/// Enter the tool mode.
		/// </summary>
		public void EnterToolMode()
		{
			Checked = true;
			SetImage();
		}

		/// <summary>
		/// LKeave the tool mode.
		/// </summary>
		public void ExitToolMode()
		{
			Checked = false;
			SetImage();
		}

		#endregion

		/// <summary>
		/// The button's activation: it hands the tool to its form, which switches it on or off.
		/// </summary>
		public virtual void Activate()
		{
			PMForm?.ActivateTool(this);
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
			Image = CurrentImage;
		}

		/// <summary>
		/// Called when cursor moves over the button.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Event args.</param>
		private void ButtonMouseEnter(object sender, EventArgs e)
		{
			BackColor = AbstractPickHandler.modeSelectedColor;
		}

		/// <summary>
		/// Called when cursor moves away from the button.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Event args.</param>
		private void ButtonMouseLeave(object sender, EventArgs e)
		{
			ResetBackColor();
		}

		/// <summary>
		/// A new padding redraws the button around its image.
		/// </summary>
		private void ButtonPaddingChanged(object a, EventArgs b)
		{
			Invalidate();
		}

		/// <summary>
		/// A click hands the tool to its form, which switches it on or off.
		/// </summary>
		private void ButtonClick(object sender, EventArgs e)
		{
			Activate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Sync Mode Properties Etc

		/// <summary>
		/// The button shows its image and, beside it, its text.
		/// </summary>
		private void SyncModeOverride()
		{
			DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
		}

		#endregion
	}
}
