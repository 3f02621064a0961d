using System.Data;
using Microsoft.Data.SqlClient;
using GalleVan.Data.Infrastructure;

namespace GalleVan.Data.Common;

/// <summary>
/// Provides database utility operations for the Gallevan system, including generation of inventory identifiers.
/// </summary>
/// <remarks>This class encapsulates common database operations using the configured connection manager. It
/// exposes methods for interacting with stored procedures and retrieving generated values. All operations are
/// asynchronous and support cancellation via the provided <see cref="CancellationToken"/>.</remarks>
public class GallevanDatabaseUtility : IGallevanDatabaseUtility
{
    private readonly ConnectionManager _connectionManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="GallevanDatabaseUtility"/> class using the specified connection
    /// manager.
    /// </summary>
    /// <param name="connectionManager">The connection manager used to create and manage database connections for database operations. Cannot be null.</param>
    public GallevanDatabaseUtility(ConnectionManager connectionManager)
    {
        _connectionManager = connectionManager ?? throw new ArgumentNullException(nameof(connectionManager));
    }

    /// <summary>
    /// Asynchronously generates a new unique inventory identifier by invoking the server-side stored procedure.
    /// </summary>
    /// <param name="ct">A cancellation token that can be used to cancel the operation.</param>
    /// <returns>The newly created inventory identifier as a string.</returns>
    public async Task<string> CreateInventoryIdAsync(CancellationToken ct = default)
    {
        // Each call opens and disposes its own connection rather than sharing one.
        await using var connection = new SqlConnection(_connectionManager.ConnectionString);
        await connection.OpenAsync(ct);
        
        await using var command = new SqlCommand("[dbo].[CreateInventoryID]", connection);
        command.CommandType = CommandType.StoredProcedure;
        // The output size is 50, so the procedure must return an identifier of at most 50
        // characters or it will be cut short.
        var outputParam = new SqlParameter("@newInventoryID", SqlDbType.NVarChar, 50)
        {
            Direction = ParameterDirection.Output
        };
        command.Parameters.Add(outputParam);

        // The identifier is only filled in after the procedure has run, so the value is read after
        // this await.
        await command.ExecuteNonQueryAsync(ct);
        // The cast assumes the procedure always sets the output; a database NULL comes back as
        // DBNull and the cast throws InvalidCastException.
        return (string)outputParam.Value!;
    }
}
