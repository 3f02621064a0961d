/*
 * Edits script text held by a ScriptingModel built on NWDatabase.Database, keeping the syntax
 * editor and the model's Text in step in both directions. Selecting a tree node appends that
 * node's dotted path to the script.
 */
using GarteLio.Models;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SSAdmin;

/// <summary>
/// Interaction logic for ScriptHooksTab.xaml
/// </summary>
public partial class ScriptHooksTab : UserControl
{
    public ScriptingModel Model { get; private set; }

    public ScriptHooksTab()
    {
        InitializeComponent();

        // The scripts of the main form's database; the editor follows the model's changes.
        Model = new ScriptingModel(NWDatabase.Database);
        DataContext = Model;

        if (DataContext != null)
            ((INotifyPropertyChanged)DataContext).PropertyChanged += ViewModelPropertyChanged;
    }

    private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only a change named "Model" reloads the editor; a null model or text gives an empty
        // script.
        if (e.PropertyName == "Model")
            script.Text = Model?.Text ?? "";
    }

    private void ScriptTextContentChanged(object sender, Telerik.Windows.SyntaxEditor.Core.Text.TextContentChangedEventArgs e)
    {
        // Every edit copies the editor's entire text into the model.
        if (Model != null)
            Model.Text = script.Text;
    }

    private void RadTreeView_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Walks up through Parent items to the root, so a node "Save" under "Order" yields
        // "Order.Save"; each Header is cast to string.
        string qualifiedName(RadTreeViewItem item)
        {
            if (item == null)
                return "";

            var qualifier = qualifiedName(item.Parent as RadTreeViewItem);

            var name = (string)item.Header;

            return string.IsNullOrEmpty(qualifier) ? name : qualifier + "." + name;
        }

        var item = (RadTreeViewItem)radTreeView.SelectedItem;

        // With no selection the cast yields null, qualifiedName returns "", and only the two line
        // breaks are appended.
        script.Text += "\r\n\r\n" + qualifiedName(item);
    }
}
