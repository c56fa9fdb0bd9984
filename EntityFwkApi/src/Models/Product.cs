namespace EntityFwkApi.Models;

/// <summary>
/// Business layer model of a product, with its Supplier and Category when they were loaded.
/// </summary>
public class Product
{
    public int ProductID { get; set; }

    public string ProductName { get; set; }

    public int? SupplierID { get; set; }

    public int? CategoryID { get; set; }

    public string QuantityPerUnit { get; set; }

    public decimal? UnitPrice { get; set; }

    public short? UnitsInStock { get; set; }

    public short? UnitsOnOrder { get; set; }

    public short? ReorderLevel { get; set; }

    public bool Discontinued { get; set; }

    public Supplier Supplier { get; set; }

    public Category Category { get; set; }
}
