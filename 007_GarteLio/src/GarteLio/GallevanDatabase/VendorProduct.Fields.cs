using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using System.Threading;
using System.Windows.Threading;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// The field store and thread helpers that VendorProduct.linq.cs reads and writes through.
    /// </summary>
    public partial class VendorProduct
    {
        /// <summary>
        /// The last thumbnail stored through StoreThumbnail.
        /// </summary>
        private Bitmap thumbnail;

        /// <summary>
        /// The dispatcher of the thread that created the product; null when that thread has none.
        /// </summary>
        [NotMapped]
        public Dispatcher Dispatcher { get; } = Dispatcher.FromThread(Thread.CurrentThread);

        [NotMapped]
        public Dictionary<string, object> Slabtributes
        {
            get => GetProperty<Dictionary<string, object>>();
            set => SetProperty(value);
        }

        /// <summary>
        /// The storage path of a property of an owner, written owner.property.
        /// </summary>
        private class StoragePath
        {
            private readonly string property;
            private readonly string owner;

            public StoragePath(string property, string owner)
            {
                this.property = property;
                this.owner = owner;
            }

            public override string ToString() => owner + "." + property;
        }

        public enum ExpandingThumbnailStates
        {
            Stale
        }

        /// <summary>
        /// Stale once the StorageID changed, so the thumbnail is rebuilt from the new file.
        /// </summary>
        [NotMapped]
        public ExpandingThumbnailStates? ThumbnailState { get; set; }

        /// <summary>
        /// The stored value of a field; null when it was never set.
        /// </summary>
        protected object GetPropertyField(string name)
        {
            return Properties.TryGetValue(name, out object value) ? value : null;
        }

        /// <summary>
        /// A loader that reads the field's stored value when called.
        /// </summary>
        protected Func<T> GetPropertyField<T>(string name)
        {
            return () => GetPropertyField(name) is T value ? value : default(T);
        }

        /// <summary>
        /// Stores the field and tells the subscribers that it, and the named dependent property,
        /// changed.
        /// </summary>
        protected void SetPropertyField(string name, object value, string dependentProperty = null)
        {
            CreateOrUpdateProperty(name, value);
            if (dependentProperty != null)
            {
                OnPropertyChanged(dependentProperty);
            }
        }

        /// <summary>
        /// Sets the value through setter, on the product's dispatcher when it has one, so bound
        /// views are told on their own thread.
        /// </summary>
        protected void SetThenNotify<T>(T value, Action<T> setter)
        {
            if (Dispatcher == null)
            {
                setter(value);
            }
            else
            {
                Dispatcher.Invoke(() => setter(value));
            }
        }
    }
}
