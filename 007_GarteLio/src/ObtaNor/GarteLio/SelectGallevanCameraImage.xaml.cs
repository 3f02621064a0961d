using Newtonsoft.Json;
using ObtaNor.GarteLio.ViewModels;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows;

namespace ObtaNor.GarteLio
{
	/// <summary>
	/// Interaction logic for SelectGallevanCameraImage.xaml
	/// </summary>
    public partial class SelectGallevanCameraImage : Telerik.Windows.Controls.RadWindow
    {
        GallevanCameraViewModel gallevanCameraVM;
        string camAddress;
        bool firstLoaded;
        /// <summary>
        /// Only readable from outside; set from within this window.
        /// </summary>
        public string SelectedImageId { get; private set; }

        /// <summary>
        /// The cast relies on the XAML DataContext being a GallevanCameraViewModel; without that,
        /// the handler subscription below throws a NullReferenceException.
        /// </summary>
        public SelectGallevanCameraImage(string cameraAddress)
        {
            InitializeComponent();
            camAddress = cameraAddress;
            gallevanCameraVM = (DataContext as GallevanCameraViewModel);
            gallevanCameraVM.CameraAddress = cameraAddress;
            gallevanCameraVM.PropertyChanged += GallevanCameraVM_PropertyChanged;
        }

        /// <summary>
        /// The chosen image is the one the window answers with.
        /// </summary>
        private void GallevanCameraVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(GallevanCameraViewModel.SelectedImage))
                SelectedImageId = gallevanCameraVM.SelectedImage?.Id;
        }

        /// <summary>
        /// Returning true here means the window never cancels its own close.
        /// </summary>
        protected override bool OnClosing()
        {
            
            return true;
        }

        private void RadWindow_PreviewClosed(object sender, Telerik.Windows.Controls.WindowPreviewClosedEventArgs e)
        {

        }
    }
}
