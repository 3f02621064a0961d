/*
 * Turns the first device that Discovery reports into an external trigger, using one Windows Forms
 * timer for two jobs. EnableTrigger starts the timer. Until a device connects, each tick repeats
 * discovery and connection every 2000 ms. After a successful Connect the interval drops to 50 ms,
 * and each tick then polls the digital inputs, firing on a rising edge of bit 0 while trigFlag is
 * set. Dispose stops the timer and disconnects the device.
 */
using dataq.simple;
using System;
using System.Windows.Forms;

namespace ZENTAREN;

public sealed class DataqTrigger : ExternalTrigger, IDisposable
{
	private DataqDevice[] DataqDevices;

	private DataqDevice MyDevice;

	private ConnectResultCode ResultCode;

	private bool TriggerConnected;

	private bool disabled;

	private bool triggeredState;

	private Timer DataqConnectTimer;

	private short[] DigitalChannelData;

	private bool trigFlag;

	private DateTime dataqDetectionTime;

	public bool Disabled
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
		    return disabled;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
		    disabled = value;
		}
	}

	public bool TriggeredState
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
		    return triggeredState;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
		    triggeredState = value;
		}
	}

	public bool Disposed
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
		    // Only Dispose sets DataqDevices to null. The constructor starts it as an empty array,
		    // so a new instance does not report itself as disposed.
		    return DataqDevices == null;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public DataqTrigger(string gallevanConnection)
	{
		DataqDevices = new DataqDevice[0];
		DigitalChannelData = new short[1];
		ResultCode = ConnectResultCode.Failed;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void Dispose()
	{
		Dispose(true);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Dispose(bool disposing)
	{
		// Because the first call nulls DataqDevices, a second Dispose call returns here and does
		// nothing.
		if (!disposing || DataqDevices == null)
			return;
		DataqConnectTimer?.Dispose();
		DataqConnectTimer = null;
		MyDevice?.Disconnect();
		MyDevice = null;
		TriggerConnected = false;
		DataqDevices = null;
	}

	/// <summary>
	/// Looks for the device now and then every two seconds until one connects; after that the same
	/// timer polls its inputs.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public override void EnableTrigger()
	{
		trigFlag = true;
		if (DataqConnectTimer == null)
		{
			DataqConnectTimer = new Timer { Interval = 2000 };
			DataqConnectTimer.Tick += DataqConnectTimer_Tick;
		}
		// Calling the handler directly makes the first connection attempt at once, instead of
		// waiting for the first 2000 ms tick.
		DataqConnectTimer_Tick(this, EventArgs.Empty);
		DataqConnectTimer.Start();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void DataqConnectTimer_Tick(object sender, EventArgs e)
	{
		if (TriggerConnected)
		{
			PollDigitalInputs(null);
			return;
		}
		DataqDevices = Discovery.AllDevices();
		dataqDetectionTime = DateTime.Now;
		if (DataqDevices.Length == 0)
			return;
		MyDevice = DataqDevices[0];
		ResultCode = MyDevice.Connect();
		// Once connected, later ticks take the polling branch at the top of this handler, so
		// discovery is not repeated.
		TriggerConnected = ResultCode == ConnectResultCode.Success;
		if (TriggerConnected)
			DataqConnectTimer.Interval = 50;
	}

	/// <summary>
	/// The trigger fires once as the first input goes high (5 V), not again until it has gone low.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void PollDigitalInputs(object state)
	{
		// While disabled, the timer keeps running but nothing is read, and triggeredState keeps
		// its last value.
		if (disabled || MyDevice == null)
			return;
		DigitalChannelData = MyDevice.ReadDigitalInputs();
		// Only bit 0 of the first element counts: a reading of 3 gives high, while 2 gives low.
		bool high = (DigitalChannelData[0] & 1) != 0;
		if (high && !triggeredState && trigFlag)
			FireTrigger("Dataq");
		// Storing every reading lets a low reading rearm the trigger. With readings low, high,
		// high, low, high, the trigger fires on the second and fifth.
		triggeredState = high;
	}
}
