using System.Collections.Generic;
using GarteLio;
using Prism.Mvvm;
using static ObveRex.Gnomon;

namespace TelneVex
{
    /// <summary>
    /// The nest of a joint as the movement panel sees it: the saw and its collision state, snapping,
    /// the parts' lock and the slab and part models the 3D view draws (the view is the host: a
    /// refresh raises a change it redraws on).
    /// </summary>
    public class NestViewModel : BindableBase
    {
        private Joint joint;
        private SawParameters sawType = SawParameters.CreateNestSaw();
        private CollisionLevel collisionState;
        private InteractWith gnomonInteraction = InteractWith.None;
        private bool useEnhanced;
        private bool visualizeSeamsEnabled;
        private bool transformLocked;
        private object slabPreset;

        public NestViewModel(Joint joint)
        {
            this.joint = joint;
        }

        /// <summary>
        /// Setting the joint, even the same one, lays the nest's contours out again.
        /// </summary>
        public Joint Joint
        {
            get { return joint; }
            set
            {
                joint = value;
                RaisePropertyChanged(nameof(Joint));
                RefreshPartModels();
            }
        }

        /// <summary>
        /// The joint the slab is measured with: the nest's.
        /// </summary>
        public Joint JointSlab => joint;

        public SawParameters SawType
        {
            get { return sawType; }
            set
            {
                if (SetProperty(ref sawType, value))
                {
                    RaisePropertyChanged(nameof(SawKerf));
                    RaisePropertyChanged(nameof(SawRadius));
                }
            }
        }

        public double SawKerf => sawType?.Kerf ?? 0;

        public double SawRadius => (sawType?.Diameter ?? 0) / 2.0;

        public CollisionLevel CollisionState
        {
            get { return collisionState; }
            set { SetProperty(ref collisionState, value); }
        }

        public InteractWith GnomonInteraction
        {
            get { return gnomonInteraction; }
            set { SetProperty(ref gnomonInteraction, value); }
        }

        /// <summary>
        /// Whether the slabs show their enhanced images.
        /// </summary>
        public bool UseEnhanced
        {
            get { return useEnhanced; }
            set
            {
                if (SetProperty(ref useEnhanced, value))
                    RefreshSlabModels();
            }
        }

        public bool VisualizeSeamsEnabled
        {
            get { return visualizeSeamsEnabled; }
            set { SetProperty(ref visualizeSeamsEnabled, value); }
        }

        /// <summary>
        /// The tag preset the slabs are drawn with; null for none.
        /// </summary>
        public object SlabPreset
        {
            get { return slabPreset; }
            set
            {
                if (SetProperty(ref slabPreset, value))
                    RefreshSlabModels();
            }
        }

        /// <summary>
        /// Whether the parts' transforms are locked.
        /// </summary>
        public bool TransformLocked => transformLocked;

        public void ToggleLockTransform()
        {
            transformLocked = !transformLocked;
            RaisePropertyChanged(nameof(TransformLocked));
        }

        /// <summary>
        /// Snapping is in effect while the joint's snap is valid.
        /// </summary>
        public bool SnapEnabled => joint.SnapValid;

        /// <summary>
        /// Snaps the working part to the base.
        /// </summary>
        public void Snap()
        {
            joint.ApplySnap();
            RaisePropertyChanged(nameof(SnapEnabled));
            RefreshPartModels();
        }

        /// <summary>
        /// The joint's move and turn as the nest's one 2D transform.
        /// </summary>
        public List<TelneVex2.TransformData> Transform2DModel => new List<TelneVex2.TransformData>
        {
            new TelneVex2.TransformData
            {
                X = new GarviZo.Measurement(joint.MoveX.Datum, GarviZo.UnitSelection.Millimeter),
                Y = new GarviZo.Measurement(joint.MoveY.Datum, GarviZo.UnitSelection.Millimeter),
                Z = new GarviZo.Measurement(joint.MoveZ.Datum, GarviZo.UnitSelection.Millimeter),
                RX = new GarviZo.Measurement(joint.RotateX.Datum, GarviZo.UnitSelection.Angle),
                RY = new GarviZo.Measurement(joint.RotateY.Datum, GarviZo.UnitSelection.Angle),
                RZ = new GarviZo.Measurement(joint.RotateZ.Datum, GarviZo.UnitSelection.Angle),
            },
        };

        /// <summary>
        /// The slab textures are made again at the preview's resolution.
        /// </summary>
        public void ClearResolution()
        {
            RefreshSlabModels();
        }

        public void ForceRefreshParts()
        {
            RefreshPartModels();
        }

        public void RefreshSlabModels()
        {
            RaisePropertyChanged("SlabModels");
        }

        public void RefreshPartModels()
        {
            RaisePropertyChanged("PartModels");
        }

        public override string ToString()
        {
            return $"{joint?.Style} joint, saw {sawType?.Name}, {collisionState}";
        }
    }
}
