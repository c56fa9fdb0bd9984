/*
 * These tests check the category business layer through NorthwindDatabase's Categories. Each test
 * expects the eight seeded categories at its start.
 */
using EntityFwkApi.Models;

namespace EntityFwkApi.Tests;

public class CategoryBusinessLayerTests : NorthwindDatabase
{
    /// <summary>
    /// Turns categories into their names, so results compare as ordered string arrays.
    /// </summary>
    private static string[] Names(List<Category> categories) => categories.Select(c => c.CategoryName).ToArray();

    [Fact]
    public async Task Insert_ReadsBackByKey()
    {
        var id = await Categories.InsertAsync(new Category { CategoryName = "Snacks", Description = "Crisps" });

        var category = await Categories.SelectByPrimaryKeyAsync(id);

        // The key comes after the eight seeded keys.
        Assert.Equal(9, id);
        Assert.Equal(("Snacks", "Crisps"), (category.CategoryName, category.Description));
    }

    [Fact]
    public async Task Update_ChangesTheRow()
    {
        await Categories.UpdateAsync(new Category { CategoryID = 4, CategoryName = "Dairy", Description = "Milk" });

        var category = await Categories.SelectByPrimaryKeyAsync(4);
        Assert.Equal(("Dairy", "Milk"), (category.CategoryName, category.Description));
    }

    [Fact]
    public async Task Lists_AllFilteredPagedAndDropDown()
    {
        Assert.Equal(8, (await Categories.SelectAllAsync()).Count);
        // A lowercase "desc" is accepted; descending by name puts Seafood, then Produce, first.
        Assert.Equal(new[] { "Seafood", "Produce" }, Names(await Categories.SelectAllAsync("CategoryName desc")).Take(2));
        // A null sort keeps key order 1 to 8.
        Assert.Equal(Enumerable.Range(1, 8), (await Categories.SelectAllAsync(null)).Select(c => c.CategoryID));
        // The name filter matches substrings: "ev" is found only in Beverages.
        Assert.Equal(new[] { "Beverages" }, Names(await Categories.SelectAllDynamicWhereAsync(null, "ev")));
        Assert.Equal(new[] { "Seafood", "Meat/Poultry", "Grains/Cereals" }, Names(await Categories.SelectAllDynamicWhereAsync(null, "ea", "CategoryName desc")));
        // The arguments are rows, then skip, then sort: in name order Beverages, Condiments,
        // Confections are skipped and the next two taken.
        Assert.Equal(new[] { "Dairy Products", "Grains/Cereals" }, Names(await Categories.SelectSkipAndTakeAsync(2, 3, "CategoryName")));
        // "ea" sorted by name gives Grains/Cereals, Meat/Poultry, Seafood; skipping one and taking
        // one leaves Meat/Poultry.
        Assert.Equal(new[] { "Meat/Poultry" }, Names(await Categories.SelectSkipAndTakeDynamicWhereAsync(null, "ea", 1, 1, "CategoryName")));

        var dropDown = await Categories.SelectCategoryDropDownListDataAsync();
        Assert.Equal(8, dropDown.Count);
        // The drop-down list loads names and keys, leaving Description null.
        Assert.All(dropDown, c => Assert.Null(c.Description));
    }

    [Fact]
    public async Task Counts_AllAndFiltered()
    {
        Assert.Equal(8, await Categories.GetRecordCountAsync());
        Assert.Equal(3, await Categories.GetRecordCountDynamicWhereAsync(null, "ea"));
        Assert.Equal(1, await Categories.GetRecordCountDynamicWhereAsync(3, null));
    }

    [Fact]
    public async Task SortByExpression_SortsInMemory()
    {
        var list = new List<Category> { new() { CategoryID = 1, CategoryName = "b" }, new() { CategoryID = 2, CategoryName = "c" }, new() { CategoryID = 3, CategoryName = "a" } };

        // The direction word is read in any case, "DESC" and "asc" alike.
        Assert.Equal(new[] { "c", "b", "a" }, Names(await Categories.SortByExpressionAsync(list, "CategoryName DESC")));
        Assert.Equal(new[] { 1, 2, 3 }, (await Categories.SortByExpressionAsync(list, "CategoryID asc")).Select(c => c.CategoryID));
    }

    [Fact]
    public async Task Delete_SingleAndByList()
    {
        await Categories.DeleteAsync(1);
        await Categories.DeleteMultipleAsync(new List<int> { 2, 3 });

        Assert.Equal(new[] { 4, 5, 6, 7, 8 }, (await Categories.SelectAllAsync()).Select(c => c.CategoryID));
    }

    [Fact]
    public async Task Rules_MissingKeyDescendingPageAndMissingUpdate()
    {
        Assert.Null(await Categories.SelectByPrimaryKeyAsync(99));

        Assert.Equal(new[] { "Seafood", "Produce" }, Names(await Categories.SelectSkipAndTakeAsync(2, 0, "CategoryName desc")));
        // Meat/Poultry is the middle of three matches, so the descending page gives the same row
        // as the ascending one.
        Assert.Equal(new[] { "Meat/Poultry" }, Names(await Categories.SelectSkipAndTakeDynamicWhereAsync(null, "ea", 1, 1, "CategoryName desc")));

        // Updating a missing key neither throws nor inserts a row.
        await Categories.UpdateAsync(new Category { CategoryID = 99, CategoryName = "Ghost" });
        Assert.Equal(8, await Categories.GetRecordCountAsync());
        Assert.Equal(0, await Categories.GetRecordCountDynamicWhereAsync(null, "Ghost"));
    }
}
