/*
 * Opens help documents and shows hover-time quick help text in status displays. StartHelp chooses
 * a path by file extension. A .pdf name resolves against the product folder. An .html name
 * resolves under the application folder's Help subfolder. Any other name is treated as an id and
 * looked up in a static map that AddProduct fills. Quick help works two ways. WinForms controls
 * are registered in a static dictionary that maps each control to its display, with mouse handlers
 * attached. WPF elements use inheritable attached properties instead. Leaving an element restores
 * the default strTextQuickHelp text, and CleanupHelp resets every registered display and empties
 * the dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Documents;
using System.Security.Principal;

using System.Windows.Forms;

using StringResources;
using static StringResources.Strings;

namespace PelleVio
	{
	public class HelpSystem
	{
		// private variables
		private string m_sAppDir;
		private string m_sProductDir;
		/// <summary>
		/// Static, so the last document process started by any instance replaces the one before it.
		/// </summary>
		private static Process m_hDocProcess = null;
		private bool m_bPDFViewable = false;
		/// <summary>
		/// Shared by all instances, which lets the fresh instance in StartHelp see ids added
		/// elsewhere; values are file names relative to the product folder.
		/// </summary>
		private static Dictionary<string, string> m_oIDToChmTargetMap = new Dictionary<string, string>();


		// a static dictionary of quick help display controls
		private static Dictionary<object, IQuickHelpDisplay> mg_oQuickHelpDisplayControls = new Dictionary<object, IQuickHelpDisplay>();

		/// <summary>
		/// Write-only switch; while it stays false, HelpMenuItem_ClickHandler opens the file with
		/// the shell, and once it is true the click does nothing.
		/// </summary>
		public bool IsPDFViewable { set { m_bPDFViewable = value; } }


		//
		//--------------------------------------------------------------------------------------------------------------
		//
		private void InitHelp()
		{
			// Falls back to the program directory lookup only when either folder is missing or
			// blank; a caller-forced application folder is kept even when the lookup runs to
			// resolve the product folder.
			if (string.IsNullOrWhiteSpace(m_sAppDir) || string.IsNullOrWhiteSpace(m_sProductDir))
			{
				// Saved because GetProgramDir assigns both out parameters, which overwrites
				// m_sAppDir.
				string sForcedAppDir = m_sAppDir;
				// hopefully we can get the correct root directory
				FENDETO.GetProgramDir(out m_sAppDir, out m_sProductDir);
				if (!string.IsNullOrWhiteSpace(sForcedAppDir))
					m_sAppDir = sForcedAppDir;
			}
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public HelpSystem(string forcedAppDir = null)
		{
			// Stored before InitHelp runs, so a non-blank forced folder survives the lookup; null
			// or blank lets the lookup fill it.
			m_sAppDir = forcedAppDir;

			InitHelp();
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public void AddProduct(string id, string helpTarget)
		{
			// Duplicate ids are skipped instead of letting Add throw, so the first target
			// registered for an id stays in effect.
			if (!m_oIDToChmTargetMap.ContainsKey(id))
				m_oIDToChmTargetMap.Add(id, helpTarget);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public void StartPdfBasedHelp(string target)
		{
			// A missing file is ignored silently, with no process started and no error raised.
			string sFullPath = Path.Combine(m_sProductDir, target);
			if (System.IO.File.Exists(sFullPath))
			{
				// show pdf file in application
				m_hDocProcess = Process.Start(sFullPath);
			}
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public void StartHtmlBasedHelp(string target)
		{
			// For example, "intro.html" becomes <appDir>\Help\intro.html.
			string sFullPath = Path.Combine(m_sAppDir, "Help", target);
			if (System.IO.File.Exists(sFullPath))
			{
				m_hDocProcess = Process.Start(sFullPath);
			}
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static void StartHelp(string target, string forcedAppDir = null)
		{
			HelpSystem hs = new HelpSystem(forcedAppDir);
			// The check is case-sensitive, so "Guide.PDF" does not match here and falls through to
			// the id lookup unchanged.
			if (target.EndsWith(".pdf"))
				// show pdf file in application
				hs.StartPdfBasedHelp(target);
			else if (target.EndsWith(".html"))
				// show html file as chm replacement (experimental)
				hs.StartHtmlBasedHelp(target);
			else
			{
				// Strips the four characters of ".chm", so "manual.chm" is looked up as id
				// "manual".
				if (target.EndsWith(".chm"))
					target = target.Substring(0, target.Length - 4);
				// The id lookup runs on a fresh instance, which shares the map that AddProduct fills
				// on any instance.
				hs.StartHelpFromID(target);
			}
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public void StartHelpFromID(string id, string forcedAppDir = null)
		{
			// Only a non-null argument replaces the application folder; InitHelp then refills
			// folders only when they are blank.
			if (forcedAppDir != null)
				m_sAppDir = forcedAppDir;

			InitHelp();

			if (m_oIDToChmTargetMap.ContainsKey(id))
			{
				// Every mapped target goes through the PDF path, whatever its extension, and so
				// resolves against the product folder.
				StartPdfBasedHelp(m_oIDToChmTargetMap[id]);
			}
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public void SetupHelpMenu(ToolStripMenuItem helpRoot, ToolStripMenuItem appendAdjacentTo)
		{
			// IndexOf returns -1 when appendAdjacentTo is not in the drop-down, and position 2 is
			// used instead.
			int i = helpRoot.DropDownItems.IndexOf(appendAdjacentTo);
			if (i < 0)
				i = 2;
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		void ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Forwards without the event args so the public handler can also be called directly.
			HelpMenuItem_ClickHandler(sender);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public void HelpMenuItem_ClickHandler(object sender)
		{
			try
			{
				ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
				// The sender must be a ToolStripMenuItem whose Tag is a file name relative to the
				// product folder; any other sender throws, and the empty catch swallows it.
				string filename = (string)menuItem.Tag;

				// now get the real folder where this auxiliary doc is to be found

				string sFullPath = Path.Combine(m_sProductDir, filename);
				if (System.IO.File.Exists(sFullPath))
				{
					if (!m_bPDFViewable)
					{
						// show pdf file in application
						Process.Start(sFullPath);
					}
				}
			}
			catch
			{ }
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static bool KillLastStartedProcess()
		{
			// Writes a debug trace and returns true in every case.
			Debug.WriteLine("OnClosing");
			return true;
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		private static void SetStatusText(object obj, string statusText)
		{
			// The cast throws InvalidCastException when obj does not implement IQuickHelpDisplay.
			IQuickHelpDisplay qhd = (IQuickHelpDisplay)obj;
			qhd.SetStatusText(statusText);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		private static void ClearStatus(IQuickHelpDisplay help, ToolStrip ts)
		{
			// set the text back to the status text
			help.SetStatusText(strTextQuickHelp);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static void CleanupHelp()
		{
			// ToList copies the values first, and a display registered for several controls is
			// reset once per control.
			mg_oQuickHelpDisplayControls.Values.ToList().ForEach(qhdc => qhdc.SetStatusText(strTextQuickHelp));

			// The mouse handlers stay attached; after this, OnEnterCtrl and OnLeaveCtrl find no
			// entry for their sender and do nothing.
			mg_oQuickHelpDisplayControls.Clear();
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		/// <summary>
		/// Every control inside the display (a control itself) shows its quick help there; false
		/// when the display is no control.
		/// </summary>
		public static bool HookUpQuickHelp(HelpSystem.IQuickHelpDisplay parent)
		{
			Control control = parent as Control;
			if (control == null)
				return false;
			// Nested descendants are registered too, but the display control itself is not;
			// controls added later need their own AddChildParent call.
			foreach (Control child in GetAllChildControls(control))
				AddChildParent(child, parent);
			return true;
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static void AddChildParent(Control child, IQuickHelpDisplay parent)
		{
			// Scans the keys linearly before Add, which would otherwise throw on a duplicate key;
			// a control registered earlier keeps its first display and its single set of handlers.
			if (mg_oQuickHelpDisplayControls.Keys.Where(k => k is Control).Any(c => ((Control)c).Equals(child)) == false)
			{
				mg_oQuickHelpDisplayControls.Add(child, parent);
				AddQuickHelpHandlers(child);
			}
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static void AddChildParent(ToolStripButton child, IQuickHelpDisplay parent)
		{
			// Same rule for toolbar buttons, which sit in the same dictionary under their own key
			// type.
			if (mg_oQuickHelpDisplayControls.Keys.Where(k => k is ToolStripButton).Any(c => ((ToolStripButton)c).Equals(child)) == false)
			{
				mg_oQuickHelpDisplayControls.Add(child, parent);
				AddQuickHelpHandlers(child);
			}
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		private static List<Control> GetAllChildControls(Control helpControl)
		{
			List<Control> controls = new List<Control>();
			foreach (Control child in helpControl.Controls)
			{
				controls.Add(child);
				// Pre-order depth-first: a panel holding a button yields [panel, button] before
				// the panel's next sibling.
				controls.AddRange(GetAllChildControls(child));
			}
			return controls;
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static void AddQuickHelpHandlers(Control helpControl)
		{
			try
			{
				// Calling this directly on an already hooked control subscribes twice;
				// AddChildParent avoids that by skipping known controls.
				helpControl.MouseEnter += OnEnterCtrl;
				helpControl.MouseLeave += OnLeaveCtrl;
			}
			catch
			{ }
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static void AddQuickHelpHandlers(ToolStripItem helpControl)
		{
			try
			{
				// Only MouseEnter is hooked, so a toolbar item's text stays until another element
				// replaces it or CleanupHelp resets it.
				helpControl.MouseEnter += OnEnterCtrl;
			}
			catch
			{ }
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		/// <summary>
		/// Shows the control's quick help (its accessible description, a toolbar item's tool tip) in
		/// the display it was registered with.
		/// </summary>
		private static void OnEnterCtrl(object sender, EventArgs e)
		{
			IQuickHelpDisplay display;
			// Senders missing from the registry, for example after CleanupHelp, are ignored.
			if (!mg_oQuickHelpDisplayControls.TryGetValue(sender, out display))
				return;
			// ToolStripItem is tested first because it is not a Control, so the fallback cast
			// would fail for it.
			string help = sender is ToolStripItem item ? item.ToolTipText : ((Control)sender).AccessibleDescription;
			// An empty text leaves whatever the display already shows.
			if (!string.IsNullOrEmpty(help))
				display.SetStatusText(help);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		private static void OnLeaveCtrl(object sender, EventArgs e)
		{
			IQuickHelpDisplay display;
			if (mg_oQuickHelpDisplayControls.TryGetValue(sender, out display))
				ClearStatus(display, null);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static readonly DependencyProperty QuickHelpProperty = DependencyProperty.RegisterAttached("QuickHelp", typeof(string), typeof(HelpSystem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
		/// <summary>
		/// Also inherits, so setting the display on a container lets descendants find it; the
		/// callback attaches the mouse handlers.
		/// </summary>
		public static readonly DependencyProperty QuickHelpDisplayProperty = DependencyProperty.RegisterAttached("QuickHelpDisplay", typeof(IQuickHelpDisplay), typeof(HelpSystem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, QuickHelpDisplayChanged));
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static void SetQuickHelp(DependencyObject element, string value)
		{
			element.SetValue(QuickHelpProperty, value);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		[Category("FENDETO"), DescriptionAttribute("Sets the quick help text for this control.")]
		public static string GetQuickHelp(DependencyObject element)
		{
			return (string)(element.GetValue(QuickHelpProperty));
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static void SetQuickHelpDisplay(DependencyObject element, IQuickHelpDisplay value)
		{
			element.SetValue(QuickHelpDisplayProperty, value);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public static IQuickHelpDisplay GetQuickHelpDisplay(DependencyObject element)
		{
			return (IQuickHelpDisplay)(element.GetValue(QuickHelpDisplayProperty));
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		private static void QuickHelpDisplayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Each call adds another pair of handlers to the element, and it runs even when the
			// new display is null.
			UIElement element = d as UIElement;
			if (element != null)
			{
				element.MouseEnter += OnMouseEnter;
				element.MouseLeave += OnMouseLeave;
			}
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		private static void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
			DependencyObject element = (DependencyObject)sender;
			// The text and the display are both read through inheritance; a null display makes the
			// call a no-op.
			string help = GetQuickHelp(element);
			if (!string.IsNullOrEmpty(help))
				GetQuickHelpDisplay(element)?.SetStatusText(help);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		private static void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			// Restores the default text only when a display is reachable from the element.
			IQuickHelpDisplay display = GetQuickHelpDisplay((DependencyObject)sender);
			if (display != null)
				ClearStatus(display, null);
		}
		//
		//--------------------------------------------------------------------------------------------------------------
		//
		public interface IQuickHelpDisplay
		{
			/// <summary>
			/// Both quick help paths, WinForms and WPF, push their text through this single method.
			/// </summary>
			void SetStatusText(string statusText);
		}
	} // end of class HelpSystem
}
