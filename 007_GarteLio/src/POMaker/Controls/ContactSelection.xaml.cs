/*
 * Defines a user control whose label text, contact list and selected contact are dependency
 * properties, so they can be bound from XAML. The properties are registered once in the static
 * constructor, and the instance wrappers only forward to GetValue and SetValue. The label defaults
 * to an empty string and the other two properties default to null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using POMaker.ViewModel;

namespace POMaker.Controls
{
    public partial class ContactSelection : UserControl
    {
        public static readonly DependencyProperty LabelTextProperty;
        public static readonly DependencyProperty ContactsProperty;
        public static readonly DependencyProperty SelectedContactProperty;

        /// <summary>
        /// Each registration uses nameof its wrapper, so the registered name matches the CLR
        /// property that XAML and bindings look up.
        /// </summary>
        static ContactSelection()
        {
            // Initialize dependency properties
            LabelTextProperty = DependencyProperty.Register(
                nameof(LabelText), typeof(string), typeof(ContactSelection), new PropertyMetadata(string.Empty));

            ContactsProperty = DependencyProperty.Register(
                nameof(Contacts), typeof(List<ContactViewModel>), typeof(ContactSelection), new PropertyMetadata(null));

            SelectedContactProperty = DependencyProperty.Register(nameof(SelectedContact), typeof(ContactViewModel),
                typeof(ContactSelection), new PropertyMetadata(null, OnSelectedContactChanged));
        }

        public ContactSelection()
        {
            InitializeComponent();
        }

        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }

        public List<ContactViewModel> Contacts
        {
            get => (List<ContactViewModel>)GetValue(ContactsProperty);
            set => SetValue(ContactsProperty, value);
        }

        /// <summary>
        /// Bindings and styles set the value through SetValue without calling this setter, so any
        /// reaction to a change belongs in OnSelectedContactChanged, which is registered in the
        /// metadata.
        /// </summary>
        public ContactViewModel SelectedContact
        {
            get => (ContactViewModel)GetValue(SelectedContactProperty);
            set => SetValue(SelectedContactProperty, value);
        }

        private bool isComboBoxInitialized = false;

        private static void OnSelectedContactChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This method is called when the SelectedContact property changes
        }
    }
}
