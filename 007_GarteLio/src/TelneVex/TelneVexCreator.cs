using System;
using System.IO;
using System.Windows.Forms;

using GarviZo.Unit;
using TelbeRo;
using ValtaVel;
using CalvoTia;
using FENDETOSecurity;
using PelleVio;

using Xceed.FileSystem;

using Path = System.IO.Path;

using GarteLio;

using WindowsFormsControl = System.Windows.Forms.Control;

namespace TelneVex
{
	/// <summary>
	/// Bridges the matching workspace into the host through IProductCreator: the host's manager and
	/// hasp are passed to GetUserInterface and RestoreModelState.
	/// </summary>
	public class TelneVexCreator : IProductCreator
	{
		string productMenuBase;
		string productTitle;
		string productHelp;
		string productBuy;
		string productButton;
		TelneVexForm telneVexInterface;
		bool doNotOpenMatchImages;
		readonly LayoutType layoutType;

		public WindowsFormsControl GetUserInterface(IProductCreatorManager manager, Security hasp)
		{
			if (telneVexInterface == null)
			{
				telneVexInterface = new TelneVexForm();
			}
			return telneVexInterface;
		}

		public WindowsFormsControl ProductMenu => telneVexInterface?.ProductMenu;

		public string FileExtension => Extension;
		/// <summary>
		/// Static, so it can be read without an instance, unlike FileExtension.
		/// </summary>
		public static string Extension => ".nest";
		public string Title => productTitle;

		public string ButtonName
		{
			get => productButton;
			set
			{
				productButton = value;
			}
		}

		public TelneVexCreator()
		{
			productTitle = "TelneVex";
			productButton = "TelneVex";
		}

		/// <summary>
		/// layoutType defaults to None when omitted. It is readonly, so it is fixed once
		/// construction ends.
		/// </summary>
		public TelneVexCreator(bool browseOnly, LayoutType layoutType = LayoutType.None) : this()
		{
			this.layoutType = layoutType;
		}

		/// <summary>
		/// None is the first member and so the enum's default value.
		/// </summary>
		public enum LayoutType { None, Layout, LayoutWithPreview, GallevanLite }

		/// <summary>
		/// Opens the layout file in the editor; null when it cannot be read (missing, or no layout).
		/// </summary>
		public WindowsFormsControl RestoreModelState(string filename, IProductCreatorManager manager, Security hasp)
		{
			TelneVexForm form = (TelneVexForm)GetUserInterface(manager, hasp);
			return form.OpenLayout(filename) ? form : null;
		}

		/// <summary>
		/// Opens the layout of a job in the editor over the manager's database; false when there is
		/// no connection or the job's layout cannot be read.
		/// </summary>
		public bool OpenJobLayout(Guid jobId, IProductCreatorManager manager, Security hasp)
		{
			TelneVexForm form = (TelneVexForm)GetUserInterface(manager, hasp);
			string connection = manager.GetConnectionString();
			if (connection == null)
				return false;
			using (ServiceContracts.GallevanDBDataContext database = new ServiceContracts.GallevanDBDataContext(connection))
				return form.OpenJobLayout(database, jobId);
		}

		/// <summary>
		/// Two overloads: one takes key presses and one takes scanned barcode text. A key (with its
		/// modifiers) reaches the command whose accelerator it is.
		/// </summary>
		public void KeyCommand(Keys code)
		{
			telneVexInterface?.KeyCommand(code);
		}

		public void KeyCommand(string barcode)
		{
		}

		/// <summary>
		/// The editor may always close; its current tool leaves its mode first.
		/// </summary>
		public bool Shutdown()
		{
			AbstractPickHandler current = telneVexInterface?.CurrentHandler;
			if (current != null)
				ToolRegistry.PickToolRegistry.DeactivateHandler(current);
			return true;
		}

		public static string GetHelpEntry()
		{
			return null;
		}

		/// <summary>
		/// Keeps the user's accelerator settings.
		/// </summary>
		public static void SavePreferences()
		{
			TelneVex.Resources.accelerators.Default.Save();
		}
	}
}
