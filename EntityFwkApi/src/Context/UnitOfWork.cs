using EntityFwkApi.BusinessLayer;
using EntityFwkApi.DataRepository;
using Microsoft.EntityFrameworkCore;

namespace EntityFwkApi.Context;

/// <summary>
/// The repositories and business layers of one request. ProductRepository updates a detached
/// entity, so it gets a context whose queries don't track; the supplier and category
/// repositories update the entities they load, so theirs tracks.
/// </summary>
public class UnitOfWork
{
    internal UnitOfWork()
    {
        CategoryBusinessLayer = new CategoryBusinessLayer(new CategoryRepository(UnitOfWorkBuilder.CreateContext(QueryTrackingBehavior.TrackAll)));
        SupplierBusinessLayer = new SupplierBusinessLayer(new SupplierRepository(UnitOfWorkBuilder.CreateContext(QueryTrackingBehavior.TrackAll)));
        var productContext = UnitOfWorkBuilder.CreateContext(QueryTrackingBehavior.NoTracking);
        ProductBusinessLayer = new ProductBusinessLayer(new ProductRepository(productContext), SupplierBusinessLayer, CategoryBusinessLayer);
        Products = new ProductUnitOfWork(ProductBusinessLayer, productContext);
    }

    public ICategoryBusinessLayer CategoryBusinessLayer { get; }

    public ISupplierBusinessLayer SupplierBusinessLayer { get; }

    public IProductBusinessLayer ProductBusinessLayer { get; }

    public ProductUnitOfWork Products { get; }

    /// <summary>
    /// Runs the held changes in order and returns when they are written.
    /// </summary>
    public void CommitChanges()
    {
        Products.CommitAsync().GetAwaiter().GetResult();
    }
}
