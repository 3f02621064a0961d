using Imaging;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Locator.Model {
    /// <summary>
    /// A JobSlab viewmodel, the job of a slab
    /// </summary>
    public class JobSlabViewModel : BindableBase, IDisposable
    {
        private string _tooltip;
        private bool _disposed;
        public BitmapSource thumbnail;
        private object _slab;
        private LocatorModel model;
        private SlimDX.Direct3D9.Device _device;
        private bool _thumbnailPending;
        private EditableBitmap _slabImage;
        private EditableBitmap _slabMarkupImage;
        private LargeTexture2 _slabTexture;
        private LargeTexture2 _slabMarkupTexture;

        /// <summary>
        /// Binding Guid for visual feedback 
        /// </summary>
        public Guid SlabID { get; private set; }

        /// <summary>
        /// Binding string for visual feedback 
        /// </summary>
        public string InventoryID { get; private set; }

        /// <summary>
        /// Binding string for visual feedback 
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Binding image for visual feedback 
        /// </summary>
        public BitmapSource Thumbnail
        {
            get { return thumbnail; }
            set { SetProperty(ref thumbnail, value); }
        }

        /// <summary>
        /// Job State
        /// </summary>
        public string LastState { get; set; }

        /// <summary>
        /// Completion marker attribute
        /// </summary>
        public bool Completed { get; set; } = true;

        /// <summary>
        /// The slab of the job
        /// </summary>
        public DBSlab Slab => _slab as DBSlab;



        /// <summary>
        /// Subscribes to the slab's PropertyChanged, so each instance must be disposed to detach
        /// it. The slab must not be null, since it is dereferenced for the subscription.
        /// </summary>
        public JobSlabViewModel(LocatorModel model, DBSlab slab, SlimDX.Direct3D9.Device device, List<string> toolTipSlabtributes = null)
        {
            this.model = model;
            _slab = slab;
            _device = device;

            // With no device no slab images are kept, and both texture properties then return
            // null.
            if (device != null)
            {
                // thumbnails don't have a parent so don't need the device
                // markup textures use it too
                _slabImage = slab.SlabImage;
                // The markup texture is built from the bitmap that
                // EditableBitmap.LosslessVersionOf returns, not from the slab image itself.
                _slabMarkupImage = EditableBitmap.LosslessVersionOf(slab.SlabImage);
            }

            // This handler holds the view model in the slab's invocation list until Dispose
            // removes it.
            slab.PropertyChanged += Slab_PropertyChanged;
            UpdateThumbnail();
        }

        /// <summary>
        /// Any slab property change, whatever its name, re-raises Thumbnail.
        /// </summary>
        private void Slab_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateThumbnail();
        }

        private void UpdateThumbnail()
        {
            // Clearing the pending flag and raising Thumbnail lets bindings read the property
            // again.
            _thumbnailPending = false;
            RaisePropertyChanged(nameof(Thumbnail));
        }

        public string Tooltip
        {
            get { return _tooltip; }
        }

        /// <summary>
        /// Texure of slab preview, created or uploaded when asked for it
        /// </summary>
        public LargeTexture2 SlabTexture
        {
            get
            {
                if (_device == null || _slabImage == null)
                    return null;
                // The first read constructs a LargeTexture2 from the device and image; later reads reuse it.
                if (_slabTexture == null)
                    _slabTexture = new LargeTexture2(_device, _slabImage);
                return _slabTexture;
            }
        }

        public LargeTexture2 SlabMarkupTexture
        {
            get
            {
                if (_device == null || _slabMarkupImage == null)
                    return null;
                if (_slabMarkupTexture == null)
                    _slabMarkupTexture = new LargeTexture2(_device, _slabMarkupImage);
                return _slabMarkupTexture;
            }
        }

        /// <summary>
        /// Repeat calls do nothing. The slab handler is detached only on the disposing path, and
        /// only when Slab is not null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing && Slab != null)
                Slab.PropertyChanged -= Slab_PropertyChanged;

            if (disposing)
            {
                _slabTexture?.Dispose();
                _slabMarkupTexture?.Dispose();
                _slabTexture = null;
                _slabMarkupTexture = null;
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
