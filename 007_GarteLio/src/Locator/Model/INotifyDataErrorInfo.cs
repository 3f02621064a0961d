/*
 * Error reporting: whether errors exist, an event when they change, and the errors for a property.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace Locator.Model
{
    public interface INotifyDataErrorInfo
    {
        bool HasErrors { get; }

        event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        IEnumerable GetErrors(string propertyName);
    }

}
