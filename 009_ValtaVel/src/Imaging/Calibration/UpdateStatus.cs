namespace Imaging.Calibration
{
	/// <summary>
	/// Progress report of a calibration step: percent done, the image worked on and a message.
	/// </summary>
	public delegate void UpdateStatus(int progress, EditableBitmap image = null, string message = null);
}
