namespace System.Windows
{
    // Test-only: the WPF element types that RenveNex's UnitsMixin holds fields of and reads.
    public class FrameworkElement
    {
        public string Name { get; set; }
    }

    // Test-only: the screen height the preferences view model sizes its window from.
    public static class SystemParameters
    {
        public static double PrimaryScreenHeight => 1080;
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement { }

    public class MenuItem { }

    public class Separator { }

    public class ContextMenu { }
}
