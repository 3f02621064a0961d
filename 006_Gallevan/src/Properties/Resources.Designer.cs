using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Gallevan.Properties;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
public class Resources
{
	private static ResourceManager resourceMan;

	private static CultureInfo resourceCulture;

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public static ResourceManager ResourceManager
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (resourceMan == null)
			{
				resourceMan = new ResourceManager("Gallevan.Properties.Resources", typeof(Resources).Assembly);
			}
			return resourceMan;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal Resources()
	{
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public static CultureInfo Culture
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return resourceCulture;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			resourceCulture = value;
		}
	}

	public static string _0_1_days_left_par
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_0_1_days_left_par", resourceCulture);
		}
	}

	public static string _0_day_left
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_0_day_left", resourceCulture);
		}
	}

	public static string _0_days_left
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_0_days_left", resourceCulture);
		}
	}

	public static string _Error
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_Error", resourceCulture);
		}
	}

	public static string _Error0
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_Error0", resourceCulture);
		}
	}

	public static string _Error1
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_Error1", resourceCulture);
		}
	}

	public static string _Error2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_Error2", resourceCulture);
		}
	}

	public static string _Required_version_0_Found_vers
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_Required_version_0_Found_vers", resourceCulture);
		}
	}

	public static string _rtf1_ansi_ansicpg1252_deff0_d
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_rtf1_ansi_ansicpg1252_deff0_d", resourceCulture);
		}
	}

	public static string _rtf1_ansi_ansicpg1252_deff0_d0
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_rtf1_ansi_ansicpg1252_deff0_d0", resourceCulture);
		}
	}

	public static string _rtf1_ansi_ansicpg1252_deff0_d1
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_rtf1_ansi_ansicpg1252_deff0_d1", resourceCulture);
		}
	}

	public static string _trial_days_left
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_trial_days_left", resourceCulture);
		}
	}

	public static string _Windows_Authentication
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("_Windows_Authentication", resourceCulture);
		}
	}

	public static string A_Gallevan_database_has_not_b
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("A_Gallevan_database_has_not_b", resourceCulture);
		}
	}

	public static Bitmap AddItem
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("AddItem", resourceCulture);
		}
	}

	public static string Are_you_sure_you_want_to_reset
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Are_you_sure_you_want_to_reset", resourceCulture);
		}
	}

	public static Bitmap BackgroundV4x64
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("BackgroundV4x64", resourceCulture);
		}
	}

	public static Bitmap BackgroundV4x86
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("BackgroundV4x86", resourceCulture);
		}
	}

	public static string Browser_mode
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Browser_mode", resourceCulture);
		}
	}

	public static string Button_can_be_turned_on_in_Pre
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Button_can_be_turned_on_in_Pre", resourceCulture);
		}
	}

	public static string Checking_the_database
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Checking_the_database", resourceCulture);
		}
	}

	public static string ChsSeries7
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("CHS_7", resourceCulture);
		}
	}

	public static string ChsSeries7X
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("CHS_7X", resourceCulture);
		}
	}

	public static string ChsSeries7Xi
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("CHS_7Xi", resourceCulture);
		}
	}

	public static Bitmap Clear
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("Clear", resourceCulture);
		}
	}

	public static Bitmap CloseTab
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("CloseTab", resourceCulture);
		}
	}

	public static Bitmap CloseTabLight
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("CloseTabLight", resourceCulture);
		}
	}

	public static string Connecting_to_scanner
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Connecting_to_scanner", resourceCulture);
		}
	}

	public static string Couldn_t_connect_to_the_databa
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Couldn_t_connect_to_the_databa", resourceCulture);
		}
	}

	public static string CrsSeries9
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("CRS_9", resourceCulture);
		}
	}

	public static string Customers
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Customers", resourceCulture);
		}
	}

	public static string Database_is_from_a_newer_versi
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Database_is_from_a_newer_versi", resourceCulture);
		}
	}

	public static string Database_is_from_a_previous_ve
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Database_is_from_a_previous_ve", resourceCulture);
		}
	}

	public static string DuraScan_D700
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("DuraScan_D700", resourceCulture);
		}
	}

	public static string DuraScan_D730
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("DuraScan_D730", resourceCulture);
		}
	}

	public static string DuraScan_D750
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("DuraScan_D750", resourceCulture);
		}
	}

	public static string Error_closing_the_Capture_devi
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Error_closing_the_Capture_devi", resourceCulture);
		}
	}

	public static string Error_while_opening_the_device
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Error_while_opening_the_device", resourceCulture);
		}
	}

	public static string Info
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Info", resourceCulture);
		}
	}

	public static string no_additional_information_avai
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("no_additional_information_avai", resourceCulture);
		}
	}

	public static string No_licensed_Gallevan_modules
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("No_licensed_Gallevan_modules", resourceCulture);
		}
	}

	public static string No_Gallevan_licenses_found
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("No_Gallevan_licenses_found", resourceCulture);
		}
	}

	public static string No_Gallevan_licenses_found_Er
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("No_Gallevan_licenses_found_Er", resourceCulture);
		}
	}

	public static string No_trial_days_left
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("No_trial_days_left", resourceCulture);
		}
	}

	public static string No_trial_days_remaining
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("No_trial_days_remaining", resourceCulture);
		}
	}

	public static Bitmap NoPermission
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("NoPermission", resourceCulture);
		}
	}

	public static string Notification
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Notification", resourceCulture);
		}
	}

	public static string On_AC
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("On_AC", resourceCulture);
		}
	}

	public static string On_battery
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("On_battery", resourceCulture);
		}
	}

	public static string On_cradle
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("On_cradle", resourceCulture);
		}
	}

	public static string TelneVex_nest_files_nest_
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("TelneVex_nest_files_nest_", resourceCulture);
		}
	}

	public static string receive_an_error_from_Socket_M
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("receive_an_error_from_Socket_M", resourceCulture);
		}
	}

	public static Bitmap Slab_Consumer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Bitmap)ResourceManager.GetObject("Slab_Consumer", resourceCulture);
		}
	}

	public static string Gallevan_Layout_requires_a_li
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Gallevan_Layout_requires_a_li", resourceCulture);
		}
	}

	public static string SocketScan_S800
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("SocketScan_S800", resourceCulture);
		}
	}

	public static string SocketScan_S850
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("SocketScan_S850", resourceCulture);
		}
	}

	public static string Soft_Scanner
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Soft_Scanner", resourceCulture);
		}
	}

	public static string Starting_Gallevan
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Starting_Gallevan", resourceCulture);
		}
	}

	public static string The_current_database_is_not_av
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("The_current_database_is_not_av", resourceCulture);
		}
	}

	public static string The_current_database_is_not_av0
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("The_current_database_is_not_av0", resourceCulture);
		}
	}

	public static string The_database_is_currently_lock
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("The_database_is_currently_lock", resourceCulture);
		}
	}

	public static string The_database_is_newer_than_Sla
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("The_database_is_newer_than_Sla", resourceCulture);
		}
	}

	public static string The_database_needs_to_be_upgra
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("The_database_needs_to_be_upgra", resourceCulture);
		}
	}

	public static string The_Gallevan_HASP_is_currentl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("The_Gallevan_HASP_is_currentl", resourceCulture);
		}
	}

	public static string There_is_no_data_to_sync
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("There_is_no_data_to_sync", resourceCulture);
		}
	}

	public static string There_was_a_problem_closing_th
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("There_was_a_problem_closing_th", resourceCulture);
		}
	}

	public static string Unable_to_access_the_database_
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Unable_to_access_the_database_", resourceCulture);
		}
	}

	public static string Unable_to_connect_to_the_datab
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Unable_to_connect_to_the_datab", resourceCulture);
		}
	}

	public static string Unable_to_start_Gallevan_Do_y
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Unable_to_start_Gallevan_Do_y", resourceCulture);
		}
	}

	public static string Unknown
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Unknown", resourceCulture);
		}
	}

	public static string Unknown_Bluetooth_device
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Unknown_Bluetooth_device", resourceCulture);
		}
	}

	public static string Unknown_device
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Unknown_device", resourceCulture);
		}
	}

	public static string Warning
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("Warning", resourceCulture);
		}
	}

	public static Icon Icon64Bit
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Icon)ResourceManager.GetObject("x64", resourceCulture);
		}
	}

	public static Icon Icon32Bit
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Icon)ResourceManager.GetObject("x86", resourceCulture);
		}
	}

	public static string You_do_not_have_read_permissio
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("You_do_not_have_read_permissio", resourceCulture);
		}
	}

	public static string You_do_not_have_read_permissio0
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ResourceManager.GetString("You_do_not_have_read_permissio0", resourceCulture);
		}
	}
}
