/*
 * Runs the supplier business layer against a new SQLite file per test in which four suppliers
 * already exist, checking inserts, updates, lists, counts and deletes against those rows.
 */
using EntityFwkApi.Models;

namespace EntityFwkApi.Tests;

public class SupplierBusinessLayerTests : NorthwindDatabase
{
    private static string[] Names(List<Supplier> suppliers) => suppliers.Select(s => s.CompanyName).ToArray();

    /// <summary>
    /// An id of 0 leaves the key to the database on insert; a real id makes the object overwrite
    /// that row on update.
    /// </summary>
    private static Supplier NewSupplier(int id, string companyName) =>
        new() { SupplierID = id, CompanyName = companyName, ContactName = "Ann", City = "Oslo", Region1 = "East", Country = "Norway", HomePage = "http://x" };

    [Fact]
    public async Task Insert_ReadsBackByKey()
    {
        var id = await Suppliers.InsertAsync(NewSupplier(0, "Nord-Ost"));

        var supplier = await Suppliers.SelectByPrimaryKeyAsync(id);

        // Four suppliers already exist, so the new one gets key 5.
        Assert.Equal(5, id);
        Assert.Equal(("Nord-Ost", "Oslo", "East", "http://x"), (supplier.CompanyName, supplier.City, supplier.Region1, supplier.HomePage));
    }

    [Fact]
    public async Task Update_ChangesTheRow()
    {
        await Suppliers.UpdateAsync(NewSupplier(2, "Cajun"));

        var supplier = await Suppliers.SelectByPrimaryKeyAsync(2);
        Assert.Equal(("Cajun", "Oslo", "East"), (supplier.CompanyName, supplier.City, supplier.Region1));
    }

    [Fact]
    public async Task Lists_AllFilteredPagedAndDropDown()
    {
        Assert.Equal(4, (await Suppliers.SelectAllAsync()).Count);
        Assert.Equal("Tokyo Traders", (await Suppliers.SelectAllAsync("CompanyName desc"))[0].CompanyName);
        Assert.Equal(new[] { 1, 2, 3, 4 }, (await Suppliers.SelectAllAsync(null)).Select(s => s.SupplierID));
        // The ninth argument filters on country and the twelfth is the sort; a null sort keeps key
        // order, giving suppliers 2 and 3.
        Assert.Equal(new[] { 2, 3 }, (await Suppliers.SelectAllDynamicWhereAsync(null, null, null, null, null, null, null, null, "USA", null, null, null)).Select(s => s.SupplierID));
        // The eleven-argument call has no sort and also returns key order, which the next call,
        // sorted by CompanyName, reverses.
        Assert.Equal(new[] { "New Orleans Cajun Delights", "Grandma Kelly's Homestead" }, Names(await Suppliers.SelectAllDynamicWhereAsync(null, null, null, null, null, null, null, null, "USA", null, null)));
        Assert.Equal(new[] { "Grandma Kelly's Homestead", "New Orleans Cajun Delights" }, Names(await Suppliers.SelectAllDynamicWhereAsync(null, null, null, null, null, null, null, null, "USA", null, null, "CompanyName")));
        // Sorted by name, skipping two and taking two leaves New Orleans Cajun Delights and Tokyo
        // Traders.
        Assert.Equal(new[] { "New Orleans Cajun Delights", "Tokyo Traders" }, Names(await Suppliers.SelectSkipAndTakeAsync(2, 2, "CompanyName")));
        Assert.Equal(new[] { "New Orleans Cajun Delights" }, Names(await Suppliers.SelectSkipAndTakeDynamicWhereAsync(null, null, null, null, null, null, null, null, "USA", null, null, 1, 1, "City")));

        var dropDown = await Suppliers.SelectSupplierDropDownListDataAsync();
        Assert.Equal(4, dropDown.Count);
        // Drop-down rows include every supplier but leave City unfilled.
        Assert.All(dropDown, s => Assert.Null(s.City));
    }

    [Fact]
    public async Task Counts_AllAndFiltered()
    {
        Assert.Equal(4, await Suppliers.GetRecordCountAsync());
        Assert.Equal(2, await Suppliers.GetRecordCountDynamicWhereAsync(null, null, null, null, null, null, null, null, "USA", null, null));
        Assert.Equal(1, await Suppliers.GetRecordCountDynamicWhereAsync(null, "Tokyo", null, null, null, null, null, null, null, null, null));
    }

    [Fact]
    public async Task SortByExpression_SortsInMemory()
    {
        var list = new List<Supplier> { new() { SupplierID = 1, City = "b" }, new() { SupplierID = 2, City = "c" }, new() { SupplierID = 3, City = "a" } };

        // By City descending: c (2), b (1), a (3).
        Assert.Equal(new[] { 2, 1, 3 }, (await Suppliers.SortByExpressionAsync(list, "City desc")).Select(s => s.SupplierID));
    }

    [Fact]
    public async Task Delete_SingleAndByList()
    {
        await Suppliers.DeleteAsync(1);
        await Suppliers.DeleteMultipleAsync(new List<int> { 2, 3 });

        Assert.Equal(new[] { 4 }, (await Suppliers.SelectAllAsync()).Select(s => s.SupplierID));
    }

    [Fact]
    public async Task Rules_MissingKeyDescendingPageAndMissingUpdate()
    {
        Assert.Null(await Suppliers.SelectByPrimaryKeyAsync(99));

        Assert.Equal(new[] { "Tokyo Traders", "New Orleans Cajun Delights" }, Names(await Suppliers.SelectSkipAndTakeAsync(2, 0, "CompanyName desc")));
        // The two USA suppliers by name descending are New Orleans Cajun Delights then Grandma
        // Kelly's Homestead; skipping one and taking one leaves the latter.
        Assert.Equal(new[] { "Grandma Kelly's Homestead" }, Names(await Suppliers.SelectSkipAndTakeDynamicWhereAsync(null, null, null, null, null, null, null, null, "USA", null, null, 1, 1, "CompanyName desc")));

        // Updating a missing supplier neither throws nor inserts: the count stays 4 and no Ghost
        // row appears.
        await Suppliers.UpdateAsync(NewSupplier(99, "Ghost"));
        Assert.Equal(4, await Suppliers.GetRecordCountAsync());
        Assert.Equal(0, await Suppliers.GetRecordCountDynamicWhereAsync(null, "Ghost", null, null, null, null, null, null, null, null, null));
    }
}
