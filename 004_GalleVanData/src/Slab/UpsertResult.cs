/*
 * Holds the slab's Guid from an upsert and whether the upsert inserted.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace GalleVan.Data.Slab
{
    public readonly record struct UpsertResult(Guid SlabId, bool WasInsert);
}
