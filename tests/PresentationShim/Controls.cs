namespace System.Windows
{
    // Test-only: the WPF element types that RenveNex's UnitsMixin holds fields of and reads.
    public class FrameworkElement : DependencyObject
    {
        public string Name { get; set; }
    }

    // Test-only: the message box the Inventory Receiver's scan reports its errors in; it answers OK at once.
    public enum MessageBoxButton { OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button) => MessageBoxResult.OK;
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

    // Test-only: the controls the Calibrate page holds fields of, and its help line's box.
    public class ContentControl : FrameworkElement { }

    public class Button { }

    public class Label { }

    public class Menu { }

    public class Grid { }

    public class DockPanel { }

    public class TextBox { }

    public class RichTextBox
    {
        public Documents.FlowDocument Document { get; set; }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton { }
}

namespace System.Windows.Shapes
{
    public class Rectangle { }
}

namespace System.Windows.Documents
{
    public class Block { }

    public class Inline { }

    public class Run : Inline { public Run(string text) { } }

    public class Paragraph : Block { public Paragraph(Inline inline) { } }

    public class FlowDocument { public FlowDocument(Block block) { } }
}

namespace Microsoft.Win32
{
    // Test-only: the file dialogs, accepted at once with their file name in the temporary folder.
    public abstract class CommonDialog
    {
        public virtual bool? ShowDialog() { ((FileDialog)this).FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), ((FileDialog)this).FileName); return true; }
    }

    public abstract class FileDialog : CommonDialog
    {
        public string FileName { get; set; }
        public string Filter { get; set; }
    }

    public sealed class SaveFileDialog : FileDialog { }
}
