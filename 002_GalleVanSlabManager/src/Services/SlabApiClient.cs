using System.Net.Http.Json;
using System.Text.Json;
using GalleVan.SlabManager.Models;

namespace GalleVan.SlabManager.Services;

/// <summary>
/// Typed HTTP client for the SlabManager REST API.
/// </summary>
public class SlabApiClient
{
    private readonly HttpClient _http;

    /// <summary>
    /// A null naming policy keeps C# property names as they are, and case-insensitive reading still
    /// accepts camelCase responses.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        PropertyNamingPolicy = null,
        PropertyNameCaseInsensitive = true
    };

    public SlabApiClient(HttpClient http) => _http = http;

    public async Task<List<PropertyDefinitionDto>> GetPropertiesAsync()
    {
        // A JSON null body becomes an empty list, so callers never receive null from the list
        // methods.
        return await GetJsonAsync<List<PropertyDefinitionDto>>("api/schema/properties")
               ?? new List<PropertyDefinitionDto>();
    }

    /// <summary>Get database views from the target database.</summary>
    public async Task<List<string>> GetViewsAsync()
    {
        return await GetJsonAsync<List<string>>("api/schema/views")
               ?? new List<string>();
    }

    /// <summary>Get properties available in a specific SQL view.</summary>
    public async Task<List<PropertyDefinitionDto>> GetViewPropertiesAsync(string view)
    {
        return await GetJsonAsync<List<PropertyDefinitionDto>>($"api/schema/views/{Uri.EscapeDataString(view)}/properties")
               ?? new List<PropertyDefinitionDto>();
    }

    /// <summary>Get properties with hierarchy levels expanded (e.g. Level 1 → Level 1, 2, 3).</summary>
    public async Task<List<PropertyDefinitionDto>> GetExpandedViewPropertiesAsync(string view)
    {
        return await GetJsonAsync<List<PropertyDefinitionDto>>($"api/schema/views/{Uri.EscapeDataString(view)}/properties/expanded")
               ?? new List<PropertyDefinitionDto>();
    }

    /// <summary>Load choices for a specific property definition, optionally cascaded by parent.</summary>
    public async Task<List<ChoiceOptionDto>> GetChoicesAsync(Guid definitionId, Guid? parentChoiceId = null)
    {
        var url = $"api/schema/properties/{definitionId}/choices";
        // The Guid's default format is used in the query string without escaping, since it holds
        // only hex digits and hyphens.
        if (parentChoiceId.HasValue)
            url += $"?parentChoiceId={parentChoiceId.Value}";
        return await GetJsonAsync<List<ChoiceOptionDto>>(url)
               ?? new List<ChoiceOptionDto>();
    }

    /// <summary>Load full choice paths for hierarchical properties (parent > child combos).</summary>
    public async Task<List<ChoicePathDto>> GetChoicePathsAsync(Guid definitionId)
    {
        return await GetJsonAsync<List<ChoicePathDto>>($"api/schema/properties/{definitionId}/choices/paths")
               ?? new List<ChoicePathDto>();
    }

    // ---- Slabs ----

    /// <summary>Execute a grid query with sorting, filtering, paging.</summary>
    public async Task<SlabQueryResponseDto> QuerySlabsAsync(SlabQueryRequestDto request, string view = "dbo.Slabs")
    {
        // Uses the same JSON options for the body, so request properties are sent with their C#
        // names.
        var response = await _http.PostAsJsonAsync($"api/slabs/query?view={Uri.EscapeDataString(view)}", request, JsonOptions);
        await EnsureJsonSuccessAsync(response);
        return await response.Content.ReadFromJsonAsync<SlabQueryResponseDto>(JsonOptions)
               ?? new SlabQueryResponseDto();
    }

    /// <summary>Get a single slab by ID with virtual properties from the specified view.</summary>
    public async Task<Dictionary<string, object?>?> GetSlabAsync(Guid slabId, string view = "dbo.Slabs")
    {
        var response = await _http.GetAsync($"api/slabs/{slabId}?view={Uri.EscapeDataString(view)}");
        // A 404 means no such slab and returns null instead of throwing; every other failure
        // throws.
        if (response.StatusCode == System.Net.HttpStatusCode.NotFound) return null;
        await EnsureJsonSuccessAsync(response);
        // Values come back as JsonElement boxed in object, not as CLR primitives.
        return await response.Content.ReadFromJsonAsync<Dictionary<string, object?>>(JsonOptions);
    }

    /// <summary>Update virtual properties on a slab.</summary>
    public async Task UpdateSlabAsync(Guid slabId, Dictionary<string, object?> properties, string view = "dbo.Slabs")
    {
        var response = await _http.PutAsJsonAsync($"api/slabs/{slabId}?view={Uri.EscapeDataString(view)}", properties, JsonOptions);
        await EnsureJsonSuccessAsync(response);
    }

    // ---- Images ----

    /// <summary>Get the URL for a slab's thumbnail image.</summary>
    public string GetThumbnailUrl(Guid slabId) => $"api/slabs/{slabId}/images/thumbnail";

    /// <summary>Get the URL for a slab's partial-resolution image.</summary>
    public string GetPartialResUrl(Guid slabId) => $"api/slabs/{slabId}/images/partial-res";

    /// <summary>Get the URL for a slab's full-resolution trimmed image.</summary>
    public string GetFullResUrl(Guid slabId) => $"api/slabs/{slabId}/images/trimmed";

    /// <summary>Get the URL prefix for a slab's JP2 pyramid tiles.</summary>
    public string GetJp2Url(Guid slabId) => $"api/slabs/{slabId}/images/jp2";

    /// <summary>Get image metadata for a slab.</summary>
    public async Task<SlabImageMetadataDto?> GetImageMetadataAsync(Guid slabId)
    {
        var response = await _http.GetAsync($"api/slabs/{slabId}/images/metadata");
        // No metadata is reported as null, which the viewer treats as no JP2.
        if (response.StatusCode == System.Net.HttpStatusCode.NotFound) return null;
        await EnsureJsonSuccessAsync(response);
        return await response.Content.ReadFromJsonAsync<SlabImageMetadataDto>(JsonOptions);
    }

    // ---- Preferences ----

    /// <summary>Get a user preference by key.</summary>
    public async Task<string?> GetPreferenceAsync(string key)
    {
        var response = await _http.GetAsync($"api/preferences/{Uri.EscapeDataString(key)}");
        if (response.StatusCode == System.Net.HttpStatusCode.NotFound) return null;
        await EnsureJsonSuccessAsync(response);
        return (await response.Content.ReadFromJsonAsync<PreferenceDto>(JsonOptions))?.Value;
    }

    /// <summary>Set a user preference.</summary>
    public async Task SetPreferenceAsync(string key, string value)
    {
        // The value is sent as a bare JSON string, not wrapped in a PreferenceDto.
        var response = await _http.PutAsJsonAsync($"api/preferences/{Uri.EscapeDataString(key)}", value, JsonOptions);
        await EnsureJsonSuccessAsync(response);
    }

    // ---- Connection Status ----

    /// <summary>Get database connection status and storage config.</summary>
    public async Task<ConnectionStatusDto?> GetConnectionStatusAsync()
    {
        // Unlike the list methods, this may return null when the body is JSON null.
        return await GetJsonAsync<ConnectionStatusDto>("api/connection/status");
    }

    // ---- Helpers ----

    private async Task<T?> GetJsonAsync<T>(string url)
    {
        var response = await _http.GetAsync(url);
        await EnsureJsonSuccessAsync(response);
        return await response.Content.ReadFromJsonAsync<T>(JsonOptions);
    }

    /// <summary>
    /// Validate HTTP response and throw a meaningful exception for non-JSON errors.
    /// Without this, a 500 returning HTML gets misreported as a JSON parse error.
    /// </summary>
    private static async Task EnsureJsonSuccessAsync(HttpResponseMessage response)
    {
        if (response.IsSuccessStatusCode) return;

        // The body is read only on failure, so successful responses are left for the caller to
        // read.
        var body = await response.Content.ReadAsStringAsync();

        // Try to extract error message from JSON response
        if (body.StartsWith('{'))
        {
            try
            {
                var doc = JsonSerializer.Deserialize<JsonElement>(body);
                // The HttpRequestException thrown here is not caught below because only
                // JsonException is caught. An error property that is not a string makes GetString
                // throw InvalidOperationException instead.
                if (doc.TryGetProperty("error", out var errorProp))
                    throw new HttpRequestException($"API {(int)response.StatusCode}: {errorProp.GetString()}");
            }
            catch (JsonException) { }
        }

        // Non-JSON or unparseable error response
        var preview = body.Length > 200 ? body[..200] + "..." : body;
        throw new HttpRequestException(
            $"API returned {(int)response.StatusCode} {response.StatusCode} for {response.RequestMessage?.RequestUri}: {preview}");
    }
}

public record PreferenceDto(string Key, string Value);

public record ConnectionStatusDto(bool IsConfigured, string? Server, string? Database, bool StorageConfigured);
