using GalleVan.SlabManager;
using GalleVan.SlabManager.Services;

var builder = WebApplication.CreateBuilder(args);
// Framework scripts (blazor.web.js) are served from their packages when run from the build output, in any environment.
builder.WebHost.UseStaticWebAssets();
// The API's base address; SlabApiClient calls it and /api/* below is forwarded to it.
var apiBaseAddress = builder.Configuration["SlabApiBaseAddress"]!;

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddHttpClient<SlabApiClient>(http => http.BaseAddress = new Uri(apiBaseAddress));
builder.Services.AddScoped<SchemaCache>();
builder.Services.AddScoped<PickerModeService>();
builder.Services.AddScoped<GridStateService>();
builder.Services.AddHttpForwarder();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
// Image URLs the components build (api/slabs/{id}/images/...) are relative to this front end.
app.MapForwarder("/api/{**rest}", apiBaseAddress);
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
