// Stands in for the camera host application framework, not served here, that the network camera set-up model
// (GarteLio/NetworkCameraModel) is written against: its application object, events, dialogs and scratch path, its
// messaging centre, local database, file helpers, log and service bindings. No host application runs here: its
// dialogs are written to the trace, its local database holds no camera host, and nothing raises its events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace GalviNia
{
    /// <summary>The buttons a framework dialog offers.</summary>
    public enum MessageBoxButtons
    {
        AcceptOnly,
        AcceptOnlyRefresh
    }
}

namespace GarteLio
{
    /// <summary>The framework's log, written to the trace.</summary>
    public static class Log
    {
        /// <summary>The symbol a framework dialog shows.</summary>
        public enum Symbol
        {
            Information,
            Warning,
            Error
        }

        public static void Debug(string message) => Trace.WriteLine(message);
    }

    /// <summary>The framework's service bindings.</summary>
    public static class IoC
    {
        public static class Bindings
        {
            /// <summary>The shared camera service controller.</summary>
            public static GalviNia.FENDETOCameraServiceController FENDETOCameraServiceController { get; set; }
        }
    }

    /// <summary>The framework's application: its camera events, dialogs and paths.</summary>
    public static class ExtendedApplication
    {
        public delegate void NetworkCameraControllerChangedHandler(object changedProperty, PropertyChangedEventArgs args);

        public delegate void TestPhotoChangedHandler(MemoryStream imageStream, GalviNia.ForcedEXIFData exifData, string cameraMessageID, int imageWidthPx, int imageHeightPx);

        /// <summary>Raised by the host application when a network camera's settings change: never here.</summary>
        public static event NetworkCameraControllerChangedHandler networkCameraControllerChanged;

        /// <summary>Raised by the host application when a test photo arrives: never here.</summary>
        public static event TestPhotoChangedHandler testPhotoChanged;

        /// <summary>The folder for scratch files.</summary>
        public static string SCRATCH_PATH => Path.GetTempPath();

        /// <summary>The machine's address as seen from outside: this machine here.</summary>
        public static string externalIPAddr_ => "localhost";

        /// <summary>
        /// Shows a modal message. No dialog host runs here: the message goes to the trace and no button's action runs.
        /// </summary>
        public static void DialogModalMessage(bool AcceptOnly, Action Accept, Action DeclineChangesCancel, GalviNia.MessageBoxButtons Buttons, Log.Symbol MessageImage, string Title, string Message)
        {
            Trace.WriteLine(Title + ": " + Message);
        }
    }

    /// <summary>The framework's application object: the running WPF application, when there is one.</summary>
    public class App : System.Windows.Application
    {
    }

    /// <summary>The framework's message centre: subscribers keyed by sender and message.</summary>
    public class MessagingCenter
    {
        private readonly List<Tuple<object, string, Delegate>> subscriptions = new List<Tuple<object, string, Delegate>>();

        public static MessagingCenter Instance { get; } = new MessagingCenter();

        public void Subscribe<TSender, TArgs>(object sender, string message, Action<TSender, TArgs> callback)
        {
            subscriptions.Add(Tuple.Create(sender, message, (Delegate)callback));
        }
    }

    /// <summary>The framework's local database.</summary>
    public class DBIface
    {
        public static DBIface Instance { get; } = new DBIface();

        /// <summary>The camera host last used: none is stored here.</summary>
        public string getCurrentHost() => null;
    }

    /// <summary>The framework's file helpers.</summary>
    public static class GFuncs
    {
        public static string MakeFullPath(string folder, string fileName) => Path.Combine(folder, fileName);
    }

    /// <summary>The framework's view of a network camera's settings.</summary>
    public class NetworkCameraHelper
    {
        /// <summary>Whether a changed setting is left alone: none is, here.</summary>
        public static bool IgnoreProperty(string propertyName) => false;
    }
}
