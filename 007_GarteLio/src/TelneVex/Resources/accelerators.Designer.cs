using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace TelneVex.Resources;

[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
internal sealed class accelerators : ApplicationSettingsBase
{
	private static accelerators defaultInstance;

	public static accelerators Default
	{
		get
		{
			return defaultInstance;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys Parallel
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["Parallel"];
		}
		set
		{
			((ApplicationSettingsBase)this)["Parallel"] = value;
		}
	}

	[DefaultSettingValue("Ctrl+Shift+A")]
	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys CommonLine
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["CommonLine"];
		}
		set
		{
			((ApplicationSettingsBase)this)["CommonLine"] = value;
		}
	}

	[DebuggerNonUserCode]
	[UserScopedSetting]
	public Keys AssignSplash
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["AssignSplash"];
		}
		set
		{
			((ApplicationSettingsBase)this)["AssignSplash"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys AssignBuildup
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["AssignBuildup"];
		}
		set
		{
			((ApplicationSettingsBase)this)["AssignBuildup"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys Perpendicular
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["Perpendicular"];
		}
		set
		{
			((ApplicationSettingsBase)this)["Perpendicular"] = value;
		}
	}

	[DebuggerNonUserCode]
	[UserScopedSetting]
	public Keys Colinear
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["Colinear"];
		}
		set
		{
			((ApplicationSettingsBase)this)["Colinear"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys Horizontal
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["Horizontal"];
		}
		set
		{
			((ApplicationSettingsBase)this)["Horizontal"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys Vertical
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["Vertical"];
		}
		set
		{
			((ApplicationSettingsBase)this)["Vertical"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys RotateCW
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["RotateCW"];
		}
		set
		{
			((ApplicationSettingsBase)this)["RotateCW"] = value;
		}
	}

	[DebuggerNonUserCode]
	[UserScopedSetting]
	public Keys RotateCCW
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["RotateCCW"];
		}
		set
		{
			((ApplicationSettingsBase)this)["RotateCCW"] = value;
		}
	}

	[DefaultSettingValue("Ctrl+R")]
	[DebuggerNonUserCode]
	[UserScopedSetting]
	public Keys ResetCounters
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["ResetCounters"];
		}
		set
		{
			((ApplicationSettingsBase)this)["ResetCounters"] = value;
		}
	}

	[DefaultSettingValue("Del")]
	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys DeleteCounters
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["DeleteCounters"];
		}
		set
		{
			((ApplicationSettingsBase)this)["DeleteCounters"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys TogglePolish
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["TogglePolish"];
		}
		set
		{
			((ApplicationSettingsBase)this)["TogglePolish"] = value;
		}
	}

	[DebuggerNonUserCode]
	[UserScopedSetting]
	public Keys CommonLineCoLinear
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["CommonLineCoLinear"];
		}
		set
		{
			((ApplicationSettingsBase)this)["CommonLineCoLinear"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	[DefaultSettingValue("D")]
	public Keys DynamicSeam
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["DynamicSeam"];
		}
		set
		{
			((ApplicationSettingsBase)this)["DynamicSeam"] = value;
		}
	}

	[DefaultSettingValue("N")]
	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys AddNote
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["AddNote"];
		}
		set
		{
			((ApplicationSettingsBase)this)["AddNote"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	[DefaultSettingValue("R")]
	public Keys AddReservedArea
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["AddReservedArea"];
		}
		set
		{
			((ApplicationSettingsBase)this)["AddReservedArea"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys Rotate180
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["Rotate180"];
		}
		set
		{
			((ApplicationSettingsBase)this)["Rotate180"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys Rotate90
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["Rotate90"];
		}
		set
		{
			((ApplicationSettingsBase)this)["Rotate90"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys AssignWaterfall
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["AssignWaterfall"];
		}
		set
		{
			((ApplicationSettingsBase)this)["AssignWaterfall"] = value;
		}
	}

	[UserScopedSetting]
	[DebuggerNonUserCode]
	public Keys Orient
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["Orient"];
		}
		set
		{
			((ApplicationSettingsBase)this)["Orient"] = value;
		}
	}

	[DebuggerNonUserCode]
	[UserScopedSetting]
	[DefaultSettingValue("Ctrl+Shift+C")]
	public Keys ConvertHoleToPart
	{
		get
		{
			return (Keys)((ApplicationSettingsBase)this)["ConvertHoleToPart"];
		}
		set
		{
			((ApplicationSettingsBase)this)["ConvertHoleToPart"] = value;
		}
	}

	static accelerators()
	{
		defaultInstance = (accelerators)SettingsBase.Synchronized((SettingsBase)(object)new accelerators());
	}
}
