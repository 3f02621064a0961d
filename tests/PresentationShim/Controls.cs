namespace System.Windows
{
    // Test-only: the WPF element types that RenveNex's UnitsMixin holds fields of and reads.
    public class FrameworkElement
    {
        public string Name { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement { }

    public class MenuItem { }

    public class Separator { }

    public class ContextMenu { }
}
