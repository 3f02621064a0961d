using System;
using System.ComponentModel;

namespace GarteLio
{
    /// <summary>
    /// The events an ISlabDirectory raises as its slabs change.
    /// </summary>
    public static class SlabDirectoryHandlers
    {
        public delegate void DirectoryInitializeHandler(object sender, EventArgs e);
        public delegate void ChangedHandler(object sender, PropertyChangedEventArgs e);
        public delegate void AddedHandler(object sender, Slab slab);
        public delegate void RemovedHandler(object sender, Slab slab);
        public delegate void RenamedHandler(object sender, Slab slab, string oldPath);
        public delegate void OnSlabtributesUpdated(object sender, EventArgs e);
    }
}
