/*
 * Loads the product list pages of the shared site and checks what they embed and how list-level
 * posts behave, using GUID-prefixed names so rows from other tests in the collection do not
 * interfere.
 */
using System.Net;
using Newtonsoft.Json;

namespace EntityFwkApi.Tests;

[Collection("site")]
public class ProductListPagesTests
{
    private readonly HttpClient _browser;

    public ProductListPagesTests(ProductSite site)
    {
        _browser = site.Browser();
    }

    /// <summary>
    /// Entries ending in a quote match the exact GridData URL, not just a prefix of
    /// GridDataWithTotals or similar; the ListForeach link appears HTML-encoded, hence &amp;amp;.
    /// </summary>
    [Theory]
    [InlineData("ListReadOnly", "/Product/GridData\"")]
    [InlineData("ListCrud", "/Product/GridData\"")]
    [InlineData("ListTotals", "/Product/GridDataWithTotals\"")]
    [InlineData("ListSearch", "/Product/GridDataWithFilters\"")]
    [InlineData("ListScrollLoad", "/Product/GridData\"")]
    [InlineData("ListInline", "/Product/GridData\"")]
    [InlineData("ListForeach", "/Product/ListForeach?sidx=ProductName&amp;sord=asc")]
    [InlineData("ListMasterDetailGridBySupplierID", "/Product/GridDataBySupplierID")]
    [InlineData("ListMasterDetailGridByCategoryID", "/Product/GridDataByCategoryID")]
    [InlineData("ListMasterDetailSubGridBySupplierID", "/Product/GridDataBySupplierID")]
    [InlineData("ListMasterDetailSubGridByCategoryID", "/Product/GridDataByCategoryID")]
    [InlineData("ListMultipleDelete", "/Product/GridData\"")]
    [InlineData("ListGroupedBySupplierID", "/Product/GridDataGroupedBySupplierID")]
    [InlineData("ListGroupedByCategoryID", "/Product/GridDataGroupedByCategoryID")]
    [InlineData("ListTotalsGroupedBySupplierID", "/Product/GridDataTotalsGroupedBySupplierID")]
    [InlineData("ListTotalsGroupedByCategoryID", "/Product/GridDataTotalsGroupedByCategoryID")]
    [InlineData("ListBySupplierID?supplierID=2", "/Product/GridDataBySupplierID")]
    [InlineData("ListByCategoryID?categoryID=2", "/Product/GridDataByCategoryID")]
    public async Task ListPage_AnswersNamingItsDataAction(string page, string dataAction)
    {
        var response = await _browser.GetAsync("/Product/" + page);

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains(dataAction, await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task ListForeach_DrawsTheRowsSortedOnTheServer()
    {
        var prefix = $"Foreach-{Guid.NewGuid():N}";
        await _browser.AddProduct(prefix + "-a");
        await _browser.AddProduct(prefix + "-b");

        // Sorting by key descending puts the later -b before -a, and the second check makes sure
        // -a is on the page at all.
        var page = await _browser.GetStringAsync("/Product/ListForeach?sidx=ProductID&sord=desc");

        Assert.True(page.IndexOf(prefix + "-b") < page.IndexOf(prefix + "-a") && page.IndexOf(prefix + "-a") > 0);
    }

    [Fact]
    public async Task ListCrudSave_WritesEachRowAndReportsTheRowsThatFail()
    {
        var prefix = $"Saved-{Guid.NewGuid():N}";
        var id = await _browser.AddProduct(prefix + "-old");
        // The rows cover an unknown key, a new row without a name, a valid new row and an edit of
        // the row just added; rows with key 0 end up inserted.
        var rows = new object[]
        {
            new { ProductID = 99999, ProductName = prefix + "-missing", CategoryID = 1 },
            new { ProductID = 0, ProductName = (string)null, CategoryID = 1 },
            new { ProductID = 0, ProductName = prefix + "-new", SupplierID = 1, CategoryID = 1 },
            new { ProductID = id, ProductName = prefix + "-edited", SupplierID = 2, CategoryID = 1 }
        };

        // Without inputSubmit, serializedData is read as JSON rows to save rather than keys to
        // delete; Newtonsoft keeps the property names in Pascal case.
        var response = await _browser.PostForm("/Product/ListCrud", new() { ["serializedData"] = JsonConvert.SerializeObject(rows) });

        Assert.Contains("Some errors occurred", await response.Content.ReadAsStringAsync());
        // The failing rows are reported, yet the valid ones are still written: the old name is
        // gone, the unknown key created nothing, and only the edited and new rows remain, sorted
        // by name.
        Assert.Equal(new[] { prefix + "-edited", prefix + "-new" }, (await _browser.ByName(prefix)).Select(r => r.GetProperty("productName").GetString()));
    }

    [Fact]
    public async Task ListBySupplierID_ShowsTheSuppliersName()
    {
        var page = await _browser.GetStringAsync("/Product/ListBySupplierID?supplierID=4");

        Assert.Contains("<h1>Tokyo Traders</h1>", page);
    }

    [Fact]
    public async Task UpdateOfMissingId_EndsOnListCrudShowingRecordNotFound()
    {
        var response = await _browser.PostForm("/Product/Update/99999", new() { ["ProductID"] = "99999", ["ProductName"] = "Nobody" });

        // Redirects are not followed automatically, so the Location header is loaded by hand to
        // see the message on the next page.
        var page = await _browser.GetStringAsync(response.Headers.Location.OriginalString);

        Assert.Contains("The record was not found.", page);
    }
}
