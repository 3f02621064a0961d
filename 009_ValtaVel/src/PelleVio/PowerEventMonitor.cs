using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace PelleVio
{
	/// <summary>
	/// Monitors wakeup from sleep events.
	/// </summary>
	public class PowerEventMonitor : ResourceMonitor
	{
		private ManagementEventWatcher m_Watcher = null;

		/// <summary>
		/// Called by the base class to start power event monitoring.
		/// </summary>
		protected override void StartMonitoring()
		{
			// Wake-up and other power mode changes trigger a fresh network check.
			SystemEvents.PowerModeChanged += HandleResourceEvent;
		}

		/// <summary>
		/// Called by the base class to stop power monitoring.
		/// </summary>
		protected override async Task StopMonitoringAsync()
		{
			SystemEvents.PowerModeChanged -= HandleResourceEvent;
		}

		/// <summary>
		/// Handle the power event.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="ea">The event argument.</param>
		protected override void HandleResourceEvent(object sender, EventArgs ea)
		{
			// Unlike the network monitor, the base logging of the event type is not called here.
			try
			{
				bool available = NetworkInterface.GetIsNetworkAvailable();
				LogEvent($"Network available: {available}");
				if (available)
					FireResourceAvailable();
				else
					FireResourceUnavailable();
			}
			catch (Exception ex)
			{
				LogError("HandleResourceEvent", ex);
			}
		}

		/// <summary>
		/// Implements async disposal.
		/// </summary>
		/// <returns></returns>
		protected override async ValueTask DisposeAsyncCore()
		{
			await base.DisposeAsyncCore();
		}
	}
}
