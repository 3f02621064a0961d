using System;
using System.Drawing;

namespace GalviNia
{
    /// <summary>
    /// A photo (or depth frame) the CameraService made available.
    /// </summary>
    public class PhotoAvailableEventArgs : EventArgs
    {
        public PhotoAvailableEventArgs(Bitmap photo, bool focusFail, string name)
        {
            Photo = photo;
            FocusFail = focusFail;
            Name = name;
        }

        /// <summary>
        /// The photo, or null when only its file is named.
        /// </summary>
        public Bitmap Photo { get; }

        /// <summary>
        /// Whether the autofocus failed for this shot.
        /// </summary>
        public bool FocusFail { get; }

        /// <summary>
        /// The camera, or the path of the saved file.
        /// </summary>
        public string Name { get; }
    }

    /// <summary>
    /// The state of the callback connection to CameraService after a change.
    /// </summary>
    public class CallbackChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// One colour sample of a depth capture.
    /// </summary>
    public struct DepthColorData
    {
    }

    /// <summary>
    /// A camera CameraService reaches over the network.
    /// </summary>
    public class NetworkCamera
    {
        /// <summary>
        /// The camera's id on its host.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// The host (processor) the camera is attached to.
        /// </summary>
        public string CPU { get; set; }
    }

    /// <summary>
    /// Outcome of the enhancement of the last photo.
    /// </summary>
    public enum PhotoshopStatus
    {
        None
    }
}
