/*
 * Collects errors in a shared list and reports each change to the callback given at construction.
 * HandleError wraps a message or exception in an ErrorInfo, appends it and sends an event holding
 * the added error and the new count. ClearErrors empties the list and sends the removed errors
 * with a count of zero. Adding, clearing and FirstError go through _errorLock.
 */
using System;
using System.Collections.Generic;

namespace ObtaNor.LiveScan
{
    public class ErrorManager
    {
        private readonly List<ErrorInfo> _executionErrors;
        private readonly object _errorLock = new object();
        private readonly Action<ErrorCollectionChangedEvent> _errorCallback;
        
        public ErrorManager(Action<ErrorCollectionChangedEvent> errorCallback)
        {
            _executionErrors = new List<ErrorInfo>();
            _errorCallback = errorCallback;
        }
        
        public int ErrorsCount => _executionErrors.Count;
        
        public ErrorInfo FirstError
        {
            get
            {
                lock (_errorLock)
                {
                    return _executionErrors.Count > 0 ? _executionErrors[0] : null;
                }
            }
        }
        
        /// <summary>
        /// Always returns false, and a non-null forcedMessage replaces ex.Message as the stored
        /// text. The callback runs while the lock is held, so events arrive in the same order as
        /// the list changes.
        /// </summary>
        public bool HandleError(Exception ex, string forcedMessage = null)
        {
            lock (_errorLock)
            {
                var error = new ErrorInfo(forcedMessage ?? ex.Message, DateTime.Now, ex);
                _executionErrors.Add(error);
                _errorCallback(new ErrorCollectionChangedEvent { AddedErrors = new List<ErrorInfo> { error }, Timestamp = DateTime.Now, NewCount = _executionErrors.Count });
            }
            return false;
        }
        
        /// <summary>
        /// Wraps the text in a new Exception so the stored ErrorInfo has both a message and an
        /// exception object.
        /// </summary>
        public void HandleError(string problem)
        {
            HandleError(new Exception(problem));
        }
        
        /// <summary>
        /// Manually clear all errors and update UI
        /// </summary>
        public void ClearErrors()
        {
            lock (_errorLock)
            {
                // The list is copied before Clear so the event still holds the errors that were
                // removed.
                var removed = new List<ErrorInfo>(_executionErrors);
                _executionErrors.Clear();
                _errorCallback(new ErrorCollectionChangedEvent { RemovedErrors = removed, Timestamp = DateTime.Now, NewCount = 0 }); // Update UI
            }
        }
    }
    
    public class ErrorInfo
    {
        private string _errorMessage;
        private DateTime _timestamp;
        private Exception _exception;
        
        public string ErrorMessage { get => _errorMessage; set => _errorMessage = value; }
        public DateTime Timestamp { get => _timestamp; set => _timestamp = value; }
        public Exception Exception { get => _exception; set => _exception = value; }
        
        public ErrorInfo(string errorMessage, DateTime timestamp, Exception exception)
        {
            _errorMessage = errorMessage;
            _timestamp = timestamp;
            _exception = exception;
        }
    }
}
