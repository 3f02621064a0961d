using System.Data;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using GalleVan.Api.Controllers;
using GalleVan.Api.Models;
using GalleVan.Data.Common;
using GalleVan.Data.Slab;
using GalleVan.SlabManager.Models;
using GalleVan.SlabManager.Services;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Web.Tests.Api;

public class SlabQuerySqlTests
{
    private static readonly SlabSqlBuilder Builder = new(
        [
            new SlabPropertyDefinition { Name = "Length", Type = SlabPropertyType.Numeric },
            new SlabPropertyDefinition { Name = "Material", Type = SlabPropertyType.Choice },
            new SlabPropertyDefinition { Name = "Name", Type = SlabPropertyType.Text32 },
        ],
        ["Inventory"]);

    [Fact]
    public async Task A_grid_query_becomes_parameterised_sql_with_filters_ranking_sort_and_paging()
    {
        // The body as the Slab Manager sends it: PascalCase, enums by name, RankingFields null.
        const string body = """
            {"Filter":{"Logic":"And",
               "Clauses":[{"Column":"length","Operator":"GreaterThanOrEqual","Value":2.5},
                          {"Column":"Name","Operator":"Contains","Value":"50%_off"}],
               "Children":[{"Logic":"Or","Clauses":[{"Column":"Material","Operator":"Equals","Value":"Granite"},
                                                    {"Column":"Material","Operator":"IsNull","Value":null}]}]},
             "SortBy":[{"Column":"InventoryID","Descending":true}],
             "Skip":100,"Take":50,"RankingTerms":["A-1"],"RankingFields":null}
            """;
        var json = new JsonSerializerOptions(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };
        var service = DispatchProxy.Create<ISlabService, QueryCapture>();
        await new SlabsController(service).Query(JsonSerializer.Deserialize<SlabQueryRequest>(body, json)!, "Inventory");
        var query = ((QueryCapture)service).Query!;

        var (sql, parameters) = Builder.BuildSelect("Inventory", query: query);
        Assert.Equal(
            "SELECT * FROM [SSSlabBrowser].[Inventory]" +
            " WHERE [Length] >= @p0 AND [Name] LIKE @p1 AND ([Material] = @p2 OR [Material] IS NULL)" +
            " ORDER BY CASE WHEN [InventoryID] IN (@r3) OR [Name] IN (@r3) OR [Material] IN (@r3) THEN 0 ELSE 1 END, [InventoryID] DESC" +
            " OFFSET @offset ROWS FETCH NEXT @limit ROWS ONLY",
            sql);
        Assert.Equal(
            [("@p0", SqlDbType.Float, (object)2.5), ("@p1", SqlDbType.NVarChar, "%50[%][_]off%"), ("@p2", SqlDbType.NVarChar, "Granite"),
             ("@r3", SqlDbType.NVarChar, "A-1"), ("@offset", SqlDbType.Int, 100), ("@limit", SqlDbType.Int, 50)],
            parameters.Select(p => (p.ParameterName, p.SqlDbType, p.Value)));

        var (countSql, countParameters) = Builder.BuildCount("Inventory", query);
        Assert.Equal("SELECT COUNT(*) FROM [SSSlabBrowser].[Inventory] WHERE [Length] >= @p0 AND [Name] LIKE @p1 AND ([Material] = @p2 OR [Material] IS NULL)", countSql);
        Assert.Equal(3, countParameters.Length);
    }

    [Fact]
    public async Task Ranking_terms_without_ranking_fields_rank_on_the_default_fields()
    {
        var service = DispatchProxy.Create<ISlabService, QueryCapture>();
        await new SlabsController(service).Query(JsonSerializer.Deserialize<SlabQueryRequest>("""{"rankingTerms":["A-1"]}""", JsonSerializerOptions.Web)!);
        Assert.StartsWith(
            "SELECT * FROM [dbo].[Slabs] ORDER BY CASE WHEN [InventoryID] IN (@r0) OR [Name] IN (@r0) OR [Material] IN (@r0) THEN 0 ELSE 1 END OFFSET",
            Builder.BuildSelect("dbo.Slabs", query: ((QueryCapture)service).Query).Sql);
    }

    [Fact]
    public async Task The_slab_managers_search_without_sort_reaches_the_query_through_the_api()
    {
        var service = DispatchProxy.Create<ISlabService, QueryCapture>();
        using var api = new WebApplicationFactory<ConnectionController>().WithWebHostBuilder(b => b
            .UseSetting("ConnectionsFile", Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.json"))
            .ConfigureTestServices(s => s.AddSingleton(service)));
        // the grid sends SortBy and RankingFields as null
        await new SlabApiClient(api.CreateClient()).QuerySlabsAsync(new SlabQueryRequestDto { RankingTerms = ["A-1"] });
        Assert.StartsWith("SELECT * FROM [dbo].[Slabs] ORDER BY CASE WHEN [InventoryID] IN (@r0)", Builder.BuildSelect("dbo.Slabs", query: ((QueryCapture)service).Query).Sql);
    }

    [Fact]
    public void Paging_without_sort_orders_by_slab_and_views_are_checked()
    {
        Assert.Equal(
            "SELECT * FROM [dbo].[Slabs] ORDER BY [SlabID] OFFSET @offset ROWS FETCH NEXT @limit ROWS ONLY",
            Builder.BuildSelect("dbo.Slabs", query: new SlabQuery { Limit = 10 }).Sql);
        Assert.Throws<ArgumentException>(() => Builder.BuildSelect("Inventory]; DROP TABLE Slabs;--"));
    }

    [Fact]
    public void Paging_with_a_ranking_without_terms_still_orders_by_slab()
    {
        var query = new SlabQuery { Limit = 10, Ranking = new SearchRanking([], ["Name"]) };
        Assert.Equal(
            "SELECT * FROM [dbo].[Slabs] ORDER BY [SlabID] OFFSET @offset ROWS FETCH NEXT @limit ROWS ONLY",
            Builder.BuildSelect("dbo.Slabs", query: query).Sql);
    }

    [Fact]
    public void A_property_named_with_a_bracket_stays_one_quoted_column()
    {
        var builder = new SlabSqlBuilder([new SlabPropertyDefinition { Name = "Size [in]", Type = SlabPropertyType.Numeric }], []);
        var query = new SlabQuery { Filter = CompositeFilter.Equals("size [in]", 2.5), SortBy = [new SortDescriptor("Size [in]")] };
        Assert.Equal("SELECT * FROM [dbo].[Slabs] WHERE [Size [in]]] = @p0 ORDER BY [Size [in]]]", builder.BuildSelect("dbo.Slabs", query: query).Sql);
    }

    /// <summary>Stands in for the slab service: keeps the query the controller builds and returns no rows.</summary>
    public class QueryCapture : DispatchProxy
    {
        public SlabQuery? Query { get; private set; }

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
        {
            Query = (SlabQuery)args![0]!;
            return Task.FromResult(new PagedResult<SlabResult>([], 0));
        }
    }
}
