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



        private HttpClient _httpClient;

        public GallevanCameraViewModel(string cameraAddress)
        {
            _cameraAddress = cameraAddress;
            _images = new ObservableCollection<ImageInfo>();
        }

        /// <summary>
        /// The image picker's XAML makes its view model with no camera; the window then gives it
        /// the camera's address.
        /// </summary>
        public GallevanCameraViewModel() : this(null)
        {
        }

        /// <summary>
        /// The address of the camera service the images are asked of.
        /// </summary>
        public string CameraAddress
        {
            get => _cameraAddress;
            set => _cameraAddress = value;
        }
        /// <summary>
        /// Get or set the camera type.
        /// </summary>
        ///
        /// <value>
        /// The type of the camera.
        /// </value>
        public string CameraType
        {
            get => _cameraType;
            set => SetProperty(ref _cameraType, value);
        }

        /// <summary>
        /// Gets the images from the camera
        /// </summary>
        ///
        /// <value>
        /// The images.
        /// </value>
        public ObservableCollection<ImageInfo> Images => _images;

        /// <summary>
        /// Get or set the selected image.
        /// </summary>
        ///
        /// <value>
        /// The selected image.
        /// </value>
        public ImageInfo SelectedImage
        {
            get => _selectedImage;
            set => SetProperty(ref _selectedImage, value);
        }

        /// <summary>
        /// Get or set the amount of images to retrieve from the camera.
        /// </summary>
        ///
        /// <value>
        /// The images to retrieve.
        /// </value>
        public int ImagesToRetrieve
        {
            get => _imagesToRetrieve;
            set
            {
                // A new count lists the camera's images again.
                if (SetProperty(ref _imagesToRetrieve, value))
                    _ = LoadImagesAsync();
            }
        }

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
            return await WithClient(client => client.GetLastImagesAsync(count));
        }

        /// <summary>
        /// Refills Images in place with the newest ImagesToRetrieve images.
        /// </summary>
        private async Task LoadImagesAsync()
        {
            ICollection<ImageInfo> images = await GetLastImagesAsync(ImagesToRetrieve);
            _images.Clear();
            foreach (ImageInfo image in images)
                _images.Add(image);
        }

        /// <summary>
        /// One HttpClient serves every call to the camera.
        /// </summary>
        private void ConfigureHttpClient()
        {
            if (_httpClient == null)
                _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        }

        private void WithClient(System.Action<ScClient> a)
        {
            ConfigureHttpClient();
            a(new ScClient(_cameraAddress, _httpClient));
        }

        /// <summary>
        /// The generic overload lets an operation on the client hand its awaited result of type T
        /// back to the caller.
        /// </summary>
        private async Task<T> WithClient<T>(Func<ScClient, Task<T>> operation)
        {
            ConfigureHttpClient();
            return await operation(new ScClient(_cameraAddress, _httpClient));
        }
    }
}
