using Microsoft.AspNetCore.Mvc;
using GalleVan.Data.Slab;

namespace GalleVan.Api.Controllers;

/// <summary>
/// Schema API: returns property definitions from SlabProperty_def so the app
/// can build columns and grids dynamically.
/// </summary>
[ApiController]
[Route("api/schema")]
public class SchemaController : ControllerBase
{
    private readonly ISlabService _slabService;

    public SchemaController(ISlabService slabService)
    {
        _slabService = slabService;
    }

    /// <summary>
    /// Gets all SlabProperty definitions (Key, Name, DataType, Ordinal).
    /// </summary>
    [HttpGet("properties")]
    public async Task<ActionResult<IReadOnlyList<SlabPropertyDefinition>>> GetProperties(CancellationToken ct)
    {
        var list = await _slabService.GetPropertyDefinitionsAsync(ct);
        return Ok(list);
    }

    /// <summary>
    /// Gets all available views (for data source selection).
    /// </summary>
    [HttpGet("views")]
    public async Task<ActionResult<IReadOnlyList<string>>> GetViews(CancellationToken ct)
    {
        // Returns view names that can be passed as the view argument on the slab and schema
        // endpoints.
        var views = await _slabService.GetAvailableViewsAsync(ct);
        return Ok(views);
    }

    /// <summary>
    /// Gets the schema (property definitions) for a specific view.
    /// </summary>
    [HttpGet("views/{view}/properties")]
    public async Task<ActionResult<IReadOnlyList<SlabPropertyDefinition>>> GetViewProperties(
        string view,
        CancellationToken ct)
    {
        // The view name is passed to the service as given, with no check here.
        var list = await _slabService.GetVisiblePropertiesForViewAsync(view, ct);
        return Ok(list);
    }

    /// <summary>
    /// Gets all properties for a view including expanded choice children
    /// (e.g. "Grade" expands to Grade/Type, Grade/Body, Grade/Ptnr).
    /// Use this for table settings so all columns are available.
    /// </summary>
    [HttpGet("views/{view}/properties/expanded")]
    public async Task<ActionResult<IReadOnlyList<SlabPropertyDefinition>>> GetExpandedViewProperties(
        string view,
        CancellationToken ct)
    {
        // Unlike GetViewProperties, this list also holds the expanded choice children, such as
        // Grade/Type, so table settings can offer every column.
        var list = await _slabService.GetExpandedPropertiesForViewAsync(view, ct);
        return Ok(list);
    }

    /// <summary>
    /// Get choices (tree) for a choice property.
    /// </summary>
    /// <param name="defId">SlabProperty_def.ID (GUID) of a choice property.</param>
    /// <param name="parentChoiceId">Optional parent choice to browse children.</param>
    [HttpGet("properties/{defId:guid}/choices")]
    public async Task<ActionResult<IReadOnlyList<SlabChoiceOption>>> GetChoices(
        Guid defId,
        [FromQuery] Guid? parentChoiceId,
        CancellationToken ct)
    {
        // A null parentChoiceId asks the service for the top-level choices; a value returns that
        // choice's direct children.
        var choices = await _slabService.GetChoicesForPropertyAsync(defId, parentChoiceId, ct);
        return Ok(choices);
    }

    /// <summary>
    /// Get all root-to-leaf paths of choices (e.g. Grade/Type/Flawless) for a choice property.
    /// Used by the link dialog to show structured paths.
    /// </summary>
    [HttpGet("properties/{defId:guid}/choices/paths")]
    public async Task<ActionResult<IReadOnlyList<SlabChoicePath>>> GetChoicePaths(
        Guid defId,
        CancellationToken ct)
    {
        // Returns full root-to-leaf paths, such as Grade/Type/Flawless, instead of one level of
        // the tree.
        var paths = await _slabService.GetAllChoicePathsAsync(defId, ct);
        return Ok(paths);
    }

    /// <summary>
    /// Create a new choice under the specified parent (or at root if ParentChoiceId is null).
    /// </summary>
    [HttpPost("properties/{defId:guid}/choices")]
    public async Task<IActionResult> CreateChoice(
        Guid defId,
        [FromBody] CreateChoiceRequest request,
        CancellationToken ct)
    {
        // Value, ParentChoiceId and Ordinal pass straight through; a null parent creates a root
        // choice, and a null Ordinal leaves placement to the service.
        var result = await _slabService.CreateChoiceAsync(defId, request.Value, request.ParentChoiceId, request.Ordinal, ct);
        if (!result.Success)
            return BadRequest(new { error = result.Error });
        // On success the body carries only the new choice's id.
        return Ok(new { id = result.Value });
    }

    /// <summary>
    /// Rename a choice by ID; server updates all corresponding property values.
    /// </summary>
    [HttpPut("choices/{choiceId:guid}")]
    public async Task<IActionResult> RenameChoice(
        Guid choiceId,
        [FromBody] RenameChoiceRequest request,
        CancellationToken ct)
    {
        // Renaming goes by choice id, and the server updates the property values that hold this
        // choice.
        var result = await _slabService.RenameChoiceAsync(choiceId, request.Value, ct);
        return result.Success ? Ok() : BadRequest(new { error = result.Error });
    }

    /// <summary>
    /// Delete a choice by ID; if it has children they are deleted first.
    /// </summary>
    [HttpDelete("choices/{choiceId:guid}")]
    public async Task<IActionResult> DeleteChoice(Guid choiceId, CancellationToken ct)
    {
        // Deletion goes through the with-children call, so children are removed before the choice
        // itself.
        var result = await _slabService.DeleteChoiceWithChildrenAsync(choiceId, ct);
        return result.Success ? Ok() : BadRequest(new { error = result.Error });
    }
}

/// <summary>
/// Request for creating a new choice.
/// </summary>
public record CreateChoiceRequest(string Value, Guid? ParentChoiceId = null, int? Ordinal = null);

/// <summary>
/// Request for renaming a choice.
/// </summary>
public record RenameChoiceRequest(string Value);
