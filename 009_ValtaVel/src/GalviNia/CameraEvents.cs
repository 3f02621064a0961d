using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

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
    public class NetworkCamera : INotifyPropertyChanged
    {
        private static readonly string savedCamerasPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarteLio", "NetworkCameras.xml");

        private bool active;
        private bool isChecked;
        private bool isVisible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The camera's global id: the same camera found twice has the same one.
        /// </summary>
        public string GID { get; set; }

        /// <summary>
        /// The camera's network address (host or host:port).
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// Whether the camera is in use: checked and with an address (see Validate).
        /// </summary>
        public bool Active
        {
            get { return active; }
            set { active = value; OnPropertyChanged(nameof(Active)); }
        }

        /// <summary>
        /// Whether the operator has chosen the camera.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; OnPropertyChanged(nameof(IsChecked)); }
        }

        /// <summary>
        /// Whether the camera is shown; a removed camera is hidden.
        /// </summary>
        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; OnPropertyChanged(nameof(IsVisible)); }
        }

        /// <summary>
        /// Makes the camera active when it is checked and has an address, inactive otherwise.
        /// </summary>
        public void Validate()
        {
            Active = IsChecked && !string.IsNullOrWhiteSpace(IPAddress);
        }

        /// <summary>
        /// Tells those watching the camera that all of it may have changed.
        /// </summary>
        public void FireWatch()
        {
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Saves the chosen cameras, in place of those saved before.
        /// </summary>
        public static void SaveCameras(IEnumerable<NetworkCamera> cameras)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(savedCamerasPath));
            using (var stream = File.Create(savedCamerasPath))
                new XmlSerializer(typeof(List<NetworkCamera>)).Serialize(stream, new List<NetworkCamera>(cameras));
        }

        /// <summary>
        /// The cameras saved last, none when none were saved.
        /// </summary>
        public static List<NetworkCamera> RestoreSavedCameras()
        {
            if (!File.Exists(savedCamerasPath))
                return new List<NetworkCamera>();
            using (var stream = File.OpenRead(savedCamerasPath))
                return (List<NetworkCamera>)new XmlSerializer(typeof(List<NetworkCamera>)).Deserialize(stream);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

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
