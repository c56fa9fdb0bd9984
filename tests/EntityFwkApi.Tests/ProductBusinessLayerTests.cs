/*
 * Runs the product business layer against a new SQLite file per test, seeding five products whose
 * suppliers, categories and prices make filtering, paging and sorting give distinguishable
 * results. Several tests contrast the plain lists, which return every product, with the filtered
 * and by-key lists and counts, which drop Odds and Loose.
 */
using System.Data;
using EntityFwkApi.Models;

namespace EntityFwkApi.Tests;

public class ProductBusinessLayerTests : NorthwindDatabase
{
    private static string[] Names(List<Product> products) => products.Select(p => p.ProductName).ToArray();

    /// <summary>
    /// Stock is fixed at 5, which the insert test reads back; Discontinued is never set, so it
    /// stays false unless a test changes it.
    /// </summary>
    private static Product NewProduct(string name, int? supplierID, int? categoryID, decimal price) =>
        new() { ProductName = name, SupplierID = supplierID, CategoryID = categoryID, QuantityPerUnit = "10 boxes", UnitPrice = price, UnitsInStock = 5, UnitsOnOrder = 2, ReorderLevel = 1 };

    /// <summary>
    /// Chai (1), Chang (2) and Aniseed Syrup (3) are listed; Odds (4), in "Miscellaneous", and
    /// Loose (5), with no category, are left out of every filtered list.
    /// </summary>
    private async Task SeedProducts()
    {
        // The key returned for the new category is what gives Odds its category, so no test
        // depends on which number the database picks for it.
        var miscellaneous = await Categories.InsertAsync(new Category { CategoryName = "Miscellaneous" });
        // Chai and Odds share supplier 1, Aniseed Syrup and Loose share supplier 2, and Chang
        // alone has supplier 3, which the supplier filters and sorts below rely on.
        await Products.InsertAsync(NewProduct("Chai", 1, 1, 18m));
        await Products.InsertAsync(NewProduct("Chang", 3, 1, 19.5m));
        await Products.InsertAsync(NewProduct("Aniseed Syrup", 2, 2, 10m));
        await Products.InsertAsync(NewProduct("Odds", 1, miscellaneous, 1m));
        await Products.InsertAsync(NewProduct("Loose", 2, null, 2m));
    }

    [Fact]
    public async Task Insert_ReadsBackByKey()
    {
        var id = await Products.InsertAsync(NewProduct("Chai", 1, 1, 18.25m));

        var product = await Products.SelectByPrimaryKeyAsync(id);

        // The first product gets key 1, so the product table starts empty even though suppliers
        // are already present.
        Assert.Equal(1, id);
        Assert.Equal(("Chai", 1, 1, 18.25m, (short?)5, false), (product.ProductName, product.SupplierID, product.CategoryID, product.UnitPrice, product.UnitsInStock, product.Discontinued));
    }

    [Fact]
    public async Task Update_ChangesTheRow()
    {
        var id = await Products.InsertAsync(NewProduct("Chai", 1, 1, 18m));
        var changed = NewProduct("Chai Tea", 2, 3, 20m);
        changed.ProductID = id;
        changed.Discontinued = true;

        await Products.UpdateAsync(changed);

        var product = await Products.SelectByPrimaryKeyAsync(id);
        Assert.Equal(("Chai Tea", 2, 3, 20m, true), (product.ProductName, product.SupplierID, product.CategoryID, product.UnitPrice, product.Discontinued));
    }

    [Fact]
    public async Task Lists_AllFilteredPagedAndDropDown()
    {
        await SeedProducts();

        Assert.Equal(5, (await Products.SelectAllAsync()).Count);
        Assert.Equal(new[] { "Aniseed Syrup", "Chai", "Chang", "Loose", "Odds" }, Names(await Products.SelectAllAsync("ProductName")));
        // With a null sort the rows come back in key order, which is the insertion order of
        // SeedProducts.
        Assert.Equal(new[] { "Chai", "Chang", "Aniseed Syrup", "Odds", "Loose" }, Names(await Products.SelectAllAsync(null)));
        // The second argument filters on product name; only Chai and Chang match "Ch".
        Assert.Equal(new[] { "Chai", "Chang" }, Names(await Products.SelectAllDynamicWhereAsync(null, "Ch", null, null, null, null, null, null, null, null)));
        Assert.Equal(new[] { "Chang", "Chai" }, Names(await Products.SelectAllDynamicWhereAsync(null, "Ch", null, null, null, null, null, null, null, null, "ProductName desc")));
        // The first argument is the page size and the second the rows to skip: by price descending
        // the order is Chang 19.5, Chai 18, Aniseed Syrup 10, Loose 2, Odds 1, so skipping one and
        // taking two leaves Chai and Aniseed Syrup.
        Assert.Equal(new[] { "Chai", "Aniseed Syrup" }, Names(await Products.SelectSkipAndTakeAsync(2, 1, "UnitPrice DESC")));
        Assert.Equal(new[] { "Chang", "Chai" }, Names(await Products.SelectSkipAndTakeByCategoryIDAsync(5, 0, "ProductName DESC", 1)));
        // Supplier 2 has Aniseed Syrup and Loose, but Loose has no category and is dropped.
        Assert.Equal(new[] { "Aniseed Syrup" }, Names(await Products.SelectSkipAndTakeBySupplierIDAsync(5, 0, "UnitPrice", 2)));
        // The sixth argument is the unit price; 18 matches Chai but not Chang at 19.5.
        Assert.Equal(new[] { "Chai" }, Names(await Products.SelectSkipAndTakeDynamicWhereAsync(null, null, null, null, null, 18m, null, null, null, null, 5, 0, null)));

        var dropDown = await Products.SelectProductDropDownListDataAsync();
        Assert.Equal(new[] { "Aniseed Syrup", "Chai", "Chang", "Loose", "Odds" }, Names(dropDown));
        // The drop-down list holds all five products sorted by name, Odds and Loose included, and
        // leaves UnitPrice unfilled.
        Assert.All(dropDown, p => Assert.Null(p.UnitPrice));
    }

    [Fact]
    public async Task Counts_AllBySupplierByCategoryAndFiltered()
    {
        await SeedProducts();

        Assert.Equal(5, await Products.GetRecordCountAsync());
        Assert.Equal(1, await Products.GetRecordCountBySupplierIDAsync(3));
        Assert.Equal(2, await Products.GetRecordCountByCategoryIDAsync(1));
        Assert.Equal(1, await Products.GetRecordCountDynamicWhereAsync(null, null, null, null, null, 19.5m, null, null, null, null));
    }

    [Fact]
    public async Task SortByExpression_SortsInMemory()
    {
        var list = new List<Product> { NewProduct("b", 2, 1, 3m), NewProduct("c", null, 1, 1m), NewProduct("a", 1, 1, 2m) };

        Assert.Equal(new[] { "b", "a", "c" }, Names(await Products.SortByExpressionAsync(list, "UnitPrice DESC")));
        // A null SupplierID sorts ahead of 1 and 2 when ascending, so c comes first.
        Assert.Equal(new[] { "c", "a", "b" }, Names(await Products.SortByExpressionAsync(list, "SupplierID")));
    }

    [Fact]
    public async Task Delete_SingleAndByList()
    {
        await SeedProducts();

        await Products.DeleteAsync(1);
        await Products.DeleteMultipleAsync(new List<int> { 2, 4 });

        Assert.Equal(new[] { 3, 5 }, (await Products.SelectAllAsync()).Select(p => p.ProductID));
    }

    [Fact]
    public async Task Rules_ListsAndCountsLeaveOutUncategorisedAndMiscellaneous()
    {
        await SeedProducts();

        Assert.Equal(new[] { "Chai", "Chang", "Aniseed Syrup" }, Names(await Products.SelectSkipAndTakeBySupplierIDAsync(10, 0, null, null)));
        // Odds also has supplier 1 but sits in Miscellaneous, so only Chai is returned.
        Assert.Equal(new[] { "Chai" }, Names(await Products.SelectSkipAndTakeBySupplierIDAsync(10, 0, null, 1)));
        Assert.Equal(new[] { "Chai", "Chang", "Aniseed Syrup" }, Names(await Products.SelectSkipAndTakeByCategoryIDAsync(10, 0, null, null)));
        Assert.Empty(await Products.SelectSkipAndTakeByCategoryIDAsync(10, 0, null, 9));
        Assert.Equal(new[] { "Chai", "Chang", "Aniseed Syrup" }, Names(await Products.SelectSkipAndTakeDynamicWhereAsync(null, null, null, null, null, null, null, null, null, null, 10, 0, null)));
        // Counts follow the same rule as the lists: three products without a filter, Chai alone
        // for supplier 1, and nothing for a category that does not exist.
        Assert.Equal((3, 1, 3, 0, 3), (await Products.GetRecordCountBySupplierIDAsync(null), await Products.GetRecordCountBySupplierIDAsync(1), await Products.GetRecordCountByCategoryIDAsync(null), await Products.GetRecordCountByCategoryIDAsync(9), await Products.GetRecordCountDynamicWhereAsync(null, null, null, null, null, null, null, null, null, null)));

        Assert.Equal(new[] { "Chai", "Chang", "Aniseed Syrup", "Odds", "Loose" }, Names(await Products.SelectSkipAndTakeAsync(10, 0, null)));
    }

    [Fact]
    public async Task Rules_SortBySupplierDescending()
    {
        await SeedProducts();

        // Unfiltered, both supplier 1 products and both supplier 2 products appear; the filtered
        // list drops Odds and Loose, leaving one product per supplier.
        Assert.Equal(new int?[] { 3, 2, 2, 1, 1 }, (await Products.SelectSkipAndTakeAsync(10, 0, "SupplierID DESC")).Select(p => p.SupplierID));
        Assert.Equal(new int?[] { 3, 2, 1 }, (await Products.SelectSkipAndTakeDynamicWhereAsync(null, null, null, null, null, null, null, null, null, null, 10, 0, "SupplierID DESC")).Select(p => p.SupplierID));
        Assert.Equal(new[] { "Chang", "Chai" }, Names(await Products.SelectSkipAndTakeByCategoryIDAsync(10, 0, "SupplierID DESC", 1)));
        // Among the three listed products Aniseed Syrup alone has category 2, the highest, so a
        // descending sort on category puts it first.
        Assert.Equal("Aniseed Syrup", (await Products.SelectSkipAndTakeBySupplierIDAsync(10, 0, "CategoryID DESC", null))[0].ProductName);
    }

    [Fact]
    public async Task Rules_MissingProduct()
    {
        Assert.Null(await Products.SelectByPrimaryKeyAsync(99));

        var missing = NewProduct("Ghost", 1, 1, 1m);
        missing.ProductID = 99;
        // Unlike a lookup, which returns null, updating or deleting a key that does not exist
        // throws, and the failed update adds no row.
        await Assert.ThrowsAsync<DBConcurrencyException>(() => Products.UpdateAsync(missing));
        await Assert.ThrowsAsync<DBConcurrencyException>(() => Products.DeleteAsync(99));
        Assert.Equal(0, await Products.GetRecordCountAsync());
    }
}
