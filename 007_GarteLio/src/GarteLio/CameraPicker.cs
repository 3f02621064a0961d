namespace GarteLio
{
    /// <summary>
    /// Names the camera picker offers besides the cameras themselves.
    /// </summary>
    public static class CameraPicker
    {
        /// <summary>
        /// The entry for no camera.
        /// </summary>
        public const string none = "none";
    }
}
