using System;
using System.Windows.Forms;

namespace ZENTAREN;

/// <summary>
/// ExternalTrigger driven by a Motorola scanner; also disposable, so callers should release it when
/// it is no longer needed.
/// </summary>
public class MotorolaScannerTrigger : ExternalTrigger, IDisposable
{
	/// <summary>
	/// Windows Forms timer: Tick is raised on the UI thread, so work done in the handler blocks the
	/// form while it runs.
	/// </summary>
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
			return true;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public MotorolaScannerTrigger()
	{
		// A new instance starts with no scanner connection and no pending trigger.
		this.MotorolaScannerConnected = false;
		this.trigFlag = false;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void Dispose()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Dispose(bool disposing)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public override void EnableTrigger()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void MotorolaConnectTimer_Tick(object sender, EventArgs e)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnScannersChanged(bool connected, System.Collections.Generic.List<BluetoothScanner.Scanner> scanners)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private bool ConnectScanner(bool reconnect, bool silent = false)
	{
		return true;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnScanData(BluetoothScanner.ScanData scanData)
	{
	}
}
