/*
 * Base model for a scheduled report task: the name, description, enabled flag and report program
 * raise PropertyChanged on every set, while StartTime also feeds a Prism ErrorsContainer that
 * backs INotifyDataErrorInfo. Validation results reach bindings through HasErrors, GetErrors and
 * the ErrorsChanged event. Two separate checks exist: IsValid combines recorded errors with a
 * non-blank Program, and GetError builds one user message from the first missing field; subclasses
 * extend both and call the base first. The nested enums supply the weekday, frequency, month and
 * week-number values shared by the subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Prism.Mvvm;
using Telerik.Windows.Controls;

namespace Reporting.Models
{
    /// <summary>
    /// Task:
    ///     Name: Name of the Task.
    ///     Description: Description of the Task.
    ///     Enabled: Indicates wether or not the Task is enabled.
    ///     Program: The program to run. Name of the report to open.
    ///     StartTime: The time the the Task will run.
    /// </summary>
    public class Task : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        /// <summary>
        /// Created in the constructor with RaiseErrorsChanged as its callback; HasErrors, GetErrors
        /// and ValidateProperty all dereference it.
        /// </summary>
        protected ErrorsContainer<string> errorsContainer;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors
        {
            get { return errorsContainer.HasErrors; }
        }

        protected ErrorsContainer<string> ErrorsContainer
        {
            get { return errorsContainer; }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return errorsContainer.GetErrors(propertyName);
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null test and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Returns false and does nothing when the value is equal. Otherwise it stores the value,
        /// raises PropertyChanged and then validates. Of the setters below only StartTime goes
        /// through this method; the others are not validated.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // DateTime equality compares ticks, so setting the same start time again neither
            // notifies nor revalidates.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            RaisePropertyChanged(propertyName);
            // Validation runs after the notification, so listeners see the new value before its
            // errors are updated.
            ValidateProperty(propertyName, value);
            return true;
        }

        protected virtual void ValidateProperty(string propertyName, object value)
        {
            bool notValid = false;

            // Only StartTime has a rule, and it reads the property rather than the value argument.
            // The comparison uses local time at the moment of setting, so a time that passes later
            // is not flagged until it is set again; e.g. setting 09:00 at 10:00 records the error,
            // and setting tomorrow clears it.
            if (propertyName == "StartTime" && (StartTime < DateTime.Now))
            {
                // SetErrors replaces any earlier error list for the property with this single
                // string.
                errorsContainer.SetErrors(propertyName, new[] { "TaskScheduling_StartTimeWrongDate" });
                notValid = true;
            }

            // Any other property name, and a start time that is not in the past, has its errors
            // cleared and ErrorsChanged raised.
            if (!notValid)
            {
                errorsContainer.ClearErrors(propertyName);
                RaiseErrorsChanged(propertyName);
            }
        }

        protected void RaiseErrorsChanged(string propertyName)
        {
            OnErrorsChanged(new DataErrorsChangedEventArgs(propertyName));
        }

        protected virtual void OnErrorsChanged(DataErrorsChangedEventArgs e)
        {
            var handler = this.ErrorsChanged;
            if (handler != null)
                handler(this, e);
        }

        DateTime startTime;
        public DateTime StartTime
        {
            get { return startTime; }
            set { SetProperty(ref startTime, value); }
        }

        string name;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged();
            }
        }

        string description;

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                RaisePropertyChanged();
            }
        }

        bool enabled;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                RaisePropertyChanged();
            }
        }

        string program;

        public string Program
        {
            get { return program; }
            set
            {
                program = value;
                RaisePropertyChanged();
            }
        }

        public virtual bool IsValid
        {
            // A whitespace-only Program fails here, while GetError accepts it because it tests
            // only for null or empty.
            get { return !HasErrors && !string.IsNullOrWhiteSpace(Program); }
        }

        public virtual string GetError()
        {
            string error = null;

            // The first check starts from null; the same null test on each check keeps the first
            // message found.
            if (error == null && (program == null || program.Length == 0))
                error = "Please select a report.";

            // default(DateTime) is the value StartTime holds until it is first set.
            if (error == null && (startTime == default(DateTime)))
                error = "Please select a start time.";

            return error;
        }

        public Task()
        {
            // The container raises ErrorsChanged when its errors change. (Revalidating there fed
            // back into ValidateProperty, which set the same errors again without end.)
            errorsContainer = new ErrorsContainer<string>(RaiseErrorsChanged);
        }

        private void RevalidateProperty(string propertyName)
        {
            // GetProperty matches a public property by exact name; an unknown name gives null and
            // the call does nothing.
            var prop = this.GetType().GetProperty(propertyName);

            if (prop != null)
                ValidateProperty(propertyName, prop.GetValue(this, null));
        }


        /// <summary>
        /// Nested in Task, so subclasses such as MonthlyTask use these enums unqualified; Monday is
        /// 0 here, unlike System.DayOfWeek, where Sunday is 0, so the two do not map by a plain
        /// cast.
        /// </summary>
        public enum DayOfTheWeek
        {
            Monday,
            Tuesday,
            Wednesday,
            Thursday,
            Friday,
            Saturday,
            Sunday
        }
        public enum Frequency
        {
            Daily,
            Weekly,
            Monthly
        }
        /// <summary>
        /// January is 0 here, whereas DateTime.Month counts from 1.
        /// </summary>
        public enum Month
        {
            January,
            February,
            March,
            April,
            May,
            June,
            July,
            August,
            September,
            October,
            November,
            December
        }
        public enum WeekNumber
        {
            /// <summary>
            /// Values start at 1, so each equals its ordinal position in the month.
            /// </summary>
            First = 1,
            Second = 2,
            Third = 3,
            Fourth = 4
        }
    }
}
