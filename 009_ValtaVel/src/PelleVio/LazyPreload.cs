using System;
using System.Threading.Tasks;

namespace PelleVio
{
    /// <summary>
    /// A value that starts loading in the background as soon as it is created; Value waits for the
    /// load. After Clear the value is loaded again when next asked for.
    /// </summary>
    public class LazyPreload<T>
    {
        private readonly Func<T> loader;
        private Task<T> load;

        public LazyPreload(Func<T> loader)
        {
            this.loader = loader;
            load = Task.Run(loader);
        }

        /// <summary>
        /// Without preload the value is loaded only when first asked for.
        /// </summary>
        public LazyPreload(Func<T> loader, bool preload)
        {
            this.loader = loader;
            if (preload)
            {
                load = Task.Run(loader);
            }
        }

        public T Value
        {
            get
            {
                if (load == null)
                {
                    load = Task.Run(loader);
                }
                return load.Result;
            }
        }

        public void Clear()
        {
            load = null;
        }

        /// <summary>
        /// The value, or a value given in place of the load.
        /// </summary>
        public T Bitmap
        {
            get { return Value; }
            set { load = Task.FromResult(value); }
        }

        /// <summary>
        /// Whether the value has been loaded.
        /// </summary>
        public bool IsPreloaded => load != null && load.IsCompleted;

        /// <summary>
        /// Disposes a loaded value and forgets it.
        /// </summary>
        public void Dispose()
        {
            if (IsPreloaded && load.Status == TaskStatus.RanToCompletion)
            {
                (load.Result as IDisposable)?.Dispose();
            }
            Clear();
        }
    }
}
