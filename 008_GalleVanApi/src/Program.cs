using System.Text.Json.Serialization;
using GalleVan.Api.Infrastructure;
using GalleVan.Api.Services;
using GalleVan.Data.Image;
using GalleVan.Data.Infrastructure;
using GalleVan.Data.Slab;
using GalleVan.Data.UserPreferences;

var builder = WebApplication.CreateBuilder(args);

// Enums travel as their names both ways: the Slab Manager sends filter logic and operators as
// strings and reads property types as strings. Untyped body values (slab properties, filter
// values) are read as Guid, number, string or list, the types the SQL builder tests for.
builder.Services.AddControllers()
    .AddJsonOptions(o =>
    {
        o.JsonSerializerOptions.Converters.Add(new JsonStringEnumConverter());
        o.JsonSerializerOptions.Converters.Add(new JsonBodyValueConverter());
    });

// Database and image storage come from the current profile of the connections.json that all
// GalleVan apps share; the ConnectionsFile setting points at another file (development/testing).
// Without a current profile the manager stays unconfigured.
var connectionsFile = builder.Configuration["ConnectionsFile"];
var profiles = string.IsNullOrEmpty(connectionsFile)
    ? new ConnectionProfileManager()
    : new ConnectionProfileManager(connectionsFile);
builder.Services.AddSingleton(profiles.CreateConnectionManagerForCurrent() ?? new ConnectionManager());

builder.Services.AddScoped<ISlabService, SlabService>();
// No username is passed, so preferences belong to the account the API runs under.
builder.Services.AddScoped<IUserPreferencesService, UserPreferencesService>();
builder.Services.AddSingleton<ISlabImageStorage, LocalFileSystemSlabImageStorage>();
builder.Services.AddSingleton<ISlabImageService, SlabImageService>();
builder.Services.AddSingleton<IJp2TileProvider, Jp2TileProvider>();

var app = builder.Build();
app.MapControllers();
app.Run();
