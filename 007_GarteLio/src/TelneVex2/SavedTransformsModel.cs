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

        private void HandleTransform(object sender, TransformData transform, bool flag)
        {
        }

        public SavedTransformsModel()
        {
        }

        /// <summary>
        /// Builds the model from previously saved text rather than from defaults.
        /// </summary>
        public SavedTransformsModel(string savedData)
        {
        }

        private void Initialize()
        {
        }

        private void LoadSavedData(string data)
        {
        }

        private void UpdateSelection()
        {
        }

        /// <summary>
        /// SetProperty raises PropertyChanged only when the new index differs from the stored one.
        /// </summary>
        public int SelectedOffsetIndex
        {
            get { return selectedOffsetIndex; }
            set { SetProperty(ref selectedOffsetIndex, value); }
        }

        /// <summary>
        /// The preview selection is excluded from JSON, so it is not restored from saved data,
        /// while the offset selection is.
        /// </summary>
        [JsonIgnore]
        public int SelectedTransformIndex
        {
            get { return selectedTransformIndex; }
            set { SetProperty(ref selectedTransformIndex, value); }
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
