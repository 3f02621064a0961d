using GarviZo;
using System.Collections.Generic;
using System.Windows.Input;
using static System.Net.Mime.MediaTypeNames;

namespace GarteLio.ViewModel
{
    /// <summary>
    /// Carries synchronization errors to the view as a dictionary of string keys and messages.
    /// </summary>
    public class SyncProblemViewModel
    {

        #region Fields

        private ICommand _saveXLSXCommand;

        private Dictionary<string,string> _errors;

        #endregion

        #region Properties

        public ICommand SaveXLSXCommand
        {
            get => _saveXLSXCommand;
            private set { }
        }

        public Dictionary<string,string> Errors
        {
            get => _errors;
            private set { }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Keeps the caller's dictionary as is, so changes the caller makes later show up in
        /// Errors.
        /// </summary>
        public SyncProblemViewModel(Dictionary<string,string> errors)
        {
            _errors = errors;
        }

        #endregion

        #region Public Methods

        public void SaveXLSX()
        {

        }

        #endregion
    }
}
