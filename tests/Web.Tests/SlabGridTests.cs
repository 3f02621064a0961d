using System.Net;
using System.Text;
using System.Text.Json;
using Bunit;
using GalleVan.SlabManager.Pages;
using GalleVan.SlabManager.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Web.Tests;

/// <summary>The slab grid page against a fake API: the query it posts, the chips it saves, the state it keeps.</summary>
public class SlabGridTests : BunitContext
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);
    private readonly FakeSlabApi _api = new();

    public SlabGridTests()
    {
        Services.AddSingleton(new SlabApiClient(new HttpClient(_api) { BaseAddress = new Uri("http://api.test/") }));
        Services.AddSingleton<SchemaCache>();
        Services.AddSingleton<PickerModeService>();
        Services.AddSingleton<GridStateService>();
        JSInterop.Mode = JSRuntimeMode.Loose;
    }

    [Fact]
    public void Quick_search_terms_and_active_chips_go_into_the_query()
    {
        _api.Preferences["SlabGrid.FilterChips"] = """
            [{"Label":"Granite","IsActive":true,"Filter":{"Clauses":[{"Column":"Material","Operator":"Equals","Value":"Granite"}]}},
             {"Label":"Old","IsActive":false,"Filter":{"Clauses":[{"Column":"Year","Operator":"LessThan","Value":2000}]}}]
            """;
        var page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Single(_api.Queries), Wait);
        // The one active chip is sent alone, unwrapped; no search, no ranking terms.
        Assert.Equal(["Material Equals Granite"], Clauses(_api.Queries[0].GetProperty("Filter")));
        Assert.Equal(JsonValueKind.Null, _api.Queries[0].GetProperty("RankingTerms").ValueKind);

        page.Find(".quick-search input").Input("granite, 36");
        page.WaitForAssertion(() => Assert.Equal(2, _api.Queries.Count), Wait);
        var query = _api.Queries[1];
        Assert.Equal(["granite", "36"], query.GetProperty("RankingTerms").EnumerateArray().Select(t => t.GetString()));
        var filter = query.GetProperty("Filter");
        Assert.Equal("And", filter.GetProperty("Logic").GetString());
        // Each term is ORed across InventoryID, Name and Material, the terms are ORed, and the chip is ANDed.
        var search = filter.GetProperty("Children")[0];
        Assert.Equal("Or", search.GetProperty("Logic").GetString());
        Assert.Equal(["InventoryID Contains granite", "Name Contains granite", "Material Contains granite"], Clauses(search.GetProperty("Children")[0]));
        Assert.Equal(["InventoryID Contains 36", "Name Contains 36", "Material Contains 36"], Clauses(search.GetProperty("Children")[1]));
        Assert.Equal(["Material Equals Granite"], Clauses(filter.GetProperty("Children")[1]));

        // A single term is its own Or group.
        page.Find(".quick-search input").Input("quartz");
        page.WaitForAssertion(() => Assert.Equal(3, _api.Queries.Count), Wait);
        var single = _api.Queries[2].GetProperty("Filter").GetProperty("Children")[0];
        Assert.Equal(["InventoryID Contains quartz", "Name Contains quartz", "Material Contains quartz"], Clauses(single));
    }

    [Fact]
    public void Saved_chips_that_come_in_after_the_first_read_filter_the_grid()
    {
        _api.Preferences["SlabGrid.FilterChips"] = """[{"Label":"Granite","IsActive":true,"Filter":{"Clauses":[{"Column":"Material","Operator":"Equals","Value":"Granite"}]}}]""";
        _api.ChipsDelay = TimeSpan.FromMilliseconds(300);
        var page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Equal(["Material Equals Granite"], Clauses(_api.Queries[^1].GetProperty("Filter"))), Wait);
    }

    [Fact]
    public void Pinning_grid_filters_saves_a_chip_that_takes_over_the_filter()
    {
        var page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Single(_api.Queries), Wait);
        Assert.Empty(page.FindAll(".pin-chip"));

        page.FindAll(".grid-filter-btn")[1].Click();
        page.Find(".grid-filter-menu select").Change("StartsWith");
        page.Find(".grid-filter-menu input").Change("Slab");
        page.Find(".grid-filter-menu button").Click();
        page.WaitForAssertion(() => Assert.Equal(2, _api.Queries.Count), Wait);
        Assert.Equal(["Name StartsWith Slab"], Clauses(_api.Queries[1].GetProperty("Filter")));

        page.Find(".pin-chip").Click();
        var chip = JsonDocument.Parse(_api.Preferences["SlabGrid.FilterChips"]).RootElement[0];
        Assert.Equal("Name starts Slab", chip.GetProperty("Label").GetString());
        Assert.True(chip.GetProperty("IsActive").GetBoolean());
        Assert.Equal(["Name StartsWith Slab"], Clauses(chip.GetProperty("Filter")));
        // The grid filter is cleared: the last query carries the chip's filter alone.
        page.WaitForAssertion(() =>
        {
            Assert.True(_api.Queries.Count >= 3);
            Assert.Equal(["Name StartsWith Slab"], Clauses(_api.Queries[^1].GetProperty("Filter")));
        }, Wait);
        Assert.Empty(page.FindAll(".pin-chip"));
    }

    [Fact]
    public void A_chip_renamed_by_typing_and_enter_keeps_the_typed_name()
    {
        _api.Preferences["SlabGrid.FilterChips"] = """[{"Label":"Granite","IsActive":false,"Filter":{}}]""";
        var page = Render<SlabGrid>();
        page.WaitForAssertion(() => page.Find(".filter-chips .filter-chip").DoubleClick(), Wait);
        // A browser sends the keystrokes as input events, then the Enter key before any change event.
        page.Find(".chip-rename-input").Input("Mine");
        page.Find(".chip-rename-input").KeyDown(new Microsoft.AspNetCore.Components.Web.KeyboardEventArgs { Key = "Enter" });
        Assert.Equal("Mine", JsonDocument.Parse(_api.Preferences["SlabGrid.FilterChips"]).RootElement[0].GetProperty("Label").GetString());
    }

    [Fact]
    public void A_filter_on_a_unit_column_is_sent_in_storage_units()
    {
        var page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Single(_api.Queries), Wait);

        // Length$Actual is stored in metres and shown in inches: 100 in is 2.54 m.
        page.FindAll(".grid-filter-btn")[2].Click();
        page.Find(".grid-filter-menu select").Change("IsGreaterThanOrEqualTo");
        page.Find(".grid-filter-menu input").Change("100");
        page.Find(".grid-filter-menu button").Click();
        page.WaitForAssertion(() => Assert.Equal(2, _api.Queries.Count), Wait);
        var clause = _api.Queries[1].GetProperty("Filter").GetProperty("Clauses")[0];
        Assert.Equal(2.54, clause.GetProperty("Value").GetDouble(), 6);
    }

    [Fact]
    public async Task Grid_state_is_kept_across_navigation_for_its_own_view()
    {
        var state = Services.GetRequiredService<GridStateService>();
        var page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Single(_api.Queries), Wait);
        page.Find(".telerik-grid-pager button:nth-of-type(3)").Click();
        page.WaitForAssertion(() => Assert.Equal(50, _api.Queries[^1].GetProperty("Skip").GetInt32()), Wait);

        // Leaving saves the state; coming back reads the saved page again and uses the state up.
        await DisposeComponentsAsync();
        Assert.Equal("dbo.Slabs", state.SavedView);
        _api.Queries.Clear();
        page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Equal(50, _api.Queries[^1].GetProperty("Skip").GetInt32()), Wait);
        Assert.Null(state.SavedState);

        // State saved for another view is not restored.
        await DisposeComponentsAsync();
        state.SavedView = "dbo.Other";
        _api.Queries.Clear();
        page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Single(_api.Queries), Wait);
        Assert.Equal(0, _api.Queries[0].GetProperty("Skip").GetInt32());
        Assert.NotNull(state.SavedState);
    }

    [Fact]
    public async Task Grid_filters_kept_across_navigation_can_still_be_pinned()
    {
        var page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Single(_api.Queries), Wait);
        page.FindAll(".grid-filter-btn")[1].Click();
        page.Find(".grid-filter-menu input").Change("Slab");
        page.Find(".grid-filter-menu button").Click();
        page.WaitForAssertion(() => Assert.Single(page.FindAll(".pin-chip")), Wait);

        await DisposeComponentsAsync();
        page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Equal(["Name Contains Slab"], Clauses(_api.Queries[^1].GetProperty("Filter"))), Wait);
        Assert.Single(page.FindAll(".pin-chip"));
    }

    [Fact]
    public void A_view_change_drops_the_filters_on_the_old_views_columns()
    {
        var page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Single(_api.Queries), Wait);
        page.FindAll(".grid-filter-btn")[1].Click();
        page.Find(".grid-filter-menu input").Change("Slab");
        page.Find(".grid-filter-menu button").Click();
        page.WaitForAssertion(() => Assert.Equal(2, _api.Queries.Count), Wait);

        // Processing has no Name column.
        page.Find(".view-selector select").Change("Processing");
        page.WaitForAssertion(() => Assert.Equal(3, _api.Queries.Count), Wait);
        Assert.Equal(JsonValueKind.Null, _api.Queries[2].GetProperty("Filter").ValueKind);
    }

    [Fact]
    public void The_detail_page_reads_the_slab_from_the_view_the_grid_falls_back_to()
    {
        _api.Views = ["Processing", "dbo.Slabs"];
        var page = Render<SlabDetail>(p => p.Add(d => d.SlabId, Guid.Parse("6f1e2a3b-0000-0000-0000-000000000001")));
        page.WaitForAssertion(() => Assert.Equal("INV001 · Slab 1", page.Find("h1").TextContent), Wait);
        Assert.Equal("?view=Processing", _api.SlabReads.Single());
    }

    [Fact]
    public void A_cell_edit_the_server_refuses_shows_the_error()
    {
        _api.SaveStatus = HttpStatusCode.InternalServerError;
        var page = Render<SlabGrid>();
        page.WaitForAssertion(() => Assert.Single(_api.Queries), Wait);
        page.FindAll("tbody td")[2].Click();
        page.Find("td.editing input").Change("Slab 2");
        page.Find("td.editing").FocusOut();
        page.WaitForAssertion(() => Assert.Contains("Update failed", page.Markup), Wait);
    }

    [Fact]
    public void An_edit_made_while_the_detail_page_saves_stays_unsaved()
    {
        _api.SaveDelay = TimeSpan.FromMilliseconds(300);
        var page = Render<SlabDetail>(p => p.Add(d => d.SlabId, Guid.Parse("6f1e2a3b-0000-0000-0000-000000000001")));
        page.WaitForAssertion(() => page.FindAll(".fields input")[0].Change("INV002"), Wait);
        page.Find(".detail-actions button").Click();
        page.FindAll(".fields input")[1].Change("Slab 2");
        page.WaitForAssertion(() => Assert.Equal("Saved.", page.Find(".save-message").TextContent), Wait);
        Assert.False(page.Find(".detail-actions button").HasAttribute("disabled"));
    }

    private static string[] Clauses(JsonElement group) => group.GetProperty("Clauses").EnumerateArray()
        .Select(c => $"{c.GetProperty("Column")} {c.GetProperty("Operator")} {c.GetProperty("Value")}").ToArray();

    /// <summary>
    /// The API as the grid page uses it: a view with two text columns and a length in inches, a view of InventoryID alone, and 120
    /// slabs; it keeps the preferences written, records each query and slab read,
    /// and answers a slab save with SaveStatus after SaveDelay.
    /// </summary>
    private sealed class FakeSlabApi : HttpMessageHandler
    {
        public readonly Dictionary<string, string> Preferences = new();
        public readonly List<JsonElement> Queries = new();
        public readonly List<string> SlabReads = new();
        public string[] Views = ["dbo.Slabs", "Processing"];
        public TimeSpan ChipsDelay;
        public TimeSpan SaveDelay;
        public HttpStatusCode SaveStatus = HttpStatusCode.OK;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
        {
            var path = Uri.UnescapeDataString(request.RequestUri!.AbsolutePath);
            var body = request.Content is null ? null : await request.Content.ReadAsStringAsync(ct);
            if (path.StartsWith("/api/preferences/"))
            {
                var key = path["/api/preferences/".Length..];
                if (key == "SlabGrid.FilterChips") await Task.Delay(ChipsDelay, ct);
                if (request.Method == HttpMethod.Put) Preferences[key] = JsonSerializer.Deserialize<string>(body!)!;
                else if (!Preferences.ContainsKey(key)) return new HttpResponseMessage(HttpStatusCode.NotFound);
                return Json(JsonSerializer.Serialize(new { key, value = Preferences[key] }));
            }
            if (path == "/api/slabs/query")
            {
                Queries.Add(JsonDocument.Parse(body!).RootElement);
                return Json("""{"data":[{"SlabID":"6f1e2a3b-0000-0000-0000-000000000001","InventoryID":"INV001","Name":"Slab 1"}],"total":120}""");
            }
            if (path == "/api/slabs/6f1e2a3b-0000-0000-0000-000000000001" && request.Method == HttpMethod.Put)
            {
                await Task.Delay(SaveDelay, ct);
                return new HttpResponseMessage(SaveStatus);
            }
            if (path == "/api/slabs/6f1e2a3b-0000-0000-0000-000000000001")
            {
                SlabReads.Add(request.RequestUri.Query);
                return Json("""{"SlabID":"6f1e2a3b-0000-0000-0000-000000000001","InventoryID":"INV001","Name":"Slab 1"}""");
            }
            return path switch
            {
                "/api/schema/views" => Json(JsonSerializer.Serialize(Views)),
                "/api/schema/views/Processing/properties/expanded" => Json("""[{"Name":"InventoryID","Type":"Text"}]"""),
                "/api/schema/views/dbo.Slabs/properties/expanded" => Json("""[{"Name":"InventoryID","Type":"Text"},{"Name":"Name","Type":"Text"},{"Name":"Length$Actual","Type":"Numeric","NumericType":"Linear","NumericUnits":"Inch"}]"""),
                _ => new HttpResponseMessage(HttpStatusCode.NotFound)
            };
        }

        private static HttpResponseMessage Json(string json) =>
            new(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
    }
}
