namespace GalviNia.CameraServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CameraServiceReference.ICameraService", CallbackContract=typeof(GalviNia.CameraServiceReference.ICameraServiceCallback))]
    public interface ICameraService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/ClientConnect", ReplyAction="http://tempuri.org/ICameraService/ClientConnectResponse")]
        bool ClientConnect();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/ClientDisconnect", ReplyAction="http://tempuri.org/ICameraService/ClientDisconnectResponse")]
        bool ClientDisconnect();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/GetServiceID", ReplyAction="http://tempuri.org/ICameraService/GetServiceIDResponse")]
        System.Guid GetServiceID();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/PingService", ReplyAction="http://tempuri.org/ICameraService/PingServiceResponse")]
        bool PingService();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/GetStatus", ReplyAction="http://tempuri.org/ICameraService/GetStatusResponse")]
        string GetStatus();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/CaptureDepthInfo", ReplyAction="http://tempuri.org/ICameraService/CaptureDepthInfoResponse")]
        bool CaptureDepthInfo(bool enabled);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/TakePhoto", ReplyAction="http://tempuri.org/ICameraService/TakePhotoResponse")]
        bool TakePhoto(bool raw);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/TakeDepthCapture", ReplyAction="http://tempuri.org/ICameraService/TakeDepthCaptureResponse")]
        bool TakeDepthCapture();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/GetCapturedImageData", ReplyAction="http://tempuri.org/ICameraService/GetCapturedImageDataResponse")]
        byte[] GetCapturedImageData();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/GetCameras", ReplyAction="http://tempuri.org/ICameraService/GetCamerasResponse")]
        System.Collections.Generic.List<string> GetCameras();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/SetCamera", ReplyAction="http://tempuri.org/ICameraService/SetCameraResponse")]
        bool SetCamera(string camera);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/GetActiveCamera", ReplyAction="http://tempuri.org/ICameraService/GetActiveCameraResponse")]
        string GetActiveCamera();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/FindNetworkCameras", ReplyAction="http://tempuri.org/ICameraService/FindNetworkCamerasResponse")]
        bool FindNetworkCameras();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/AddNetworkCamera", ReplyAction="http://tempuri.org/ICameraService/AddNetworkCameraResponse")]
        bool AddNetworkCamera(string camera);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/RemoveNetworkCamera", ReplyAction="http://tempuri.org/ICameraService/RemoveNetworkCameraResponse")]
        bool RemoveNetworkCamera(string camera);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/GetSettings", ReplyAction="http://tempuri.org/ICameraService/GetSettingsResponse")]
        AlteTia.CameraSettings GetSettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/GetAvailableSettings", ReplyAction="http://tempuri.org/ICameraService/GetAvailableSettingsResponse")]
        AlteTia.CameraAvailableSettings GetAvailableSettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/SetISO", ReplyAction="http://tempuri.org/ICameraService/SetISOResponse")]
        bool SetISO(string iso);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/SetAperture", ReplyAction="http://tempuri.org/ICameraService/SetApertureResponse")]
        bool SetAperture(string aperture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/SetShutterSpeed", ReplyAction="http://tempuri.org/ICameraService/SetShutterSpeedResponse")]
        bool SetShutterSpeed(string shutterSpeed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/SetImageQuality", ReplyAction="http://tempuri.org/ICameraService/SetImageQualityResponse")]
        bool SetImageQuality(string imageQuality);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/SetWhiteBalance", ReplyAction="http://tempuri.org/ICameraService/SetWhiteBalanceResponse")]
        bool SetWhiteBalance(string whiteBalance);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/SetWBShift", ReplyAction="http://tempuri.org/ICameraService/SetWBShiftResponse")]
        bool SetWBShift(int ab, int gm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/SetDateTime", ReplyAction="http://tempuri.org/ICameraService/SetDateTimeResponse")]
        bool SetDateTime(System.DateTime dateTime);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ICameraServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICameraService/CameraDisconnected")]
        void CameraDisconnected();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICameraService/CameraConnected")]
        void CameraConnected();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICameraService/NetworkCamerasFound")]
        void NetworkCamerasFound(string cameras);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICameraService/ActiveCameraChanged")]
        void ActiveCameraChanged(string camera);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICameraService/CameraSettingsChanged")]
        void CameraSettingsChanged();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICameraService/ShotTaken")]
        void ShotTaken(bool manualShot);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICameraService/CancelImageCapture")]
        void CancelImageCapture();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/ICameraService/LogServerEvent")]
        void LogServerEvent(string serverLogItem);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICameraService/PingClient", ReplyAction="http://tempuri.org/ICameraService/PingClientResponse")]
        bool PingClient();
    }
}
