/*
 * Gives each test its own SQLite file in the temp folder, builds the schema once from the
 * constructor, and hands out business layers that each open a new context on that file, so no step
 * reads entities cached by an earlier one. Each context is kept in a list so Dispose can close
 * them all, clear the SQLite connection pools, and only then delete the file.
 */
using EntityFwkApi.BusinessLayer;
using EntityFwkApi.DataRepository;
using EntityFwkApi.EF;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace EntityFwkApi.Tests;

/// <summary>
/// A fresh SQLite database file for each test, with the business layers built on a new context
/// for each step, as each request of the program gets its own.
/// </summary>
public abstract class NorthwindDatabase : IDisposable
{
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"northwind-{Guid.NewGuid():N}.db");
    private readonly List<NorthwindOriginalContext> _contexts = new();

    protected NorthwindDatabase()
    {
        NewContext(QueryTrackingBehavior.TrackAll).Database.EnsureCreated();
    }

    private NorthwindOriginalContext NewContext(QueryTrackingBehavior tracking)
    {
        var options = new DbContextOptionsBuilder<NorthwindOriginalContext>()
            .UseSqlite($"Data Source={_path}")
            .UseQueryTrackingBehavior(tracking)
            .Options;
        var context = new NorthwindOriginalContext(options);
        _contexts.Add(context);
        return context;
    }

    protected ICategoryBusinessLayer Categories => new CategoryBusinessLayer(new CategoryRepository(NewContext(QueryTrackingBehavior.TrackAll)));

    protected ISupplierBusinessLayer Suppliers => new SupplierBusinessLayer(new SupplierRepository(NewContext(QueryTrackingBehavior.TrackAll)));

    /// <summary>
    /// Product reads use a context without change tracking, while the supplier and category layers
    /// passed in each get a tracking context of their own.
    /// </summary>
    protected IProductBusinessLayer Products => new ProductBusinessLayer(new ProductRepository(NewContext(QueryTrackingBehavior.NoTracking)), Suppliers, Categories);

    public void Dispose()
    {
        _contexts.ForEach(c => c.Dispose());
        SqliteConnection.ClearAllPools();
        File.Delete(_path);
    }
}
