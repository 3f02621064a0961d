using System.Data;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Bunit;
using GalleVan.Api.Controllers;
using GalleVan.Api.Models;
using GalleVan.Data.Infrastructure;
using GalleVan.Data.Slab;
using GalleVan.SlabManager.Layout;
using GalleVan.SlabManager.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace Web.Tests.Api;

/// <summary>
/// The API started by its own Program on a connections.json without a current profile: how it
/// reads JSON bodies and answers for its missing configuration; and the Slab Manager's side.
/// </summary>
public class ApiBodyAndConfigurationTests : IDisposable
{
    private static readonly SlabSqlBuilder Builder = new(
        [
            new SlabPropertyDefinition { Name = "Length", Type = SlabPropertyType.Numeric },
            new SlabPropertyDefinition { Name = "Material", Type = SlabPropertyType.Choice },
        ],
        ["dbo.Slabs"]);

    private readonly WebApplicationFactory<ConnectionController> _api = new WebApplicationFactory<ConnectionController>()
        .WithWebHostBuilder(b => b.UseSetting("ConnectionsFile", Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.json")));

    public void Dispose() => _api.Dispose();

    private JsonSerializerOptions BodyJson =>
        _api.Services.GetRequiredService<IOptions<Microsoft.AspNetCore.Mvc.JsonOptions>>().Value.JsonSerializerOptions;

    [Fact]
    public void A_posted_slab_reaches_the_insert_with_a_guid_id_and_typed_values()
    {
        var id = Guid.NewGuid();
        var body = JsonSerializer.Deserialize<Dictionary<string, object?>>($$"""{"SlabID":"{{id}}","Length":120,"Material":"Granite","Note":null}""", BodyJson)!;

        var (sql, parameters, slabId) = Builder.BuildInsert("dbo.Slabs", new SlabWriteRequest { Properties = body });

        Assert.Equal(id, slabId);
        Assert.Equal("INSERT INTO [dbo].[Slabs] ([SlabID], [Length], [Material], [Note]) VALUES (@p0, @p1, @p2, @p3)", sql);
        Assert.Equal([id, 120.0, "Granite", DBNull.Value], parameters.Select(p => p.Value));
    }

    [Fact]
    public void A_json_integer_reaches_the_update_as_an_exact_integer()
    {
        var body = JsonSerializer.Deserialize<Dictionary<string, object?>>("""{"AuthenticDigitalSlab":9007199254740993}""", BodyJson)!;

        var (_, parameters) = Builder.BuildUpdate("dbo.Slabs", Guid.NewGuid(), new SlabWriteRequest { Properties = body });

        Assert.Equal((SqlDbType.BigInt, (object)9007199254740993L), (parameters[0].SqlDbType, parameters[0].Value));
    }

    [Fact]
    public void An_in_filter_with_a_json_array_becomes_an_in_list()
    {
        var request = JsonSerializer.Deserialize<SlabQueryRequest>(
            """{"Filter":{"Clauses":[{"Column":"Material","Operator":"In","Value":["Granite","Marble"]}]}}""", BodyJson)!;

        var (sql, parameters) = Builder.BuildCount("dbo.Slabs", new SlabQuery { Filter = request.Filter! });

        Assert.Equal("SELECT COUNT(*) FROM [dbo].[Slabs] WHERE [Material] IN (@p0, @p1)", sql);
        Assert.Equal(["Granite", "Marble"], parameters.Select(p => p.Value));
    }

    [Fact]
    public async Task Unconfigured_the_status_route_answers_that_it_is_not_configured()
    {
        using var http = _api.CreateClient();
        var response = await http.GetAsync("api/connection/status");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("""{"isConfigured":false,"server":null,"database":null,"storageConfigured":false}""",
            (await response.Content.ReadFromJsonAsync<JsonElement>()).GetRawText());
    }

    [Fact]
    public async Task The_slab_manager_reads_the_configured_flag_under_the_apis_name()
    {
        var connections = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.json");
        var profile = new ConnectionProfile { Name = "Local", Server = "127.0.0.1", Instance = "", Database = "GalleVan" };
        var store = new ConnectionProfileManager(connections);
        store.SaveProfile(profile);
        store.SetCurrentProfile(profile.Id);
        using var api = new WebApplicationFactory<ConnectionController>().WithWebHostBuilder(b => b.UseSetting("ConnectionsFile", connections));

        var status = await new SlabApiClient(api.CreateClient()).GetConnectionStatusAsync();

        Assert.Equal((true, "127.0.0.1", "GalleVan"), (status!.IsConfigured, status.Server, status.Database));
        File.Delete(connections);
    }

    [Fact]
    public void Without_a_config_folder_the_connections_file_goes_under_home_config()
    {
        var home = Directory.CreateTempSubdirectory("home").FullName;
        var (oldHome, oldXdg) = (Environment.GetEnvironmentVariable("HOME"), Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"));
        try
        {
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            new ConnectionProfileManager().SaveProfile(new ConnectionProfile { Name = "Local" });
            Assert.True(File.Exists(Path.Combine(home, ".config", "GalleVan", "connections.json")));
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOME", oldHome);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldXdg);
            Directory.Delete(home, true);
        }
    }

    [Fact]
    public void Picker_mode_hides_the_top_bar_on_the_first_render()
    {
        using var bunit = new BunitContext();
        bunit.Services.AddScoped<PickerModeService>();
        bunit.Services.GetRequiredService<NavigationManager>().NavigateTo("/?mode=picker&view=dbo.Slabs");

        var layout = bunit.Render<MainLayout>(p => p.Add(l => l.Body, (RenderFragment)(b => b.AddContent(0, "grid"))));

        Assert.Empty(layout.FindAll(".top-bar"));
        Assert.Equal("dbo.Slabs", bunit.Services.GetRequiredService<PickerModeService>().ForcedView);
    }
}
