using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace PelleVio
{
	/// <summary>
	/// Used to determine if an internet connection is available.
	/// </summary>
	public class NetworkEventMonitor : ResourceMonitor
	{
		private ManagementEventWatcher m_Adapters = null;

		/// <summary>
		/// Called by the base class to start monitoring for network availablility.
		/// </summary>
		protected override void StartMonitoring()
		{
			NetworkChange.NetworkAddressChanged += HandleResourceEvent;
			NetworkChange.NetworkAvailabilityChanged += HandleResourceEvent;
			// The WMI query polls every 2 seconds for adapter changes that carry a connection
			// status.
			m_Adapters = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM __InstanceModificationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_NetworkAdapter' AND TargetInstance.NetConnectionStatus != NULL"));
			m_Adapters.EventArrived += HandleResourceEvent;
			m_Adapters.Start();
			// Queues one initial check on the current dispatcher so the starting state is reported
			// without waiting for a change; it is skipped if disposal happens first.
			_ = Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
			{
				if (!Disposed)
					HandleResourceEvent(null, null);
			}));
		}

		/// <summary>
		/// Called by the base class to stop monitoring for network availability.
		/// </summary>
		protected override async Task StopMonitoringAsync()
		{
			NetworkChange.NetworkAddressChanged -= HandleResourceEvent;
			NetworkChange.NetworkAvailabilityChanged -= HandleResourceEvent;
			// Guards against stopping before StartMonitoring created the watcher.
			if (m_Adapters != null)
			{
				m_Adapters.EventArrived -= HandleResourceEvent;
				m_Adapters.Stop();
			}
		}

		/// <summary>
		/// Implement the event handler.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="ea">The event argument.</param>
		protected override void HandleResourceEvent(object sender, EventArgs ea)
		{
			try
			{
				base.HandleResourceEvent(sender, ea);
				// Any usable network interface counts as available; this does not confirm an
				// actual internet route.
				bool available = NetworkInterface.GetIsNetworkAvailable();
				LogEvent($"Network available: {available}");
				if (available)
					FireResourceAvailable();
				else
					FireResourceUnavailable();
			}
			catch (Exception ex)
			{
				LogEvent($"Exception={ex.Message}");
			}
		}

		protected override async ValueTask DisposeAsyncCore()
		{
			// The watcher is disposed before the base stops monitoring, which still calls Stop on
			// it.
			m_Adapters?.Dispose();
			await base.DisposeAsyncCore();
		}
	}
}
