/*
 * Stores string preferences per user as UserData rows matched on username and property name. Each
 * method opens its own context from the connection manager and disposes it before returning, so no
 * tracked state lasts between calls.
 */
using Microsoft.EntityFrameworkCore;
using GalleVan.Data.Entities;
using GalleVan.Data.Infrastructure;

namespace GalleVan.Data.UserPreferences;

public class UserPreferencesService : IUserPreferencesService
{
    private readonly ConnectionManager _connectionManager;
    private readonly string _username;

    public UserPreferencesService(ConnectionManager connectionManager, string? username = null)
    {
        _connectionManager = connectionManager;
        // Without an explicit username, rows are keyed by the machine name, a backslash, then the
        // OS account name.
        _username = username ?? $"{Environment.MachineName}\\{Environment.UserName}";
    }

    public async Task<string?> GetAsync(string key, CancellationToken ct = default)
    {
        using var context = _connectionManager.CreateContext();
        var entry = await context.Set<UserData>()
            .AsNoTracking()
            .FirstOrDefaultAsync(u => u.Username == _username && u.Property == key, ct);

        return entry?.Value;
    }

    public async Task SetAsync(string key, string? value, CancellationToken ct = default)
    {
        using var context = _connectionManager.CreateContext();
        // This query is tracked, unlike the reads, so changing Value on a found row is saved by
        // SaveChangesAsync below.
        var entry = await context.Set<UserData>()
            .FirstOrDefaultAsync(u => u.Username == _username && u.Property == key, ct);

        if (entry != null)
        {
            entry.Value = value;
        }
        else
        {
            context.Set<UserData>().Add(new UserData
            {
                UserDataId = Guid.NewGuid(),
                Username = _username,
                Property = key,
                Value = value
            });
        }

        // One save covers both the update and the insert; a null value is stored as a row, not
        // deleted.
        await context.SaveChangesAsync(ct);
    }

    public async Task DeleteAsync(string key, CancellationToken ct = default)
    {
        using var context = _connectionManager.CreateContext();
        var entry = await context.Set<UserData>()
            .FirstOrDefaultAsync(u => u.Username == _username && u.Property == key, ct);

        // A missing key is a no-op and skips the save.
        if (entry != null)
        {
            context.Set<UserData>().Remove(entry);
            await context.SaveChangesAsync(ct);
        }
    }

    public async Task<Dictionary<string, string>> GetAllAsync(CancellationToken ct = default)
    {
        using var context = _connectionManager.CreateContext();
        var entries = await context.Set<UserData>()
            .AsNoTracking()
            .Where(u => u.Username == _username)
            .ToListAsync(ct);

        // Rows whose Value is null are left out, so keys set to null through SetAsync do not
        // appear here.
        return entries
            .Where(e => e.Value != null)
            .ToDictionary(e => e.Property, e => e.Value!);
    }
}
