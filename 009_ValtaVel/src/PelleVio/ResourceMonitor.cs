using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace PelleVio
{
	/// <summary>
	/// Used to inform the application of the availability of a resource.
	/// </summary>
	public abstract partial class ResourceMonitor : IAsyncDisposable
	{
		/// <summary>
		/// Null means the resource is currently treated as available; a value records when it was
		/// first lost.
		/// </summary>
		private DateTime? m_UnavailableSince = null;
		private bool m_Disposed = false;

		/// <summary>
		/// Raised when a resource is unvailable. This automatically triggers the monitoring of the resource availablity.
		/// </summary>
		public event Action ResourceUnavailable;

		/// <summary>
		/// When an unavailable resource becomes available this event and indicate how long it was unavailable for.
		/// </summary>
		public event Action<TimeSpan> ResourceAvailable;

		/// <summary>
		/// Called by derived classes to fire a resource unavailable event.
		/// </summary>
		protected void FireResourceUnavailable()
		{
			LogEvent("Resource unavailable", 0);
			lock (this)
			{
				// Only the first unavailable report starts the outage, so repeated reports keep
				// the original start time and raise the event once.
				if (m_UnavailableSince == null)
				{
					m_UnavailableSince = DateTime.Now;
					FENDETO.Internet = false;
					ResourceUnavailable?.Invoke();
				}
			}
		}

		/// <summary>
		/// Called by derived classes to fire a ResourceAvailable event.
		/// </summary>
		protected void FireResourceAvailable()
		{
			lock (this)
			{
				if (m_UnavailableSince != null)
				{
					LogEvent("Resource available", 0);
					// Outage length is measured from the first loss, e.g. lost at 10:00:00 and
					// restored at 10:00:45 gives 45 seconds.
					TimeSpan unavailableFor = DateTime.Now.Subtract((DateTime)m_UnavailableSince);
					m_UnavailableSince = null;
					ResourceAvailable?.Invoke(unavailableFor);
				}
			}
			// The global internet flag is set on every available report, even when no outage was
			// recorded.
			FENDETO.Internet = true;
		}

		/// <summary>
		/// Called by derived classes when an event is raised that suggests the availablilty of the resource
		/// may have changed (e.g. wakeup from standby or network status changes).
		/// </summary>
		protected virtual void HandleResourceEvent(object sender, EventArgs e)
		{
			if (e != null)
				LogEvent($"EventType: '{e.GetType()}'", 0);
			else
				LogEvent($"EventType: null", 0);
		}

		/// <summary>
		/// Drived class implement this to start monitoring the resource for availability.
		/// </summary>
		protected abstract void StartMonitoring();

		/// <summary>
		/// Derived class implement this to close the resource for availability.
		/// </summary>
		protected abstract Task StopMonitoringAsync();

		/// <summary>
		/// Called by the application to start monitoring of resource availablity.
		/// </summary>
		public void Start()
		{
			LogEvent("Start", 0);
			StartMonitoring();
		}

		/// <summary>
		/// Called by the application to stop monitoring resource availability.
		/// </summary>
		public Task StopAsync()
		{
			LogEvent("Stop", 0);
			return StopMonitoringAsync();
		}

		/// <summary>
		/// Log an error from a resource monitor.
		/// </summary>
		/// <param name="message">The message to log.</param>
		/// <param name="ex">The exception.</param>
		protected static void LogError(string message, Exception ex)
		{
			LogEvent(message + ", Exception: " + ex.Message);
		}

		/// <summary>
		/// Called by derived classes to check if they have been disposed
		/// </summary>
		public bool Disposed { get { return m_Disposed; } }

		/// <summary>
		/// Implementation of IAsyncDisposable.
		/// </summary>
		/// <returns></returns>
		public async ValueTask DisposeAsync()
		{
			LogEvent("DisposeAsync", 0);
			// Perform async cleanup.
			await DisposeAsyncCore().ConfigureAwait(false);

			// Suppress finalization.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Called by derived classes to dispose of resources
		/// </summary>
		/// <returns></returns>
		protected virtual async ValueTask DisposeAsyncCore()
		{
			// Dispose of resources if not disposed
			if (!Disposed)
				Dispose(true);

			// Monitoring is stopped after Dispose(true) marks the instance disposed, so queued
			// checks that test Disposed are skipped.
			await StopMonitoringAsync().ConfigureAwait(false);
		}

		/// <summary>
		/// Called by derived classes to dispose of resources
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// Cleanup.
			m_Disposed = true;
		}

		/// <summary>
		/// Called by the base classes when intialized.
		/// </summary>
		protected ResourceMonitor()
		{
			LogEvent("Start", 3);
		}
	}
}
