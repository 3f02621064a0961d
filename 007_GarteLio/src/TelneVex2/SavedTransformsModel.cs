namespace TelneVex2
{
    using TelneVex;
    using Prism.Mvvm;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public partial class SavedTransformsModel : BindableBase
    {
        /// <summary>
        /// Text placed between parts when transform data is written out as a string.
        /// </summary>
        public const string SeparatorCharacter = "-";
        private List<TransformData> layoutOffsets;
        private List<TransformData> previewTransforms;
        private TransformHandler onTransform;
        private int selectedOffsetIndex;
        private int selectedTransformIndex;
        private TransformData selectedOffset;
        private TransformData selectedTransform;

        /// <summary>
        /// Replacing the list raises PropertyChanged. Adding to or removing from the existing list
        /// raises nothing.
        /// </summary>
        public List<TransformData> LayoutOffsets
        {
            get { return layoutOffsets; }
            set { SetProperty(ref layoutOffsets, value); }
        }

        public List<TransformData> PreviewTransforms
        {
            get { return previewTransforms; }
            set { SetProperty(ref previewTransforms, value); }
        }

        /// <summary>
        /// Passes a chosen transform on to OnTransform; flag is true for a preview (3D) transform.
        /// </summary>
        private void HandleTransform(object sender, TransformData transform, bool flag)
        {
            onTransform?.Invoke(sender, transform, flag);
        }

        /// <summary>
        /// The saved transforms the preview is keyed to: this model's.
        /// </summary>
        [JsonIgnore]
        public SavedTransformsModel Key => this;

        /// <summary>
        /// A copy of the preview transforms, the preview's offsets.
        /// </summary>
        public List<TransformData> GetOffsetTransforms()
        {
            return new List<TransformData>(PreviewTransforms ?? new List<TransformData>());
        }

        public SavedTransformsModel()
        {
            Initialize();
        }

        /// <summary>
        /// Builds the model from previously saved text rather than from defaults.
        /// </summary>
        public SavedTransformsModel(string savedData)
        {
            Initialize();
            LoadSavedData(savedData);
        }

        /// <summary>
        /// The defaults: one empty layout offset, selected, and no preview transform.
        /// </summary>
        private void Initialize()
        {
            LayoutOffsets = new List<TransformData> { new TransformData { TransformName = string.Empty } };
            PreviewTransforms = new List<TransformData>();
            selectedOffsetIndex = 0;
            selectedTransformIndex = -1;
            UpdateSelection();
        }

        /// <summary>
        /// The saved text is this model as JSON; its lists replace the defaults. Empty text keeps them.
        /// </summary>
        private void LoadSavedData(string data)
        {
            if (string.IsNullOrEmpty(data))
                return;
            JsonConvert.PopulateObject(data, this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
            UpdateSelection();
        }

        /// <summary>
        /// The selected offset and transform follow their indexes (null when out of range), and a
        /// newly selected one is passed to OnTransform.
        /// </summary>
        private void UpdateSelection()
        {
            TransformData offset = layoutOffsets != null && selectedOffsetIndex >= 0 && selectedOffsetIndex < layoutOffsets.Count ? layoutOffsets[selectedOffsetIndex] : null;
            TransformData transform = previewTransforms != null && selectedTransformIndex >= 0 && selectedTransformIndex < previewTransforms.Count ? previewTransforms[selectedTransformIndex] : null;
            if (offset != selectedOffset)
            {
                SelectedOffset = offset;
                if (offset != null)
                    HandleTransform(this, offset, false);
            }
            if (transform != selectedTransform)
            {
                SelectedTransform = transform;
                if (transform != null)
                    HandleTransform(this, transform, true);
            }
        }

        /// <summary>
        /// SetProperty raises PropertyChanged only when the new index differs from the stored one.
        /// </summary>
        public int SelectedOffsetIndex
        {
            get { return selectedOffsetIndex; }
            set
            {
                if (SetProperty(ref selectedOffsetIndex, value))
                    UpdateSelection();
            }
        }

        /// <summary>
        /// The preview selection is excluded from JSON, so it is not restored from saved data,
        /// while the offset selection is.
        /// </summary>
        [JsonIgnore]
        public int SelectedTransformIndex
        {
            get { return selectedTransformIndex; }
            set
            {
                if (SetProperty(ref selectedTransformIndex, value))
                    UpdateSelection();
            }
        }

        public TransformData SelectedOffset
        {
            get { return selectedOffset; }
            set { SetProperty(ref selectedOffset, value); }
        }

        /// <summary>
        /// Excluded from JSON, like SelectedTransformIndex, so the preview choice exists only for
        /// the running session.
        /// </summary>
        [JsonIgnore]
        public TransformData SelectedTransform
        {
            get { return selectedTransform; }
            set { SetProperty(ref selectedTransform, value); }
        }

        /// <summary>
        /// Explicit accessors keep the delegate private, so only this class can raise the event.
        /// </summary>
        public event TransformHandler OnTransform
        {
            add { onTransform += value; }
            remove { onTransform -= value; }
        }
    }
}
