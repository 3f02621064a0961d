using System.Windows;

using UserScopedSetting = System.Configuration.UserScopedSettingAttribute;

namespace SSQuote
{
	namespace Properties
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.5.0.0")]
		internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
		{
			private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings ());

            public Settings ()
            {
            }

			private void SettingChangingEventHandler (object sender, global::System.Configuration.SettingChangingEventArgs e)
			{
			}

			private void SettingsSavingEventHandler (object sender, global::System.ComponentModel.CancelEventArgs e)
			{
			}

			public static Settings Default
			{
				get
				{
					return defaultInstance;
				}
			}

			[UserScopedSetting]
			[global::System.Configuration.DefaultSettingValueAttribute("")]
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public string QuoteWindowPlacement
			{
                get
                {
                    return ((string)(this["QuoteWindowPlacement"]));
                }
                set
                {
                    this["QuoteWindowPlacement"] = value;
                }
			}
		}
	}
}
