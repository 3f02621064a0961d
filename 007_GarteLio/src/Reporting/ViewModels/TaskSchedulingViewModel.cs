/*
 * Backs a scheduling view: it keeps one daily, one weekly and one monthly task for its whole
 * lifetime, and IsDaily, IsWeekly and IsMonthly decide which one CurrentTask returns. Enabled and
 * TaskStartTime write through to the current task. Each switch of task copies that task's values
 * back into these properties and shows its first missing item. The save command checks the current
 * task with GetError and passes a complete one to TaskScheduler by its concrete type.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using FenreLor;
using static PelleVio.FileHelper;
using Reporting.Models;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;

namespace Reporting.ViewModels
{
    public class TaskSchedulingViewModel : BindableBase
    {
        ReportingModel _model;

        DailyTask _dailyTask;
        WeeklyTask _weeklyTask;
        MonthlyTask _monthlyTask;

        /// <summary>
        /// The tasks are created once, so the settings made on each survive switching between them.
        /// </summary>
        public TaskSchedulingViewModel()
        {
            _dailyTask = new DailyTask();
            _weeklyTask = new WeeklyTask();
            _monthlyTask = new MonthlyTask();
            // With no CanExecute predicate, the command can always run, so SaveReportTaskSchedule
            // does its own check.
            _saveReportTaskSchedule = new Prism.Commands.DelegateCommand(SaveReportTaskSchedule);
        }

        /// <summary>
        /// An incomplete task tells the user what is missing, as switching to it does; a complete
        /// one is handed to the task scheduler.
        /// </summary>
        private void SaveReportTaskSchedule()
        {
            string error = CurrentTask.GetError();
            if (error != null)
            {
                MessageBoxPlus.Show(error, "Missing Information", ButtonNames.OK);
                return;
            }

            var scheduler = new TaskScheduler();
            // Pattern matching picks the CreateTask overload; anything neither daily nor monthly
            // is cast to WeeklyTask, which holds because CurrentTask returns only one of the three
            // fields.
            if (CurrentTask is DailyTask daily)
                scheduler.CreateTask(daily);
            else if (CurrentTask is MonthlyTask monthly)
                scheduler.CreateTask(monthly);
            else
                scheduler.CreateTask((WeeklyTask)CurrentTask);
        }

        public TaskSchedulingViewModel(ConnectionParameters connectionParameters)
            : this()
        {
        }

        decimal importStartAll;
        /// <summary>
        /// The lower item price bound handed on from the report model.
        /// </summary>
        public decimal ImportStartAll
        {
            get { return importStartAll; }
            set { SetProperty(ref importStartAll, value); }
        }

        decimal importEndAll;
        public decimal ImportEndAll
        {
            get { return importEndAll; }
            set { SetProperty(ref importEndAll, value); }
        }

        public ReportingModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
            }
        }

        readonly ICommand _saveReportTaskSchedule;
        public ICommand SaveReportTaskCommand
        {
            get { return _saveReportTaskSchedule; }
        }

        public ObservableCollection<string> Months { get; }
        public ObservableCollection<string> SelectedMonths { get; set; }

        public ObservableCollection<string> NumericalDays { get; }
        public ObservableCollection<string> SelectedNumericalDays { get; set; }

        public ObservableCollection<string> NumberOfWeek { get; }
        public ObservableCollection<string> SelectedNumberOfWeek { get; set; }

        /// <summary>
        /// Priority is daily, then monthly, else weekly; the flags are not exclusive, so with
        /// IsDaily and IsMonthly both true the daily task wins, and with none set the weekly task
        /// is used.
        /// </summary>
        private Task CurrentTask
        {
            get
            {
                if (isDaily)
                    return _dailyTask;
                else if (isMonthly)
                    return _monthlyTask;
                else
                    return _weeklyTask;
            }
        }

        /// <summary>
        /// Recomputed from the current task on every read; no change notification is raised for it.
        /// </summary>
        public string Error
        {
            get
            {
                return CurrentTask.GetError();
            }
        }

        /// <summary>
        /// When the copied Enabled value differs, the Enabled setter runs OnTaskChanged once more
        /// before this call continues.
        /// </summary>
        private void OnTaskChanged()
        {
            Enabled = CurrentTask.Enabled;
            // The TaskStartTime setter writes the same value back into the task, where SetProperty
            // finds it equal and does nothing.
            TaskStartTime = CurrentTask.StartTime;

            string error = CurrentTask.GetError();
            if (error != null)
            {
                MessageBoxPlus.Show(error, "Missing Information", ButtonNames.OK);
            }
        }

        private bool enabled;
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // This guard skips the write-through and OnTaskChanged when the value is
                // unchanged, which also ends the nested call started from OnTaskChanged.
                if (enabled != value)
                {
                    enabled = value;
                    CurrentTask.Enabled = value;
                    OnTaskChanged();
                    RaisePropertyChanged();
                }
            }
        }

        public bool isDaily = false;
        public bool IsDaily
        {
            get { return isDaily; }
            set
            {
                isDaily = value;
                // Setting false only stores the flag, with no notification and no task switch;
                // only true triggers OnTaskChanged and PropertyChanged.
                if (isDaily == true)
                {
                    OnTaskChanged();
                    RaisePropertyChanged();
                }
            }
        }

        public bool isWeekly = false;
        public bool IsWeekly
        {
            get { return isWeekly; }
            set
            {
                isWeekly = value;
                if (isWeekly == true)
                {
                    OnTaskChanged();
                    RaisePropertyChanged();
                }
            }
        }

        public bool isMonthly = false;
        public bool IsMonthly
        {
            get { return isMonthly; }
            set
            {
                isMonthly = value;
                if (isMonthly == true)
                {
                    OnTaskChanged();
                    RaisePropertyChanged();
                }
            }
        }

        DateTime _startTime;

        public DateTime TaskStartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                // This goes through Task.SetProperty, so a time earlier than now records a
                // validation error on the task.
                CurrentTask.StartTime = value;
                RaisePropertyChanged();
            }
        }

        int _numberOfDayDelay;

        public int NumberOfDayDelay
        {
            get
            {
                return _numberOfDayDelay;
            }
            set
            {
                _numberOfDayDelay = value;
                // Only the daily task receives this value, whichever task is current, and no
                // PropertyChanged is raised.
                _dailyTask.Interval = value;
            }
        }

        int _numberOfWeekDelay;         

        public int NumberOfWeekDelay
        {
            get { return _numberOfWeekDelay; }
            set
            {
                // This value is stored here only and is not passed on to any task.
                _numberOfWeekDelay = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<CheckableText> _weeklyDaysOfWeek;
        public ObservableCollection<CheckableText> WeeklyDaysOfWeek
        {
            get { return _weeklyDaysOfWeek; }
            set
            {
                _weeklyDaysOfWeek = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<string> _monthlyDaysOfWeek;
        public ObservableCollection<string> MonthlyDaysOfWeek
        {
            get { return _monthlyDaysOfWeek; }
            set
            {
                _monthlyDaysOfWeek = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<string> SelectedMonthlyDaysOfWeek
        {
            get;
            set;
        }

        /// <summary>
        /// Starts true, like MonthlyTask.SelectingDays, but the two are not linked in this class.
        /// </summary>
        bool isMonthlyDays = true;
        public bool IsMonthlyDays
        {
            get { return isMonthlyDays; }
            set
            {
                isMonthlyDays = value;
                RaisePropertyChanged();
            }
        }

        bool isMonthlyOn;
        public bool IsMonthlyOn
        {
            get { return isMonthlyOn; }
            set
            {
                isMonthlyOn = value;
                RaisePropertyChanged();
            }
        }
    }
}
