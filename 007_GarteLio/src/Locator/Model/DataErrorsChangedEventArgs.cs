/*
 * Carries the name of the one property whose validation errors changed; the name is set at
 * construction and only read back afterward.
 */
using System;

namespace Locator.Model
{
    public class DataErrorsChangedEventArgs : EventArgs
    {
        private readonly string _PropertyName;

        public DataErrorsChangedEventArgs(string propertyName)
        {
            // Stored exactly as passed, so a null or empty name comes back unchanged from
            // PropertyName.
            _PropertyName = propertyName;
        }

        public virtual string PropertyName
        {
            get { return _PropertyName; }
        }
    }
}
