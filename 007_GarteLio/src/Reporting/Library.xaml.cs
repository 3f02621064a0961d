/*
 * Keeps a bindable collection and a RadComboBox's multi-selection in step in both directions.
 * Setting SelectedItems copies the bound collection into the combo box and starts listening to it.
 * After that, a change on either side overwrites the other side with a full copy. During each copy
 * the listener on the opposite side is detached, so the copy does not echo back. The bound
 * collection must also implement IList, or the casts throw.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;

namespace Reporting;

public class SelectedItemsBehavior : Behavior<RadComboBox>
{
  public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof (INotifyCollectionChanged), typeof (SelectedItemsBehavior), new PropertyMetadata(new PropertyChangedCallback(OnSelectedItemsChanged)));

  private new RadComboBox AssociatedObject
  {
    get => base.AssociatedObject;
  }

  public INotifyCollectionChanged SelectedItems
  {
    get => (INotifyCollectionChanged) this.GetValue(SelectedItemsProperty);
    set => this.SetValue(SelectedItemsProperty, value);
  }

  private static void OnSelectedItemsChanged(
    DependencyObject sender,
    DependencyPropertyChangedEventArgs e)
  {
    SelectedItemsBehavior selectedItemsBehavior = (SelectedItemsBehavior) sender;
    if (e.OldValue != null)
      selectedItemsBehavior.UnsubscribeFromCollection(e.OldValue);
    // Detaching from the new collection before subscribing below leaves this behavior with a
    // single handler on it, even if one was already attached.
    if (e.NewValue != null)
      selectedItemsBehavior.UnsubscribeFromCollection(e.NewValue);
    // The property already holds the new value here, so the combo box is filled from it before
    // listening starts.
    if (selectedItemsBehavior.SelectedItems != null)
      Transfer((System.Collections.IList) selectedItemsBehavior.SelectedItems, selectedItemsBehavior.AssociatedObject.SelectedItems);
    INotifyCollectionChanged newValue = (INotifyCollectionChanged) e.NewValue;
    if (newValue == null)
      return;
    newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(selectedItemsBehavior.OnSourceCollectionChanged);
  }

  private void UnsubscribeFromCollection(object collection)
  {
    if (collection is not INotifyCollectionChanged notifyCollectionChanged)
      return;
    notifyCollectionChanged.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.OnSourceCollectionChanged);
  }

  private void OnSourceCollectionChanged(
    object sender,
    NotifyCollectionChangedEventArgs e)
  {
    INotifyCollectionChanged source = (INotifyCollectionChanged) sender;
    RadComboBox associatedObject = this.AssociatedObject;
    if (source == null || associatedObject == null)
      return;
    // SelectionChanged is unhooked while the combo's selection is cleared and refilled, because
    // that would otherwise copy straight back into the source.
    associatedObject.SelectionChanged -= new SelectionChangedEventHandler(this.OnComboSelectionChanged);
    Transfer((System.Collections.IList) source, associatedObject.SelectedItems);
    associatedObject.SelectionChanged += new SelectionChangedEventHandler(this.OnComboSelectionChanged);
  }

  private void OnComboSelectionChanged(
    object sender,
    SelectionChangedEventArgs e)
  {
    if (!(this.SelectedItems is INotifyCollectionChanged selectedItems))
      return;
    selectedItems.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.OnSourceCollectionChanged);
    Transfer(this.AssociatedObject.SelectedItems, (System.Collections.IList) selectedItems);
    selectedItems.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnSourceCollectionChanged);
  }

  private void AttachHandlers()
  {
    this.AssociatedObject.SelectionChanged += new SelectionChangedEventHandler(this.OnComboSelectionChanged);
  }

  private void DetachHandlers()
  {
    this.SelectedItems = null;
    this.AssociatedObject.SelectionChanged -= new SelectionChangedEventHandler(this.OnComboSelectionChanged);
  }

  /// <summary>
  /// Replaces the target's contents with the source's items in order. An empty source leaves the
  /// target empty. Passing the same list as both arguments empties it, because the clear happens
  /// first.
  /// </summary>
  public static void Transfer(System.Collections.IList source, System.Collections.IList target)
  {
    target.Clear();
    foreach (object item in source)
      target.Add(item);
  }
}
