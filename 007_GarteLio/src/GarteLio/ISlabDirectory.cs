/*
 * A slab store at a Location. It loads, counts, finds, saves and deletes slabs by Guid. It can
 * filter slabs with slabtribute queries plus SQL text and an order, and it sums or averages a
 * slabtribute or counts its distinct values. Events report initializing, changes, additions,
 * removals, renames and slabtribute updates.
 */
using System;
using System.Collections.Generic;
using GarteLio.GallevanDatabase;

namespace GarteLio
{
    public interface ISlabDirectory
    {
        List<Slab> Slabs { get; }
        string Location { get; set; }
       
        void LoadSlabs();
        int GetSlabCount();
        Slab FindSlab(Guid guid);
        bool SaveSlab(Slab slab, bool forceDigitalSlabAuthorization);
        bool DeleteSlab(Guid guid);
        List<Slab> GetFilteredSlabs(List<SlabtributeQuery> filters, string sqlQuery, string order, bool ascending);
        void UnloadSlabs();
        bool UpdateSlabSlabtributes(Slab activeStock);
        void ClearSlabList();
        /// <summary>
        /// The filter list is optional and defaults to null.
        /// </summary>
        double GetTotal(string slabtribute, List<SlabtributeQuery> filterData = null);
        double GetAverage(string slabtribute, List<SlabtributeQuery> filterData = null);
        Dictionary<string, int> GetDistinctCounts(string slabtribute, List<SlabtributeQuery> filterData = null);
        bool ReadOnly();

        event SlabDirectoryHandlers.DirectoryInitializeHandler DirectoryInitialize;
        event SlabDirectoryHandlers.ChangedHandler Changed;
        event SlabDirectoryHandlers.AddedHandler Added;
        event SlabDirectoryHandlers.RemovedHandler Removed;
        event SlabDirectoryHandlers.RenamedHandler Renamed;
        event SlabDirectoryHandlers.OnSlabtributesUpdated SlabtributesUpdated;
    }
}
