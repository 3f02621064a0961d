using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Resolution options for status validation failures
    /// </summary>
    public enum StatusValidationResolution
    {
        /// <summary>
        /// Skip problematic slabs and update valid ones
        /// </summary>
        SkipProblematic,

        /// <summary>
        /// Force update all slabs regardless of available data
        /// </summary>
        ForceAll,

        /// <summary>
        /// Save changes first and try status update again
        /// </summary>
        SaveAndTryAgain,

        /// <summary>
        /// Export problematic slabs and cancel
        /// </summary>
        ExportAndCancel,

        /// <summary>
        /// Cancel the entire operation
        /// </summary>
        Cancel
    }

    /// <summary>
    /// DataContext for the status validation dialog, containing validation info and binding logic
    /// </summary>
    public class StatusValidationDialogViewModel : Prism.Mvvm.BindableBase
    {
        private readonly ValidationSummary _validationSummary;

        /// <summary>
        /// Throws if summary is null, so the bound properties never have to check it.
        /// </summary>
        public StatusValidationDialogViewModel(ValidationSummary summary)
        {
            _validationSummary = summary ?? throw new ArgumentNullException(nameof(summary));
        }

        /// <summary>
        /// Gets the validation summary
        /// </summary>
        public ValidationSummary Summary => _validationSummary;

        /// <summary>
        /// Gets the validation errors collection
        /// </summary>
        public IList<ValidationErrorInfo> ValidationErrors => _validationSummary.Errors;

        /// <summary>
        /// Gets the error summary text
        /// </summary>
        public string ErrorSummary => _validationSummary.GetErrorSummaryText();
    }

    /// <summary>
    /// Dialog for handling status validation failures in LiveScan
    /// </summary>
    public partial class StatusValidationDialog : RadWindow
    {
        private StatusValidationResolution _resolution = StatusValidationResolution.Cancel;
        private readonly ValidationSummary _validation;

        /// <summary>
        /// Gets the resolution chosen by the user
        /// </summary>
        public StatusValidationResolution Resolution
        {
            get => _resolution;
            private set => _resolution = value;
        }

        /// <summary>
        /// The same summary is passed to the view model that the XAML binds to.
        /// </summary>
        public StatusValidationDialog(ValidationSummary summary)
        {
            InitializeComponent();
            _validation = summary ?? throw new ArgumentNullException(nameof(summary));
            DataContext = new StatusValidationDialogViewModel(_validation);
        }

        private void OnForceAllClick(object sender, RoutedEventArgs e)
        {
            Resolution = StatusValidationResolution.ForceAll;
            // Every choice, including Force and Skip, closes with DialogResult false; callers must
            // read Resolution instead of the ShowDialog result.
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Although the handler name says Cancel, it selects SaveAndTryAgain.
        /// </summary>
        private void OnSaveAndCancel(object sender, RoutedEventArgs e)
        {
            Resolution = StatusValidationResolution.SaveAndTryAgain;
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Also runs when the Cancel button is triggered by Escape, because it is the window's
        /// IsCancel button.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            Resolution = StatusValidationResolution.Cancel;
            DialogResult = false;
            Close();
        }

        private void OnSkipClick(object sender, RoutedEventArgs e)
        {
            Resolution = StatusValidationResolution.SkipProblematic;
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Shows the status validation dialog and returns the user's choice
        /// </summary>
        public static StatusValidationResolution ShowStatusValidationDialog(ValidationSummary summary)
        {
            var dialog = new StatusValidationDialog(summary);
            // Blocks until one of the click handlers or the window itself closes the dialog.
            dialog.ShowDialog();
            return dialog.Resolution;
        }
    }
}
