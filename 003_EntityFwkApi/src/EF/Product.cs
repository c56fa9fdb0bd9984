namespace EntityFwkApi.EF;

/// <summary>
/// Entity for a product row; SupplierID and CategoryID are nullable, so a product may belong to no
/// supplier or category.
/// </summary>
internal class Product
{
    internal Product()
    {
    }

    internal int ProductID { get; set; }

    internal string ProductName { get; set; }

    internal int? SupplierID { get; set; }

    internal int? CategoryID { get; set; }

    internal string QuantityPerUnit { get; set; }

    internal decimal? UnitPrice { get; set; }

    internal short? UnitsInStock { get; set; }

    internal short? UnitsOnOrder { get; set; }

    internal short? ReorderLevel { get; set; }

    internal bool Discontinued { get; set; }

    internal virtual Supplier Supplier { get; set; }
    
    internal virtual Category Category { get; set; }
}
