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
    }
}
