using System.Configuration;
using Prism.Mvvm;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Where a counted slab was taken from.
    /// </summary>
    public enum InventorySource
    {
        Block,
        Production
    }

    public class SlabDimensions
    {
        public double Length { get; set; }
        public double Width { get; set; }
    }

    /// <summary>
    /// The block a count is made for: its number, the kind of count and where its slabs come from.
    /// </summary>
    public class BlockSelection
    {
        public int SelectedBlock { get; set; }
        public string Type { get; set; }
        public InventorySource SelectedSlabSource { get; set; }
    }

    public class BlockSummary
    {
        public int Block { get; set; }
        public int Slabs { get; set; }
    }

    /// <summary>
    /// A production target: when it is due.
    /// </summary>
    public class ProductionTarget
    {
        public System.DateTime Time { get; set; }
    }

    /// <summary>
    /// The live scan's settings, screens' texts and options.
    /// </summary>
    public class ScanningResources
    {
        public DatabaseSettings Database { get; } = new DatabaseSettings();
        public ScanningOptions Options { get; } = new ScanningOptions();
        public ScreenMessageTexts ScreenMessages { get; } = new ScreenMessageTexts();

        /// <summary>
        /// The network scanner's address (blank: no scanner) and whether pick lists are on.
        /// </summary>
        public class DatabaseSettings
        {
            public string ScannerIPAddress { get; set; } = string.Empty;
            public bool PLEnabled { get; set; }
        }

        public class ScanningOptions
        {
            public OptionValues Default { get; } = new OptionValues();
        }

        /// <summary>
        /// The options the screens bind to; a change is raised by name.
        /// </summary>
        public class OptionValues : BindableBase
        {
            public bool PicklistDisabled { get; set; }

            public new void RaisePropertyChanged(string propertyName) => base.RaisePropertyChanged(propertyName);
        }

        public class ScreenMessageTexts
        {
            public string Synchronized { get; set; } = "Synchronized";
        }
    }

    /// <summary>
    /// Messages the live scan sends to the screens around it.
    /// </summary>
    public static class UtilityAreaItems
    {
        /// <summary>
        /// An application property changed to a new value.
        /// </summary>
        public class AppPropChangedMessage<T> : CommunityToolkit.Mvvm.Messaging.Messages.PropertyChangedMessage<T>
        {
            public AppPropChangedMessage(object sender, string propertyName, T newValue)
                : base(sender, propertyName, default(T), newValue)
            {
            }
        }
    }

    namespace Properties
    {
        /// <summary>
        /// The count's print settings: the HTML print template, the installation it is copied from
        /// and the user the page names.
        /// </summary>
        public sealed class Settings : ApplicationSettingsBase
        {
            public static Settings Default { get; } = (Settings)Synchronized(new Settings());

            [UserScopedSetting, DefaultSettingValue("SlabReconciliationTemplate.html")]
            public string PrintTemplate
            {
                get => (string)this[nameof(PrintTemplate)];
                set => this[nameof(PrintTemplate)] = value;
            }

            [UserScopedSetting, DefaultSettingValue(".")]
            public string BaseDirectory
            {
                get => (string)this[nameof(BaseDirectory)];
                set => this[nameof(BaseDirectory)] = value;
            }

            [UserScopedSetting, DefaultSettingValue("")]
            public string UserName
            {
                get => (string)this[nameof(UserName)];
                set => this[nameof(UserName)] = value;
            }
        }
    }
}
