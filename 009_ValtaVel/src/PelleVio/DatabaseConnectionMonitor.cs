using System;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace PelleVio
{
	/// <summary>
	/// Opens a connection to the database every few seconds and tells when it is lost and when it
	/// comes back.
	/// </summary>
	public class DatabaseConnectionMonitor : ResourceMonitor
	{
		private static readonly TimeSpan CHECK_INTERVAL = TimeSpan.FromSeconds(5);
		private string connectionString;
		private Timer timer;
		/// <summary>
		/// Starts false, so the first successful check reports the connection as restored.
		/// </summary>
		private bool connected = false;

		public event Action<DatabaseConnectionMonitor> ConnectionLost;

		public event Action<DatabaseConnectionMonitor> ConnectionRestored;

		/// <summary>
		/// Raised when the monitor is disposed, so its owner can stop monitoring.
		/// </summary>
		public event Action<DatabaseConnectionMonitor> ShutDownInitiation;

		/// <summary>
		/// Raised after each check with the time since the one before.
		/// </summary>
		public event Action<TimeSpan> TimeActualized;

		public DatabaseConnectionMonitor(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public void StartMonitoring(string connectionString)
		{
			this.connectionString = connectionString;
			Start();
		}

		protected override void StartMonitoring()
		{
			timer = new Timer(CheckConnection, null, TimeSpan.Zero, CHECK_INTERVAL);
		}

		protected override Task StopMonitoringAsync()
		{
			timer?.Dispose();
			timer = null;
			return Task.CompletedTask;
		}

		private void CheckConnection(object state)
		{
			bool available;
			try
			{
				using (SqlConnection connection = new SqlConnection(connectionString))
				{
					connection.Open();
				}
				available = true;
			}
			catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
			{
				available = false;
			}
			if (available && !connected)
			{
				connected = true;
				FireResourceAvailable();
				ConnectionRestored?.Invoke(this);
			}
			else if (!available && connected)
			{
				connected = false;
				FireResourceUnavailable();
				ConnectionLost?.Invoke(this);
			}
			TimeActualized?.Invoke(CHECK_INTERVAL);
		}

		protected override void Dispose(bool disposing)
		{
			ShutDownInitiation?.Invoke(this);
			base.Dispose(disposing);
		}
	}
}
