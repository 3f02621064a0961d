using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using FenteNex;
using ScClient = FenteNex.Client;
using System.Windows;
using Prism.Mvvm;
using ObtaNor.GarteLio.Properties;
using System.Windows.Threading;

namespace ObtaNor.GarteLio.ViewModels
{
    using FenteNex;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows;
    using ScClient = FenteNex.Client;

    /// <summary>
    /// View model for picking one of a camera's images, built on Prism's BindableBase so that
    /// bindings can be told when a property changes.
    /// </summary>
    public class GallevanCameraViewModel : BindableBase
    {
        private string

        _cameraType;

        /// <summary>
        /// Marked readonly so the field always refers to the collection it was first given; a view
        /// bound to an ObservableCollection sees items as they are added or removed, so contents
        /// should change in place rather than through a new collection.
        /// </summary>
        private readonly ObservableCollection<ImageInfo>

            _images;

        private ImageInfo _selectedImage;

        private int _imagesToRetrieve;

        private string _cameraAddress;



        public GallevanCameraViewModel(string cameraAddress)
        {
        }
        /// <summary>
        /// Get or set the camera type.
        /// </summary>
        ///
        /// <value>
        /// The type of the camera.
        /// </value>
        public string CameraType { get; set; }

        /// <summary>
        /// Gets the images from the camera
        /// </summary>
        ///
        /// <value>
        /// The images.
        /// </value>
        public ObservableCollection<ImageInfo> Images => default;

        /// <summary>
        /// Get or set the selected image.
        /// </summary>
        ///
        /// <value>
        /// The selected image.
        /// </value>
        public ImageInfo SelectedImage { get; set; }

        /// <summary>
        /// Get or set the amount of images to retrieve from the camera.
        /// </summary>
        ///
        /// <value>
        /// The images to retrieve.
        /// </value>
        public int ImagesToRetrieve { get; set; }

        /// <summary>
        /// Gets the last images asynchronous.
        /// </summary>
        ///
        /// <param name="count">Images to retrieve.</param>
        ///
        /// <returns>
        /// The last images asynchronous.
        /// </returns>
        public async Task<ICollection<ImageInfo>> GetLastImagesAsync(int? count)
        {
            return default;
        }

        private async Task LoadImagesAsync()
        {
        }

        private void ConfigureHttpClient()
        {
        }

        private void WithClient(System.Action<ScClient> a)
        {
        }

        /// <summary>
        /// The generic overload lets an operation on the client hand its awaited result of type T
        /// back to the caller.
        /// </summary>
        private async Task<T> WithClient<T>(Func<ScClient, Task<T>> operation)
        {
            return default;
        }
    }
}
