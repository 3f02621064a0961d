/*
 * Defines the WCF duplex contract between camera clients and the camera service. ICameraService
 * lists the request-reply operations a client calls, and INWDCameraServiceCallback lists the
 * notifications the service pushes back over each client's callback channel. TakePhoto and
 * TakeDepthCapture return only a bool, and the image bytes come from GetCapturedImageData.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace AlteTia
{
    /// <summary>
    /// CallbackContract makes the contract duplex, so the binding must support callbacks and each
    /// client must supply an INWDCameraServiceCallback implementation. SessionMode.Allowed uses a
    /// session only when the binding provides one.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed, CallbackContract = typeof(INWDCameraServiceCallback))]
    public interface ICameraService
    {
        [OperationContract]
        bool ClientConnect();

        [OperationContract]
        bool ClientDisconnect();

        [OperationContract]
        Guid GetServiceID();

        [OperationContract]
        bool PingService();

        [OperationContract]
        string GetStatus();

        [OperationContract]
        bool CaptureDepthInfo(bool enabled);

        [OperationContract]
        bool TakePhoto(bool raw);

        [OperationContract]
        bool TakeDepthCapture();

        [OperationContract]
        byte[] GetCapturedImageData();

        [OperationContract]
        List<string> GetCameras();

        [OperationContract]
        bool SetCamera(string camera);

        [OperationContract]
        string GetActiveCamera();

        [OperationContract]
        bool FindNetworkCameras();

        [OperationContract]
        bool AddNetworkCamera(string camera);

        [OperationContract]
        bool RemoveNetworkCamera(string camera);

        [OperationContract]
        CameraSettings GetSettings();

        [OperationContract]
        CameraAvailableSettings GetAvailableSettings();

        [OperationContract]
        bool SetISO(string iso);

        [OperationContract]
        bool SetAperture(string aperture);

        [OperationContract]
        bool SetShutterSpeed(string shutterSpeed);

        [OperationContract]
        bool SetImageQuality(string imageQuality);

        [OperationContract]
        bool SetWhiteBalance(string whiteBalance);

        [OperationContract]
        bool SetWBShift(int ab, int gm);

        [OperationContract]
        bool SetDateTime(DateTime dateTime);
    }

    public interface INWDCameraServiceCallback
    {
        /// <summary>
        /// This is one-way: the service sends the message without waiting for the client to handle
        /// it. No result or client exception comes back.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CameraDisconnected();

        [OperationContract(IsOneWay = true)]
        void CameraConnected();

        [OperationContract(IsOneWay = true)]
        void NetworkCamerasFound(string cameras);

        [OperationContract(IsOneWay = true)]
        void ActiveCameraChanged(string camera);

        [OperationContract(IsOneWay = true)]
        void CameraSettingsChanged();

        [OperationContract(IsOneWay = true)]
        void ShotTaken(bool manualShot);

        [OperationContract(IsOneWay = true)]
        void CancelImageCapture();

        [OperationContract(IsOneWay = true)]
        void LogServerEvent(string serverLogItem);

        /// <summary>
        /// Unlike the other callbacks this one is request-reply, so the service waits for the bool.
        /// An unreachable client surfaces as a timeout or communication exception on the service
        /// side.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool PingClient();
    }
}
