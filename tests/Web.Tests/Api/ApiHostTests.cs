using System.Net.Http.Json;
using System.Text.Json;
using GalleVan.Api.Controllers;
using GalleVan.Api.Models;
using GalleVan.Data.Entities;
using GalleVan.Data.Infrastructure;
using GalleVan.Data.Image;
using GalleVan.Data.Slab;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace Web.Tests.Api;

/// <summary>
/// The API started by its own Program, in memory (no listener), on a connections.json whose
/// current profile names a database on this machine and the test's slab folder.
/// </summary>
public class ApiHostTests : IClassFixture<SlabImageFolder>
{
    private readonly SlabImageFolder _folder;

    public ApiHostTests(SlabImageFolder folder) => _folder = folder;

    [Fact]
    public async Task Program_wires_the_current_profile_services_and_string_enums()
    {
        var connections = Path.Combine(_folder.Root, "connections.json");
        var profileId = Guid.NewGuid();
        File.WriteAllText(connections, JsonSerializer.Serialize(new
        {
            currentProfileId = profileId,
            profiles = new[]
            {
                new { id = profileId, name = "Test", server = "127.0.0.1", instance = "", database = "GalleVan",
                      username = "sa", encryptedPassword = "c2VjcmV0", dataPath = _folder.Root },
            },
        }));
        using var factory = new WebApplicationFactory<ConnectionController>()
            .WithWebHostBuilder(b => b.UseSetting("ConnectionsFile", connections));
        using var client = factory.CreateClient();

        var status = await client.GetFromJsonAsync<JsonElement>("api/connection/status");
        Assert.Equal("""{"isConfigured":true,"server":"127.0.0.1","database":"GalleVan","storageConfigured":true}""", status.GetRawText());
        var manager = factory.Services.GetRequiredService<ConnectionManager>();
        Assert.Contains("Password=secret", manager.ConnectionString);
        using (var context = manager.CreateContext())
            Assert.NotNull(context.Model.FindEntityType(typeof(SlabtributeViewVisibility))!.FindPrimaryKey());

        var thumbnail = await client.GetAsync($"api/slabs/{_folder.SlabId}/images/thumbnail");
        Assert.Equal("image/png", thumbnail.Content.Headers.ContentType!.MediaType);
        Assert.Equal(_folder.Read(SlabImageNames.Thumbnail), await thumbnail.Content.ReadAsByteArrayAsync());

        var json = factory.Services.GetRequiredService<IOptions<Microsoft.AspNetCore.Mvc.JsonOptions>>().Value.JsonSerializerOptions;
        var request = JsonSerializer.Deserialize<SlabQueryRequest>("""{"Filter":{"Logic":"Or","Clauses":[{"Column":"Name","Operator":"StartsWith","Value":"A"}]}}""", json)!;
        Assert.Equal((FilterLogic.Or, FilterOperator.StartsWith), (request.Filter!.Logic, request.Filter.Clauses![0].Operator));
        Assert.Equal("\"Choice\"", JsonSerializer.Serialize(SlabPropertyType.Choice, json));
    }
}
