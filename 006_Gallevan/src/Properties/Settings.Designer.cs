using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Gallevan.Properties;

namespace Gallevan.Properties;

[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.9.0.0")]
internal sealed partial class Settings : ApplicationSettingsBase
{
	private static Settings defaultInstance;

	public static Settings Default
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return defaultInstance;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	[DefaultSettingValue("1, 0")]
	public Point MainWindowLocation
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Point)this["MainWindowLocation"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["MainWindowLocation"] = value;
		}
	}

	[DefaultSettingValue("1024, 768")]
	[DebuggerNonUserCode]
	[UserScopedSetting]
	public Size MainWindowSize
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (Size)this["MainWindowSize"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["MainWindowSize"] = value;
		}
	}

	[UserScopedSetting]
	[DefaultSettingValue("144")]
	[DebuggerNonUserCode]
	public string BrowserPreviewWidth
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (string)this["BrowserPreviewWidth"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["BrowserPreviewWidth"] = value;
		}
	}

	[UserScopedSetting]
	[DefaultSettingValue("84")]
	[DebuggerNonUserCode]
	public string BrowserPreivewHeight
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (string)this["BrowserPreivewHeight"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["BrowserPreivewHeight"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	[DefaultSettingValue("True")]
	public bool ShouldUpdateSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (bool)this["ShouldUpdateSettings"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["ShouldUpdateSettings"] = value;
		}
	}

	[DebuggerNonUserCode]
	[DefaultSettingValue("")]
	[UserScopedSetting]
	public string ConfigPath
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (string)this["ConfigPath"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["ConfigPath"] = value;
		}
	}

	[DefaultSettingValue("True")]
	[DebuggerNonUserCode]
	[UserScopedSetting]
	public bool HideDBPassword
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (bool)this["HideDBPassword"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["HideDBPassword"] = value;
		}
	}

	[DefaultSettingValue("True")]
	[UserScopedSetting]
	[DebuggerNonUserCode]
	public bool HideFtpPassword
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (bool)this["HideFtpPassword"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["HideFtpPassword"] = value;
		}
	}

	[DebuggerNonUserCode]
	[UserScopedSetting]
	[DefaultSettingValue("admin")]
	public string DefaultUser
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (string)this["DefaultUser"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["DefaultUser"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	[DefaultSettingValue("False")]
	public bool SplashFail
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (bool)this["SplashFail"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["SplashFail"] = value;
		}
	}

	[DebuggerNonUserCode]
	[UserScopedSetting]
	[DefaultSettingValue("Normal")]
	public FormWindowState WindowState
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (FormWindowState)this["WindowState"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["WindowState"] = value;
		}
	}

	[DefaultSettingValue("False")]
	[DebuggerNonUserCode]
	[UserScopedSetting]
	public bool ShownConnectionWizard
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (bool)this["ShownConnectionWizard"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["ShownConnectionWizard"] = value;
		}
	}

	[UserScopedSetting]
	[DefaultSettingValue("False")]
	[DebuggerNonUserCode]
	public bool EnableSlabConsumer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return (bool)this["EnableSlabConsumer"];
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			this["EnableSlabConsumer"] = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Settings()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static Settings()
	{
		defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
	}
}
