using Microsoft.AspNetCore.Mvc;
using GalleVan.Api.Models;
using GalleVan.Data.Slab;

namespace GalleVan.Api.Controllers;

/// <summary>
/// Slab query, write, and related endpoints.
/// </summary>
[ApiController]
[Route("api/slabs")]
public class SlabsController : ControllerBase
{
    private readonly ISlabService _slabService;

    public SlabsController(ISlabService slabService)
    {
        _slabService = slabService;
    }

    /// <summary>
    /// Get a slab by id with all dynamic properties (e.g. for modal header).
    /// </summary>
    [HttpGet("{slabId:guid}")]
    public async Task<IActionResult> GetById(
        Guid slabId,
        [FromQuery] string view = "dbo.Slabs",
        CancellationToken ct = default)
    {
        // View defaults to dbo.Slabs, and the same default applies to every endpoint in this
        // controller.
        var slab = await _slabService.GetSlabByIdAsync(slabId, view, ct);
        // A missing slab yields 404 rather than an empty property set.
        if (slab is null)
            return NotFound();
        // Only the dynamic property dictionary is returned, not the slab wrapper.
        return Ok(slab.AllProperties);
    }

    /// <summary>
    /// Get a slab by inventory ID with all dynamic properties. Useful for ?inventoryId= so the map can display the slab even when it is not in the current table result set.
    /// </summary>
    [HttpGet("by-inventory/{inventoryId}")]
    public async Task<IActionResult> GetByInventoryId(
        string inventoryId,
        [FromQuery] string view = "dbo.Slabs",
        CancellationToken ct = default)
    {
        // The inventory ID comes from the route as a plain string and goes to the service
        // unchanged.
        var slab = await _slabService.GetSlabByInventoryIdAsync(inventoryId, view, ct);
        if (slab is null)
            return NotFound();
        return Ok(slab.AllProperties);
    }

    /// <summary>
    /// Fuzzy search by InventoryID only (containment/typo tolerance). 
    /// Use for autocomplete; ranking (exact first) is handled client-side in Blazor.
    /// </summary>
    [HttpGet("search")]
    public async Task<ActionResult<IReadOnlyList<Dictionary<string, object>>>> Search(
        [FromQuery] string q,
        [FromQuery] string view = "dbo.Slabs",
        [FromQuery] int max = 10,
        CancellationToken ct = default)
    {
        // An empty or whitespace-only query is rejected before any lookup, so the service never
        // receives a blank search term.
        if (string.IsNullOrWhiteSpace(q))
            return BadRequest(new { error = "Search query 'q' is required" });

        var results = await _slabService.SearchSlabsByInventoryIdAsync(q, view, max, ct);
        
        // Return just the dynamic properties for autocomplete display
        var slabs = results.Select(r => r.AllProperties);
        return Ok(slabs);
    }

    /// <summary>
    /// Query slabs with filtering, sorting, and pagination.
    /// Supports generic property: condition terms in Filter and RankingTerms/RankingFields for relevance ordering.
    /// </summary>
    /// <param name="request">Query request (filter, sortBy, skip, take, rankingTerms, rankingFields).</param>
    /// <param name="view">Optional view name; when omitted, uses dbo.Slabs.</param>
    [HttpPost("query")]
    public async Task<ActionResult<SlabQueryResponse>> Query(
        [FromBody] SlabQueryRequest request,
        [FromQuery] string view = "dbo.Slabs",
        CancellationToken ct = default)
    {
        var query = new SlabQuery
        {
            Filter = request.Filter,
            SortBy = request.SortBy,
            Limit = request.Take,
            Offset = request.Skip,
            Ranking = request.RankingTerms is { Count: > 0 }
                ? new SearchRanking(
                    request.RankingTerms,
                    request.RankingFields is { Count: > 0 } ? request.RankingFields : new List<string> { "InventoryID", "Name", "Material" })
                : null
        };

        var result = await _slabService.QuerySlabsAsync(query, view, ct);

        return Ok(new SlabQueryResponse
        {
            Data = result.Data.Select(r => new Dictionary<string, object>(r.AllProperties)).ToList(),
            Total = result.Total
        });
    }

    /// <summary>
    /// Create a new slab.
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> Create(
        [FromBody] Dictionary<string, object?> properties,
        [FromQuery] string view = "dbo.Slabs",
        CancellationToken ct = default)
    {
        var request = new SlabWriteRequest { Properties = properties };
        // The body is passed through as-is; any key checks or type conversion happen in the
        // service, whose failures come back as 400.
        var result = await _slabService.CreateSlabAsync(request, view, ct);

        if (!result.Success)
            return BadRequest(new { error = result.Error });

        // The Location header points at GetById with the new id, and the same id is also returned
        // in the body.
        return CreatedAtAction(nameof(GetById), new { slabId = result.Value }, new { slabId = result.Value });
    }

    /// <summary>
    /// Update an existing slab.
    /// </summary>
    [HttpPut("{slabId:guid}")]
    public async Task<IActionResult> Update(
        Guid slabId,
        [FromBody] Dictionary<string, object?> properties,
        [FromQuery] string view = "dbo.Slabs",
        CancellationToken ct = default)
    {
        var request = new SlabWriteRequest { Properties = properties };
        var result = await _slabService.UpdateSlabAsync(slabId, request, view, ct);

        // Service failures map to 400 with the error text, not 404, even when the slab does not
        // exist.
        return result.Success ? Ok() : BadRequest(new { error = result.Error });
    }

    /// <summary>
    /// Delete a slab.
    /// </summary>
    [HttpDelete("{slabId:guid}")]
    public async Task<IActionResult> Delete(
        Guid slabId,
        [FromQuery] string view = "dbo.Slabs",
        CancellationToken ct = default)
    {
        var result = await _slabService.DeleteSlabAsync(slabId, view, ct);
        return result.Success ? Ok() : BadRequest(new { error = result.Error });
    }

    /// <summary>
    /// Archive a slab (mark as archived without deleting).
    /// </summary>
    [HttpPost("{slabId:guid}/archive")]
    public async Task<IActionResult> Archive(
        Guid slabId,
        [FromQuery] string view = "dbo.Slabs",
        CancellationToken ct = default)
    {
        var result = await _slabService.ArchiveSlabAsync(slabId, view, ct);
        // Archiving goes through its own service call, separate from Delete, and reports failure
        // the same way.
        return result.Success ? Ok() : BadRequest(new { error = result.Error });
    }

}
