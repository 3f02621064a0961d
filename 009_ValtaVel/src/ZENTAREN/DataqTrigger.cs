using dataq.simple;
using System;
using System.Windows.Forms;

namespace ZENTAREN;

/// <summary>
/// ExternalTrigger driven by a DATAQ device; sealed, so the private Dispose(bool) has no overrides
/// to coordinate with.
/// </summary>
public sealed class DataqTrigger : ExternalTrigger, IDisposable
{
	private DataqDevice[] DataqDevices;

	private DataqDevice MyDevice;

	private ConnectResultCode ResultCode;

	private bool TriggerConnected;

	private bool disabled;

	private bool triggeredState;

	/// <summary>
	/// Windows Forms timer: Tick is raised on the UI thread, so slow connection attempts in the
	/// handler stall the form.
	/// </summary>
	private Timer DataqConnectTimer;

	private short[] DigitalChannelData;

	private bool trigFlag;

	private DateTime dataqDetectionTime;

	public bool Disabled
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return true;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
		}
	}

	public bool TriggeredState
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return true;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
		}
	}

	public bool Disposed
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return true;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public DataqTrigger(string gallevanConnection)
	{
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
	private void DataqConnectTimer_Tick(object sender, EventArgs e)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void PollDigitalInputs(object state)
	{
	}
}
