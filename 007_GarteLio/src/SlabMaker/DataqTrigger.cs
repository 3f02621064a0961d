/*
 * Adapts a DATAQ acquisition device to the ExternalTrigger base, holding the device, its connect
 * result and the trigger's sampling state; Dispose closes the device through device_close.
 */
using dataq.simple;
using System;

namespace SlabMaker
{
    // Fires a warning event whenever a 5 volt transition (trigger) has occured.
    public sealed partial class DataqTrigger : ExternalTrigger, IDisposable
    {
        private DataqDevice[] DevicesArray;
        private DataqDevice DataqDevice;
        private ConnectResultCode Connect_Result;
        private bool InvertedTriggerLogic;
        private bool DisabledState;
        private bool Triggered;
        /// <summary>
        /// A Windows Forms timer, so its Tick handler runs on the thread that created it.
        /// </summary>
        private System.Windows.Forms.Timer TriggerSampleTimer;
        private short[] TriggerScanData;
        public bool Disabled { get; set; }
        public bool TriggeredState { get; set; }

        public void Dispose()
        {
            device_close();
        }

        public bool Disposed { get; }

        private void StartAcquisition(bool enable) { }

        public override void EnableTrigger() { }

        private void TriggerSampleTimer_Tick(object sender, EventArgs e) { }

        private void OnTriggerCallback(object suspendedTrigger) { }
    }
}
