using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using GalleVan.Data.Infrastructure;

namespace GalleVan.Api.Controllers;

/// <summary>
/// Controller for database connection management.
/// </summary>
[ApiController]
[Route("api/connection")]
public class ConnectionController : ControllerBase
{
    private readonly ConnectionManager _connectionManager;

    public ConnectionController(ConnectionManager connectionManager)
    {
        _connectionManager = connectionManager;
    }

    /// <summary>
    /// Gets the current connection status.
    /// </summary>
    [HttpGet("status")]
    public IActionResult GetStatus()
    {
        // Parsing the stored connection string exposes only server and database names, so
        // credentials held in it never reach the response.
        // Unconfigured, there is no connection string to parse: server and database stay empty.
        var builder = _connectionManager.IsConfigured
            ? new SqlConnectionStringBuilder(_connectionManager.ConnectionString)
            : null;
        
        // Database and storage setup are reported separately, so a caller can see one configured
        // without the other.
        return Ok(new
        {
            isConfigured = _connectionManager.IsConfigured,
            server = builder?.DataSource,
            database = builder?.InitialCatalog,
            storageConfigured = _connectionManager.IsStorageConfigured
        });
    }
}
