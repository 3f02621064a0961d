namespace GalviNia.CameraServiceReference {
    
    
    /// <summary>
    /// Duplex WCF client of the CameraService; callbacks go to the callback instance.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CameraServiceClient : System.ServiceModel.DuplexClientBase<GalviNia.CameraServiceReference.ICameraService> {
        
        public CameraServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public bool PingService() {
            return base.Channel.PingService();
        }
        
        public bool CaptureDepthInfo(bool enabled) {
            return base.Channel.CaptureDepthInfo(enabled);
        }
        
        public bool TakePhoto(bool raw) {
            return base.Channel.TakePhoto(raw);
        }
        
        public bool TakeDepthCapture() {
            return base.Channel.TakeDepthCapture();
        }
        
        public bool FindNetworkCameras() {
            return base.Channel.FindNetworkCameras();
        }
        
        public bool SetWhiteBalance(string whiteBalance) {
            return base.Channel.SetWhiteBalance(whiteBalance);
        }
        
        public bool SetWBShift(int ab, int gm) {
            return base.Channel.SetWBShift(ab, gm);
        }
    }
}
