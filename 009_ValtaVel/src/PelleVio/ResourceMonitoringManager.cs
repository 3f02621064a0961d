/*
 * Tracks whether the database is reachable and how long it has been back, and exposes both as
 * properties that raise PropertyChanged. StartResourceMonitoring builds the database monitor once.
 * It routes the monitor's lost, restored and shutdown events into DatabaseUnavailable and its
 * TimeActualized ticks into TimeInterval, which adds each tick to _databaseResumed while the
 * database is available. StopResourceMonitoringAsync detaches and stops each existing monitor and
 * clears its field, so a later start builds a new one.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace PelleVio
{
    public class ResourceMonitoringManager : INotifyPropertyChanged
    {
        private TimeBasedPowerMonitor powerMonitor;
        private DatabaseConnectionMonitor dbMonitor;

        private bool _powerResumed = true;
        public bool PowerResumed
        {
            get => _powerResumed;
            private set
            {
                if (_powerResumed != value)
                {
                    _powerResumed = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Starts true, so the database counts as unavailable and ticks are ignored until
        /// ConnectionRestored fires or a caller sets this false.
        /// </summary>
        private bool _databaseUnavailable = true;
        public bool DatabaseUnavailable
        {
            get => _databaseUnavailable;
            set
            {
                if (_databaseUnavailable != value)
                {
                    _databaseUnavailable = value;
                    OnPropertyChanged();
                }
            }
        }

        private TimeSpan? _databaseResumed = null;
        /// <summary>
        /// Reading this before _databaseResumed has a value throws InvalidOperationException from
        /// Nullable.Value, and changes to it raise no PropertyChanged.
        /// </summary>
        public TimeSpan DatabaseResumed
        {
            get => _databaseResumed.Value;
        }



        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        public void StartResourceMonitoring(string connectionString = null)
        {
            // A second call while a monitor exists does nothing, so handlers are never attached
            // twice.
            if (dbMonitor == null)
            {
                dbMonitor = new DatabaseConnectionMonitor("YourDatabaseConnectionString");
                dbMonitor.ConnectionLost += (monitor) => DatabaseUnavailable = true;
                dbMonitor.ConnectionRestored += (monitor) =>
                {
                    DatabaseUnavailable = false;
                    _databaseResumed = TimeSpan.Zero;
                };
                dbMonitor.ShutDownInitiation += async (monitor) =>
                {
                    DatabaseUnavailable = true;
                    await StopResourceMonitoringAsync();
                };

                dbMonitor.TimeActualized += TimeInterval;
                // Without a connection string the monitor is built and wired but not started.
                if (connectionString != null)
                {
                    dbMonitor.StartMonitoring(connectionString);
                }
            }
        }

        public async Task StopResourceMonitoringAsync()
        {
            if (powerMonitor != null)
            {
                await StopResourceMonitorAsync(powerMonitor);
                powerMonitor = null;
            }
            if (dbMonitor != null)
            {
                // Unsubscribing first keeps TimeInterval from being called for this monitor while
                // it stops.
                dbMonitor.TimeActualized -= TimeInterval;
                await StopResourceMonitorAsync(dbMonitor);
                dbMonitor = null;
            }
        }

        private async Task StopResourceMonitorAsync(ResourceMonitor monitor)
        {
            // A TimeBasedPowerMonitor is finished by awaiting its own StopMonitoringTask, if it
            // has one; any other monitor is stopped through StopAsync.
            if (monitor is TimeBasedPowerMonitor tbpMonitor)
            {
                if (tbpMonitor.StopMonitoringTask != null) await tbpMonitor.StopMonitoringTask;
            }
            else
            {
                var task = monitor.StopAsync();
                if (task is Task t)
                    await t;
            }
        }

        private void TimeInterval(TimeSpan timeSpan)
        {
            Debug.WriteLine("lastTimeChecked " + timeSpan);
            // Example: after ConnectionRestored sets zero, ticks of 5 s and 3 s make
            // DatabaseResumed 8 s; ticks that arrive while the database is unavailable are
            // dropped, not added later.
            if (DatabaseUnavailable == false)
            {
                Debug.WriteLine("DatabaseUnavailable " + timeSpan);
                if (_databaseResumed == null)
                {
                    _databaseResumed = TimeSpan.Zero;
                    PowerResumed = true;
                }
                else
                {
                    _databaseResumed = _databaseResumed + timeSpan;
                }
                // Whichever branch ran, PowerResumed ends false after any tick received while the
                // database is available.
                PowerResumed = false;
                Debug.WriteLine("PowerResumed : " + _databaseResumed);
            }
        }

    }



}
