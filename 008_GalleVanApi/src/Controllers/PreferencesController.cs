/*
 * Exposes a string key/value preference store over REST: read one key, read all, write one, delete
 * one. Each action forwards its key and cancellation token straight to the preference service and
 * adds no validation of its own.
 */
using Microsoft.AspNetCore.Mvc;
using GalleVan.Data.UserPreferences;

namespace GalleVan.Api.Controllers;

/// <summary>
/// Controller for user preferences.
/// </summary>
[ApiController]
[Route("api/preferences")]
public class PreferencesController : ControllerBase
{
    private readonly IUserPreferencesService _prefs;

    public PreferencesController(IUserPreferencesService prefs)
    {
        _prefs = prefs;
    }

    /// <summary>
    /// Gets a preference value.
    /// </summary>
    [HttpGet("{key}")]
    public async Task<IActionResult> Get(string key, CancellationToken ct)
    {
        var value = await _prefs.GetAsync(key, ct);
        // A missing key gives 404; a found value is returned with its key, e.g.
        // {"key":"theme","value":"dark"}.
        if (value == null)
            return NotFound();
        
        return Ok(new { key, value });
    }

    /// <summary>
    /// Sets a preference value.
    /// </summary>
    [HttpPut("{key}")]
    public async Task<IActionResult> Set(
        string key, 
        [FromBody] string value,
        CancellationToken ct)
    {
        // The value is bound from a JSON string body such as "dark" in quotes; success returns 200
        // with no body.
        await _prefs.SetAsync(key, value, ct);
        return Ok();
    }

    /// <summary>
    /// Gets all preferences.
    /// </summary>
    [HttpGet]
    public async Task<ActionResult<Dictionary<string, string>>> GetAll(CancellationToken ct)
    {
        var all = await _prefs.GetAllAsync(ct);
        return Ok(all);
    }

    /// <summary>
    /// Deletes a preference.
    /// </summary>
    [HttpDelete("{key}")]
    public async Task<IActionResult> Delete(string key, CancellationToken ct)
    {
        // The response is 200 whether or not the key existed, unless the service throws.
        await _prefs.DeleteAsync(key, ct);
        return Ok();
    }
}
