/*
 * Uses a Bluetooth barcode scanner as an external trigger, firing with each barcode read once
 * EnableTrigger has set trigFlag. EnableTrigger first tries to connect at once. If no scanner is
 * connected, it starts a 5000 ms timer whose ticks rebuild the scanner session until a scanner is
 * reported, and then the timer stops. Plug-and-play events from the session keep the connected
 * state current and restart that cycle when the scanner list becomes empty. Event handlers are
 * detached from a session before it is disposed, both on replacement and on Dispose.
 */
using System;
using System.Windows.Forms;

namespace ZENTAREN;

public class MotorolaScannerTrigger : ExternalTrigger, IDisposable
{
	private Timer MotorolaConnectTimer;

	private PelleVio.MessageForm messageForm;

	private bool MotorolaScannerConnected;

	private BluetoothScanner motorolaScanner;

	private string RemoteDeviceIdentifier;

	private bool trigFlag;

	public bool Disposed
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
		    // Both fields start null, so this also reads true before EnableTrigger has created
		    // them.
		    return motorolaScanner == null && MotorolaConnectTimer == null;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public MotorolaScannerTrigger()
	{
		this.MotorolaScannerConnected = false;
		this.trigFlag = false;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Dispose(bool disposing)
	{
		if (!disposing)
			return;
		MotorolaConnectTimer?.Dispose();
		MotorolaConnectTimer = null;
		messageForm?.Dispose();
		messageForm = null;
		if (motorolaScanner != null)
		{
			// Detaching first means the disposed session can no longer call OnScanData or
			// OnScannersChanged on this instance.
			motorolaScanner.DataReceived -= OnScanData;
			motorolaScanner.PNPEvent -= OnScannersChanged;
			motorolaScanner.Dispose();
			motorolaScanner = null;
		}
	}

	/// <summary>
	/// Connects the scanner, and keeps trying every few seconds while there is none.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public override void EnableTrigger()
	{
		trigFlag = true;
		// The first attempt reuses any existing session (reconnect false) and passes silent, so no
		// message box appears.
		if (ConnectScanner(false, true))
			return;
		if (MotorolaConnectTimer == null)
		{
			MotorolaConnectTimer = new Timer { Interval = 5000 };
			MotorolaConnectTimer.Tick += MotorolaConnectTimer_Tick;
		}
		MotorolaConnectTimer.Start();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void MotorolaConnectTimer_Tick(object sender, EventArgs e)
	{
		// Ticks pass reconnect true, so every retry disposes the old session and builds a fresh
		// one.
		if (ConnectScanner(true, true))
			MotorolaConnectTimer.Stop();
	}

	/// <summary>
	/// The first scanner listed is the trigger; when it goes, the trigger waits for another.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnScannersChanged(bool connected, System.Collections.Generic.List<BluetoothScanner.Scanner> scanners)
	{
		MotorolaScannerConnected = scanners.Count > 0;
		RemoteDeviceIdentifier = MotorolaScannerConnected ? scanners[0].ScannerID : null;
		// EnableTrigger then tries again without reconnecting and, if there is still no scanner,
		// restarts the 5000 ms retry timer.
		if (!MotorolaScannerConnected && trigFlag)
			EnableTrigger();
	}

	/// <summary>
	/// True when a scanner is connected; a new scanner session is opened when there is none yet or
	/// reconnect asks for it.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private bool ConnectScanner(bool reconnect, bool silent = false)
	{
		if (motorolaScanner == null || reconnect)
		{
			// The old session's handlers are removed before it is disposed, so events from it stop
			// reaching this instance.
			if (motorolaScanner != null)
			{
				motorolaScanner.DataReceived -= OnScanData;
				motorolaScanner.PNPEvent -= OnScannersChanged;
				motorolaScanner.Dispose();
			}
			motorolaScanner = new BluetoothScanner();
			motorolaScanner.DataReceived += OnScanData;
			motorolaScanner.PNPEvent += OnScannersChanged;
		}
		System.Collections.Generic.List<ScannerDevice> devices = motorolaScanner.GetConnectedScanners();
		// Both conditions are needed: if Valid is false, even two listed devices leave the trigger
		// unconnected.
		MotorolaScannerConnected = BluetoothScanner.Valid && devices.Count > 0;
		RemoteDeviceIdentifier = MotorolaScannerConnected ? devices[0].ScannerID.ToString() : null;
		// EnableTrigger and the timer tick both pass silent as true, so neither of them shows this
		// warning.
		if (!MotorolaScannerConnected && !silent)
			MessageBox.Show("No barcode scanner is connected.", "Scanner trigger", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		return MotorolaScannerConnected;
	}

	/// <summary>
	/// A barcode read by the trigger scanner fires the trigger with the barcode.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnScanData(BluetoothScanner.ScanData scanData)
	{
		// Scans that arrive before EnableTrigger has set trigFlag are dropped.
		if (trigFlag)
			FireTrigger(scanData.BarcodeData);
	}
}
