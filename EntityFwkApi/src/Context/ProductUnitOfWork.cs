using EntityFwkApi.BusinessLayer;
using EntityFwkApi.EF;
using Product = EntityFwkApi.Models.Product;

namespace EntityFwkApi.Context;

/// <summary>
/// The products of a unit of work: Add, Update and Delete are held until the unit of work
/// commits; IsFound and Save go to the business layer at once.
/// </summary>
public class ProductUnitOfWork
{
    private readonly IProductBusinessLayer _productBusinessLayer;
    private readonly NorthwindOriginalContext _productContext;
    private readonly List<Func<Task>> _changes = new();

    internal ProductUnitOfWork(IProductBusinessLayer productBusinessLayer, NorthwindOriginalContext productContext)
    {
        _productBusinessLayer = productBusinessLayer;
        _productContext = productContext;
    }

    /// <summary>
    /// The message of each row that Save could not write.
    /// </summary>
    public List<string> Errors { get; } = new();

    public Task Add(Product product)
    {
        _changes.Add(() => _productBusinessLayer.InsertAsync(product));
        return Task.CompletedTask;
    }

    public Task Update(Product product)
    {
        _changes.Add(() => _productBusinessLayer.UpdateAsync(product));
        return Task.CompletedTask;
    }

    public Task Delete(int productID)
    {
        _changes.Add(() => _productBusinessLayer.DeleteAsync(productID));
        return Task.CompletedTask;
    }

    public async Task<bool> IsFound(int productID)
    {
        return await _productBusinessLayer.SelectByPrimaryKeyAsync(productID) != null;
    }

    /// <summary>
    /// Writes each product at once: ProductID 0 inserts, any other updates. A row that fails adds
    /// its message to Errors and the rest go on.
    /// </summary>
    public async Task Save(List<Product> products)
    {
        foreach (var product in products)
        {
            try
            {
                if (product.ProductID == 0)
                    await _productBusinessLayer.InsertAsync(product);
                else
                    await _productBusinessLayer.UpdateAsync(product);
            }
            catch (Exception exception)
            {
                Errors.Add(exception.Message);
                // A row the database refused stays pending in the context; drop it so that the
                // next row's save doesn't carry it.
                _productContext.ChangeTracker.Clear();
            }
        }
    }

    internal async Task CommitAsync()
    {
        foreach (var change in _changes)
            await change();
        _changes.Clear();
    }
}
