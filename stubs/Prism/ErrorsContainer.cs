// Stands in for Prism.Mvvm.ErrorsContainer<T> (Prism.Core), not served here: working per-property error lists.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Mvvm
{
    public class ErrorsContainer<T>
    {
        private static readonly T[] noErrors = new T[0];
        private readonly Action<string> raiseErrorsChanged;
        private readonly Dictionary<string, List<T>> validationResults = new Dictionary<string, List<T>>();

        public ErrorsContainer(Action<string> raiseErrorsChanged)
        {
            this.raiseErrorsChanged = raiseErrorsChanged ?? throw new ArgumentNullException(nameof(raiseErrorsChanged));
        }

        public bool HasErrors => validationResults.Count != 0;

        public IEnumerable<T> GetErrors(string propertyName = null)
        {
            if (string.IsNullOrEmpty(propertyName))
                return validationResults.Values.SelectMany(x => x).ToList();
            return validationResults.TryGetValue(propertyName, out var errors) ? errors : (IEnumerable<T>)noErrors;
        }

        public void ClearErrors(string propertyName = null)
        {
            SetErrors(propertyName, new List<T>());
        }

        /// <summary>Replaces the errors of a property; raises the change only when the property had or gets errors.</summary>
        public void SetErrors(string propertyName, IEnumerable<T> newValidationResults)
        {
            var key = propertyName ?? string.Empty;
            bool hadErrors = validationResults.ContainsKey(key);
            bool hasErrors = newValidationResults != null && newValidationResults.Any();
            if (hasErrors)
                validationResults[key] = new List<T>(newValidationResults);
            else
                validationResults.Remove(key);
            if (hadErrors || hasErrors)
                raiseErrorsChanged(propertyName);
        }
    }
}
