/*
 * Code-behind for a network camera setup view bound to a NetworkCameraModel. Assigning Model moves
 * the PropertyChanged subscription from the old model to the new one and makes the new model
 * CameraControl's data context. When the model reports a new AvailableNetworkCameras value, the
 * list behind availableNetworkCamerasList is rebuilt in place. CameraServiceURL passes through to
 * the model field.
 */
using Prism.Commands;
using Prism.Mvvm;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Controls;

namespace GarteLio
{
    public partial class NetworkCameraSetup
    {
        NetworkCameraModel model;

        static bool IsEventAdded = false;

        public NetworkCameraSetup()
        {
            InitializeComponent();
        }

        public NetworkCameraModel Model
        {
            // Reads the control's data context rather than the field, so it returns null when that
            // context is not a NetworkCameraModel.
            get { return CameraControl.DataContext as NetworkCameraModel; }
            set
            {
                if (this.model != null)
                {
                    this.model.PropertyChanged -= Model_PropertyChanged;
                }

                this.model = value;
                CameraControl.DataContext = value;

                if (this.model != null)
                {
                    this.model.PropertyChanged += Model_PropertyChanged;
                }
            }
        }


        void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(model.AvailableNetworkCameras))
            {
                UpdateCameraList(availableNetworkCamerasList.ItemsSource as IList, model.AvailableNetworkCameras);
            }
        }

        /// <summary>
        /// Edits the existing list instead of assigning a new ItemsSource, leaving only the
        /// inactive loaded cameras, in loaded order.
        /// </summary>
        private static void UpdateCameraList(IList networkCameraList, IEnumerable<GalviNia.NetworkCamera> loadedNetworkCameras)
        {
            // Nothing happens when the ItemsSource is not an IList or the model has no camera
            // list.
            if(loadedNetworkCameras == null || networkCameraList == null)
            {
                return;
            }

            if(!IsEventAdded)
            {

                IsEventAdded = true;
            }

            //Cleanup
            IList checkedItems = (networkCameraList as IEnumerable<GalviNia.NetworkCamera>).Where(camera => camera.Active).ToList();
            foreach (GalviNia.NetworkCamera item in checkedItems)
            {
                networkCameraList.Remove(item);
            }

            networkCameraList.Clear();

            // Active cameras are left out: loaded cameras A (active) and B (inactive) leave the
            // list holding just B.
            foreach (GalviNia.NetworkCamera camera in loadedNetworkCameras)
            {
                GalviNia.NetworkCamera item = camera;
                if (item.Active)
                {
                    networkCameraList.Remove(item);
                    continue;
                }

                networkCameraList.Add(item);
            }
        }

        public string CameraServiceURL
        {
            // Without a model, the getter returns null and the setter does nothing.
            get { return this.model?.CameraServiceURL; }
            set
            {
                if (this.model != null)
                {
                    this.model.CameraServiceURL = value;
                }
            }
        }

        private void AvailableNetworkCamerasList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

        }
    }

    
}
