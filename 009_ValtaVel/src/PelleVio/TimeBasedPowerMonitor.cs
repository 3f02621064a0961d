/*
 * Watches for idleness with a thread-pool timer that starts on StartMonitoring. The timer calls
 * checkActivity every interval, and checkActivity prints a power-saver message once the time since
 * _lastActivity exceeds the threshold. Stopping and async disposal both dispose the timer, and the
 * _disposed flag limits disposal to one run.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace PelleVio
{
    public class TimeBasedPowerMonitor : ResourceMonitor
    {
        private Timer _timer;
        private DateTime _lastActivity;
        private readonly TimeSpan MONITOR_INTERVAL;
        private readonly TimeSpan IDLE_THRESHOLD;
        private bool _disposed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeBasedPowerMonitor(TimeSpan interval, TimeSpan threshold)
        {
            MONITOR_INTERVAL = interval;
            IDLE_THRESHOLD = threshold;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void StartMonitoring()
        {
            _lastActivity = DateTime.UtcNow;
            // The first tick comes one interval after start, then one every interval. Ticks run on
            // thread-pool threads.
            _timer = new Timer(checkActivity, null, MONITOR_INTERVAL, MONITOR_INTERVAL);
        }

        private Task _stopMonitoringTask;

        /// <summary>
        /// Stops the monitoring (once); the task ends when the timer is disposed.
        /// </summary>
        public Task StopMonitoringTask => _stopMonitoringTask ?? (_stopMonitoringTask = StopAsync());

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override async Task StopMonitoringAsync()
        {
            // _timer is null when monitoring never started, so the null check makes stopping a
            // no-op then.
            await Task.Run(() => _timer?.Dispose());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkActivity(object state)
        {
            // The comparison is strict: with a 5-minute threshold and a 1-minute interval, the
            // tick at exactly 5 minutes returns, and the one at 6 minutes prints.
            if (DateTime.UtcNow - _lastActivity <= IDLE_THRESHOLD) return;
            Console.WriteLine("Power saver activated - minimizing resource usage");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override ValueTask DisposeAsyncCore()
        {
            // A second call returns a completed ValueTask without stopping again.
            if (_disposed) return default(ValueTask);
            _disposed = true;
            return new ValueTask(StopMonitoringAsync());
        }
    }
}
