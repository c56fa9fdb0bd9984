namespace EntityFwkApi.EF;

/// <summary>
/// Entity for a product row; SupplierId and CategoryId are nullable, so a product may belong to no
/// supplier or category.
/// </summary>
internal class Product
{
    internal Product()
    {
    }

    internal int ProductId { get; set; }

    internal string ProductName { get; set; }

    internal int? SupplierId { get; set; }

    internal int? CategoryId { get; set; }

    internal string QuantityPerUnit { get; set; }

    internal decimal? UnitPrice { get; set; }

    internal short? UnitsInStock { get; set; }

    internal short? UnitsOnOrder { get; set; }

    internal short? ReorderLevel { get; set; }

    internal bool Discontinued { get; set; }

    internal virtual Supplier Supplier { get; set; }
    
    internal virtual Category Category { get; set; }
}
