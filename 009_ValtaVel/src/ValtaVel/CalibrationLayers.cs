namespace ValtaVel
{
    /// <summary>
    /// Canvas layer of numbered points over the calibration image (Calibration's CalibrationPage holds one).
    /// </summary>
    public class NumberedPointLayer : DrawnLayer
    {
    }

    /// <summary>
    /// Canvas layer for the geometry the user edits over the calibration image.
    /// </summary>
    public class InteractiveGeometryLayer : DrawnLayer
    {
    }

    /// <summary>
    /// Canvas layer that shows a message over the calibration image.
    /// </summary>
    public class MessageLayer : DrawnLayer
    {
    }
}
