using EntityFwkApi.EF;
using Microsoft.EntityFrameworkCore;

namespace EntityFwkApi.Context;

/// <summary>
/// Starts the unit of work of the request that runs it. Each request's work runs in its own
/// asynchronous flow, so a unit of work is never shared between concurrent requests.
/// </summary>
public static class UnitOfWorkBuilder
{
    private static readonly AsyncLocal<UnitOfWork> _current = new();

    /// <summary>
    /// The connection string of the Northwind database; the start sets it from configuration.
    /// </summary>
    public static string ConnectionString { get; set; }

    /// <summary>
    /// The unit of work started in this request, or a new one when none was.
    /// </summary>
    public static UnitOfWork Current => _current.Value ?? Start();

    public static UnitOfWork Start()
    {
        _current.Value = new UnitOfWork();
        return _current.Value;
    }

    internal static NorthwindOriginalContext CreateContext(QueryTrackingBehavior tracking)
    {
        var options = new DbContextOptionsBuilder<NorthwindOriginalContext>()
            .UseSqlite(ConnectionString)
            .UseQueryTrackingBehavior(tracking)
            .Options;
        return new NorthwindOriginalContext(options);
    }
}
