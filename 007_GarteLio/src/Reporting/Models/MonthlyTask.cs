/*
 * Monthly schedule that adds to the base task a list of month names and either numeric days of the
 * month or weekdays, chosen by SelectingDays, plus a list of week numbers. The four lists are
 * created once in the constructor and handed out directly, so callers can change them through the
 * getters as well as through the Add and Remove methods. IsValid and GetError both need a start
 * time, at least one month, and a non-empty list for whichever day mode SelectingDays picks.
 */
using System.Collections.Generic;

namespace Reporting.Models
{
    public class MonthlyTask : Task
    {
        /// <summary>
        /// Readonly fixes only the list reference after construction; the contents still change.
        /// </summary>
        readonly List<string> _months;
        readonly List<int> _numericDaysOfMonth;
        readonly List<DayOfTheWeek> _daysOfWeek;
        readonly List<WeekNumber> _numberOfWeek;

        public List<string> Months
        {
            get { return _months; }
        }

        /// <summary>
        /// Duplicates are allowed, so adding the same month twice stores it twice.
        /// </summary>
        public void AddMonth(string day)
        {
            _months.Add(day);
        }

        /// <summary>
        /// List.Remove deletes only the first matching entry and does nothing when the value is
        /// absent.
        /// </summary>
        public void RemoveMonth(string day)
        {
            _months.Remove(day);
        }

        public List<int> NumericDaysOfMonth
        {
            get { return _numericDaysOfMonth; }
        }

        public void AddNumericDay(int numericDay)
        {
            _numericDaysOfMonth.Add(numericDay);
        }

        public void RemoveNumericDay(int numericDay)
        {
            _numericDaysOfMonth.Remove(numericDay);
        }

        public List<DayOfTheWeek> DaysOfWeek
        {
            get { return _daysOfWeek; }
        }

        public void AddDayOfTheWeek(DayOfTheWeek day)
        {
            _daysOfWeek.Add(day);
        }

        public void RemoveDayOfTheWeek(DayOfTheWeek day)
        {
            _daysOfWeek.Remove(day);
        }

        public List<WeekNumber> NumberOfWeek
        {
            get { return _numberOfWeek; }
        }

        /// <summary>
        /// This overload takes a WeekNumber and fills NumberOfWeek, not DaysOfWeek.
        /// </summary>
        public void AddDayOfTheWeek(WeekNumber numberOfWeek)
        {
            _numberOfWeek.Add(numberOfWeek);
        }

        public void RemoveDayOfTheWeek(WeekNumber numberOfWeek)
        {
            _numberOfWeek.Remove(numberOfWeek);
        }

        /// <summary>
        /// True means numeric days, false means weekdays; only the selected list is checked by
        /// IsValid and GetError, and the other keeps whatever it holds.
        /// </summary>
        bool selectingDays = true;
        public bool SelectingDays
        {
            get { return selectingDays; }
            set
            {
                selectingDays = value;
                RaisePropertyChanged();
            }
        }

        public MonthlyTask()
            : base()
        {
            _months = new List<string>();
            _numericDaysOfMonth = new List<int>();
            _daysOfWeek = new List<DayOfTheWeek>();
            _numberOfWeek = new List<WeekNumber>();
        }

        public override bool IsValid
        {
            get
            {
                // E.g. SelectingDays true, one month and day 15 gives true even when DaysOfWeek is
                // empty.
                return base.IsValid &&
                    StartTime != default &&
                    ((SelectingDays && _numericDaysOfMonth.Count > 0) || (!SelectingDays && _daysOfWeek.Count > 0)) &&
                    _months.Count > 0;
            }
        }

        public override string GetError()
        {
            string error = base.GetError();

            // A base error, such as a missing report, wins; after that the checks run months, then
            // weekdays, then numeric days, keeping only the first failure.
            if (error == null && (_months == null || _months.Count == 0))
                error = "Please select a month to schedule.";

            if (error == null && (!SelectingDays && _daysOfWeek.Count == 0))
                error = "Please select a day of the week to schedule.";

            if (error == null && (SelectingDays && _numericDaysOfMonth.Count == 0))
                error = "Please select a numeric day of the month to schedule.";

            return error;
        }
    }
}
