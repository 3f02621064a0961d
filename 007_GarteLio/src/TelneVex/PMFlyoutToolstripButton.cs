/*
 * A toolbar split button that fronts a drop-down of tools: it shows the image and text of its
 * default item, and a click on the button itself performs that item. Items are hooked as they are
 * added to the drop-down, and the first one becomes the default. Clicking an item makes it the new
 * default and the only checked one. While any drop-down tool's pick handler is active, a 500 ms
 * timer alternates the back colour; SetImage starts the blinking, and a tick stops it once no tool
 * is active. Everywhere in this class DefaultItem and pickhandler are set together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RenveNex;

namespace TelneVex
{
	public class PMFlyoutToolstripButton : AutoFlyoutToolstripSplitButton
	{
		/// <summary>
		/// Handler of the current default item, updated together with DefaultItem.
		/// </summary>
		private AbstractPickHandler pickhandler;

		/// <summary>
		/// Plain, hover and selected back colours set by the static constructor; the blink
		/// alternates the last two.
		/// </summary>
		private static readonly Color backColor;

		private static readonly Color overColor;

		private static readonly Color selColor;

		private readonly int colGap;

		private readonly int rowGap;

		private static ToolTip toolTip = new ToolTip();

		private IContainer components = null;

		/// <summary>
		/// Owned by components, so Dispose releases it.
		/// </summary>
		private Timer timerColorBlinking;

		/// <summary>
		/// Only the default item shows a check mark; items that are not ToolStripMenuItems are left
		/// alone.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CheckDefaultButtons()
		{
			foreach (ToolStripItem item in this.DropDownItems)
			{
				if (item is ToolStripMenuItem menuItem)
				{
					menuItem.Checked = menuItem == this.DefaultItem;
				}
			}
		}
		
		/// <summary>
		/// The first tool in drop-down order whose pick handler is active, or null; items without a
		/// handler are skipped.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PMTool GetActiveButton()
		{
			foreach (ToolStripItem item in this.DropDownItems)
			{
				if (item is PMTool tool && tool.PickHandler != null && tool.PickHandler.IsActive)
				{
					return tool;
				}
			}
			return null;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PMFlyoutToolstripButton()
		{
			this.InitializeComponent();
		}
		
		/// <summary>
		/// With no default item the button has no image and no text. Whenever a tool is active the
		/// timer is enabled and the colour set to selColor, so the blink starts from the selected
		/// colour.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetImage()
		{
			PMTool tool = this.DefaultItem as PMTool;
			this.Image = tool?.CurrentImage;
			this.Text = this.DefaultItem?.Text;
			bool active = this.GetActiveButton() != null;
			this.timerColorBlinking.Enabled = active;
			this.BackColor = active ? selColor : backColor;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void timerColorBlinking_Tick(object sender, EventArgs e)
		{
			// While a tool of the fly-out is active the button blinks between the selected and
			// the hover colour; otherwise it stops on the plain colour.
			if (this.GetActiveButton() == null)
			{
				this.timerColorBlinking.Enabled = false;
				this.BackColor = backColor;
				return;
			}
			// Each 500 ms tick flips between the two colours, one full blink per second.
			this.BackColor = this.BackColor == selColor ? overColor : selColor;
		}
		
		/// <summary>
		/// Runs for each PMToolStripMenuItem added to the drop-down; the CheckedChanged hook keeps
		/// the button's image current, including when CheckDefaultButtons changes the checks.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddMenuItemsDynamic(PMToolStripMenuItem flyoutToolstrip)
		{
			// The first tool of the fly-out is the button's default until another is picked.
			if (this.DefaultItem == null)
			{
				this.DefaultItem = flyoutToolstrip;
				this.pickhandler = flyoutToolstrip.PickHandler;
			}
			flyoutToolstrip.CheckedChanged += (sender, e) => this.SetImage();
			this.SetImage();
			this.CheckDefaultButtons();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void FlyoutToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Only PMToolStripMenuItem clicks change the default; clicks on other items are
			// ignored.
			if (e.ClickedItem is PMToolStripMenuItem item)
			{
				this.DefaultItem = item;
				this.pickhandler = item.PickHandler;
				this.CheckDefaultButtons();
				this.SetImage();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void pickHandlerLine_PickDone(object sender, EventArgs e)
		{
			// A tool of the fly-out finished: the button shows the default tool and stops blinking.
			this.SetImage();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void validateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Each tool of the fly-out is enabled exactly when its handler is.
			foreach (ToolStripItem item in this.DropDownItems)
			{
				// Items without a handler are left as they are.
				if (item is PMToolStripMenuItem menuItem && menuItem.PickHandler != null)
				{
					menuItem.ValidateMenuState();
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void clearToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The fly-out's active tool leaves its mode.
			PMTool tool = this.GetActiveButton();
			if (tool != null)
			{
				ToolRegistry.PickToolRegistry.DeactivateHandler(tool.PickHandler);
			}
			// Refreshes the button even when no tool was active, which also stops the blinking.
			this.pickHandlerLine_PickDone(sender, e);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void removeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The default tool leaves the fly-out; the next one becomes the default.
			if (!(this.DefaultItem is PMToolStripMenuItem item))
			{
				return;
			}
			// An active handler is switched off before its item leaves the drop-down.
			if (item.PickHandler != null && item.PickHandler.IsActive)
			{
				ToolRegistry.PickToolRegistry.DeactivateHandler(item.PickHandler);
			}
			this.DropDownItems.Remove(item);
			ToolRegistry.PickToolRegistry.UnregisterTool(item);
			this.DefaultItem = null;
			// The first remaining PMToolStripMenuItem becomes the default; with none left,
			// DefaultItem and pickhandler stay null and SetImage blanks the button.
			foreach (ToolStripItem next in this.DropDownItems)
			{
				if (next is PMToolStripMenuItem menuItem)
				{
					this.DefaultItem = menuItem;
					break;
				}
			}
			this.pickhandler = (this.DefaultItem as PMTool)?.PickHandler;
			this.CheckDefaultButtons();
			this.SetImage();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void selectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The default tool is switched on (or off) as if its item were clicked.
			this.DefaultItem?.PerformClick();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Items are hooked through DropDown.ItemAdded, so items added at any time after
		/// construction are picked up.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new Container();
			this.timerColorBlinking = new Timer(this.components) { Interval = 500 };
			this.timerColorBlinking.Tick += this.timerColorBlinking_Tick;
			this.DropDownItemClicked += this.FlyoutToolStrip_ItemClicked;
			// Opening the fly-out shows each tool enabled as its handler is.
			this.DropDownOpening += this.validateToolStripMenuItem_Click;
			// A click on the button itself runs its default tool.
			this.ButtonClick += (sender, e) => this.DefaultItem?.PerformClick();
			this.DropDown.ItemAdded += (sender, e) =>
			{
				if (e.Item is PMToolStripMenuItem item)
				{
					this.AddMenuItemsDynamic(item);
				}
			};
		}
		
		/// <summary>
		/// Back colours shared by every instance.
		/// </summary>
		static PMFlyoutToolstripButton()
		{
			backColor = Color.LightGray;
			overColor = Color.FromArgb(230, 235, 235);
			selColor = Color.FromArgb(255, 209, 99);
		}
	}
}
