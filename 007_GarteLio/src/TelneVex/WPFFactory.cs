using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using Prism.Commands;

namespace TelneVex
{
    /// <summary>
    /// Builds a dialog that hosts a WPF view over a view model: its submit command shows the dialog
    /// in front of the owner; OK runs the submit handlers.
    /// </summary>
    public class WPFFactory<TOwner, TView, TViewModel>
        where TOwner : class, IWin32Window
        where TView : System.Windows.FrameworkElement, new()
    {
        private string title;
        private Func<TOwner> owner;
        private TViewModel viewModel;
        private Action submit;
        private Action<Form, TViewModel> callback;

        public ICommand SubmitCommand { get; private set; }

        /// <summary>
        /// The dialog's title, owner and view model; the environment is the owner's lighting, which
        /// the dialog does not use.
        /// </summary>
        public WPFFactory<TOwner, TView, TViewModel> Create(string title, Func<TOwner> owner, TViewModel viewModel, LightingEnvironment environment)
        {
            this.title = title;
            this.owner = owner;
            this.viewModel = viewModel;
            return this;
        }

        public WPFFactory<TOwner, TView, TViewModel> AddHandlerSubmit(Action submit)
        {
            this.submit += submit;
            return this;
        }

        /// <summary>
        /// Called with the dialog and the view model before the dialog shows.
        /// </summary>
        public WPFFactory<TOwner, TView, TViewModel> AddHandlerCallback(Action<Form, TViewModel> callback)
        {
            this.callback += callback;
            return this;
        }

        public WPFFactory<TOwner, TView, TViewModel> Setup()
        {
            SubmitCommand = new DelegateCommand(Show);
            return this;
        }

        private void Show()
        {
            using (Form dialog = new Form { Text = title, Width = 400, Height = 300, FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                dialog.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new TView { DataContext = viewModel } });
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                callback?.Invoke(dialog, viewModel);
                if (dialog.ShowDialog(owner?.Invoke()) == DialogResult.OK)
                    submit?.Invoke();
            }
        }
    }
}
