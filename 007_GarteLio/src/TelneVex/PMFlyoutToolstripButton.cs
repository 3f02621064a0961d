using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RenveNex;

namespace TelneVex
{
	/// <summary>
	/// Toolbar split button that opens a fly-out of pick tools. GetActiveButton reports which
	/// PMTool is current.
	/// </summary>
	public class PMFlyoutToolstripButton : AutoFlyoutToolstripSplitButton
	{
		private AbstractPickHandler pickhandler;

		/// <summary>
		/// These three colours are static readonly, so they are set once in the static constructor
		/// and shared by every button. They cannot be changed per instance.
		/// </summary>
		private static readonly Color backColor;

		private static readonly Color overColor;

		private static readonly Color selColor;

		/// <summary>
		/// Because these are readonly, the gaps can be set only in a field initialiser or
		/// constructor. If neither sets them they stay 0.
		/// </summary>
		private readonly int colGap;

		private readonly int rowGap;

		/// <summary>
		/// One ToolTip is shared by all buttons of this type, so its settings apply to every
		/// instance.
		/// </summary>
		private static ToolTip toolTip = new ToolTip();

		private IContainer components = null;

		private Timer timerColorBlinking;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CheckDefaultButtons()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PMTool GetActiveButton()
		{
			return null;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PMFlyoutToolstripButton()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetImage()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void timerColorBlinking_Tick(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddMenuItemsDynamic(PMToolStripMenuItem flyoutToolstrip)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void FlyoutToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void pickHandlerLine_PickDone(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void validateToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void clearToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void removeToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void selectToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
		}
		
		/// <summary>
		/// Runs once, before the type is first used. Example: selColor is ARGB (255,255,209,99),
		/// fully opaque because FromArgb with three arguments sets alpha to 255.
		/// </summary>
		static PMFlyoutToolstripButton()
		{
			backColor = Color.LightGray;
			// Fully opaque RGB (230,235,235), used as the hover colour alongside backColor and
			// selColor.
			overColor = Color.FromArgb(230, 235, 235);
			selColor = Color.FromArgb(255, 209, 99);
		}
	}
}
