/*
 * Drives the running site through an HTTP client that does not follow redirects, so each test can
 * check where a post sends the browser before loading that page. The site and its database are
 * shared by the whole collection, so every product name carries a fresh GUID and rows are found
 * again by a name filter rather than by count or position. Form posts go through PostForm, which
 * first loads a page to take its antiforgery token.
 */
using System.Net;
using System.Text;
using System.Text.Json;

namespace EntityFwkApi.Tests;

[Collection("site")]
public class ProductControllerTests
{
    private readonly HttpClient _browser;

    public ProductControllerTests(ProductSite site)
    {
        _browser = site.Browser();
    }

    private static string Name(string prefix) => $"{prefix}-{Guid.NewGuid():N}";

    [Fact]
    public async Task Add_RedirectsAndTheProductComesBackFromGridData()
    {
        var name = Name("Chai");

        var response = await _browser.PostForm("/Product/Add", new() { ["ProductName"] = name, ["SupplierID"] = "1", ["CategoryID"] = "1", ["UnitPrice"] = "18.5" });

        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Equal("/Product/ListCrud", response.Headers.Location.OriginalString);
        // Newest rows come first when sorting by key descending, so the row just added is on the
        // first page; JSON properties arrive in camel case.
        var rows = await _browser.Grid("/Product/GridData?sidx=ProductID&sord=desc&page=1&rows=500");
        Assert.Equal(18.5m, rows.Single(r => r.GetProperty("productName").GetString() == name).GetProperty("unitPrice").GetDecimal());
    }

    [Fact]
    public async Task Add_WithInvalidUnitPrice_AnswersTheFormAgainAndAddsNothing()
    {
        var name = Name("Bad");

        var response = await _browser.PostForm("/Product/Add", new() { ["ProductName"] = name, ["UnitPrice"] = "abc" });

        var page = await response.Content.ReadAsStringAsync();
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // The form is answered again with status 200, the binding error shown with its apostrophes
        // HTML-encoded, and the supplier and category lists filled once more.
        Assert.Contains("The value &#x27;abc&#x27; is not valid for UnitPrice.", page);
        Assert.Contains("<option value=\"4\">Tokyo Traders</option>", page);
        Assert.Contains("<option value=\"8\">Seafood</option>", page);
        Assert.Empty(await _browser.ByName(name));
    }

    [Fact]
    public async Task Update_ChangesAnExistingProduct()
    {
        var id = await _browser.AddProduct(Name("Old"));
        var name = Name("New");

        // The form is fetched from the same update URL for its token, and the key is sent both in
        // the path and as a field.
        var response = await _browser.PostForm($"/Product/Update/{id}", new() { ["ProductID"] = id.ToString(), ["ProductName"] = name, ["SupplierID"] = "2", ["CategoryID"] = "3", ["UnitPrice"] = "7" });

        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        var row = (await _browser.ByName(name)).Single();
        Assert.Equal((id, 2, 3), (row.GetProperty("productID").GetInt32(), row.GetProperty("supplierID").GetInt32(), row.GetProperty("categoryID").GetInt32()));
    }

    [Fact]
    public async Task Update_OfMissingId_RedirectsToListCrudAndChangesNothing()
    {
        var name = Name("Ghost");

        var response = await _browser.PostForm("/Product/Update/99999", new() { ["ProductID"] = "99999", ["ProductName"] = name, ["CategoryID"] = "1" });

        Assert.Equal("/Product/ListCrud", response.Headers.Location.OriginalString);
        // The missing key is not turned into an insert: no row carries the name afterwards.
        Assert.Empty(await _browser.ByName(name));
    }

    [Fact]
    public async Task Details_ShowsTheProductsValuesReadOnly()
    {
        var name = Name("Shown");
        var id = await _browser.AddProduct(name, supplierID: 3, categoryID: 2);

        var page = await _browser.GetStringAsync($"/Product/Details/{id}");

        Assert.Contains($"value=\"{name}\"", page);
        // The stored supplier 3 comes back as the selected option, while the disabled fieldset and
        // the absence of a submit button keep the page read-only.
        Assert.Contains("<option selected=\"selected\" value=\"3\">", page);
        Assert.Contains("<fieldset disabled=\"disabled\">", page);
        Assert.DoesNotContain("type=\"submit\"", page);
    }

    [Fact]
    public async Task Unbound_PostRedirectsToUnboundWhichShowsTheMessage()
    {
        var response = await _browser.PostForm("/Product/Unbound", new() { ["ProductName"] = "Anything" });

        Assert.Equal("/Product/Unbound", response.Headers.Location.OriginalString);
        // The message is read from a separate GET after the redirect, so it has to outlast the
        // post's own response.
        var page = await _browser.GetStringAsync("/Product/Unbound");
        Assert.Contains("The record was processed.", page);
    }

    [Fact]
    public async Task GridDataWithFilters_ByProductName()
    {
        var prefix = Name("Filter");
        await _browser.AddProduct(prefix + "-b");
        await _browser.AddProduct(prefix + "-a");

        // ByName matches both names sharing the prefix and sorts by name, so -a precedes -b though
        // it was added second.
        var rows = await _browser.ByName(prefix);

        Assert.Equal(new[] { prefix + "-a", prefix + "-b" }, rows.Select(r => r.GetProperty("productName").GetString()));
    }

    [Fact]
    public async Task GridDataBySupplierIDAndByCategoryID()
    {
        var name = Name("Kept");
        await _browser.AddProduct(name, supplierID: 4, categoryID: 7);

        static bool Holds(JsonElement[] rows, string name) => rows.Any(r => r.GetProperty("productName").GetString() == name);
        Assert.True(Holds(await _browser.Grid("/Product/GridDataBySupplierID?page=1&rows=500&supplierID=4"), name));
        // The same product must be absent under a different supplier and category, so the filters
        // are not simply ignored.
        Assert.False(Holds(await _browser.Grid("/Product/GridDataBySupplierID?page=1&rows=500&supplierID=3"), name));
        Assert.True(Holds(await _browser.Grid("/Product/GridDataByCategoryID?page=1&rows=500&categoryID=7"), name));
        Assert.False(Holds(await _browser.Grid("/Product/GridDataByCategoryID?page=1&rows=500&categoryID=6"), name));
    }

    [Fact]
    public async Task DeleteMultiple_DeletesAllOrNothing()
    {
        var prefix = Name("Multi");
        var first = await _browser.AddProduct(prefix + "-1");
        var second = await _browser.AddProduct(prefix + "-2");

        // The token comes from the list page but the post goes to DeleteMultiple; ids are joined
        // by semicolons, and one id that is not a number leaves both products in place, the valid
        // one included.
        await _browser.PostForm("/Product/ListMultipleDelete", new() { ["ids"] = $"{first};x" }, "/Product/DeleteMultiple");
        Assert.Equal(2, (await _browser.ByName(prefix)).Length);

        var response = await _browser.PostForm("/Product/ListMultipleDelete", new() { ["ids"] = $"{first};{second}" }, "/Product/DeleteMultiple");
        Assert.Contains("\"success\":true", await response.Content.ReadAsStringAsync());
        Assert.Empty(await _browser.ByName(prefix));
    }

    [Fact]
    public async Task Delete_RemovesTheProduct()
    {
        var name = Name("Gone");
        var id = await _browser.AddProduct(name);

        // An empty form still gets the token from the list page before the delete post.
        var response = await _browser.PostForm("/Product/ListCrud", new(), $"/Product/Delete/{id}");

        Assert.Equal("/Product/ListCrud", response.Headers.Location.OriginalString);
        Assert.Empty(await _browser.ByName(name));
    }

    [Fact]
    public async Task DeletePosts_WithoutTheAntiforgeryToken_AreRefusedAndDeleteNothing()
    {
        var name = Name("Kept");
        var id = (await _browser.AddProduct(name)).ToString();

        // Each of the three deleting endpoints gets a plain post with no token, and each must
        // answer 400 before touching the row.
        foreach (var (url, fields) in new[] { ($"/Product/Delete/{id}", new Dictionary<string, string>()), ("/Product/DeleteMultiple", new() { ["ids"] = id }), ("/Product/ListCrud", new() { ["inputSubmit"] = "Submit", ["serializedData"] = id }) })
        {
            var response = await _browser.PostAsync(url, new FormUrlEncodedContent(fields));
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }

        Assert.Single(await _browser.ByName(name));
    }

    [Fact]
    public async Task ListCrudPost_WithSubmit_DeletesTheListedIds()
    {
        var prefix = Name("Crud");
        var first = await _browser.AddProduct(prefix + "-1");
        var second = await _browser.AddProduct(prefix + "-2");

        // With inputSubmit set, serializedData is read as a semicolon list of keys to delete.
        await _browser.PostForm("/Product/ListCrud", new() { ["inputSubmit"] = "Submit", ["serializedData"] = $"{first};{second}" });

        Assert.Empty(await _browser.ByName(prefix));
    }

    [Fact]
    public async Task ListInlineAddAndUpdate()
    {
        var name = Name("Inline");
        // Serializing the text gives a JSON string literal, so each inline action receives the
        // product JSON quoted and escaped inside a string.
        static StringContent Body(string product) => new(System.Text.Json.JsonSerializer.Serialize(product), Encoding.UTF8, "application/json");

        var added = await _browser.PostAsync("/Product/ListInlineAdd", Body($"{{\"ProductName\":\"{name}\",\"SupplierID\":1,\"CategoryID\":2}}"));
        Assert.Contains("\"success\":true", await added.Content.ReadAsStringAsync());
        // The key is looked up by name, not read from the add response.
        var id = (await _browser.ByName(name)).Single().GetProperty("productID").GetInt32();

        var updated = await _browser.PostAsync("/Product/ListInlineUpdate", Body($"{{\"ProductID\":{id},\"ProductName\":\"{name}-x\",\"SupplierID\":1,\"CategoryID\":2,\"UnitsInStock\":9}}"));
        Assert.Contains("\"success\":true", await updated.Content.ReadAsStringAsync());
        // The renamed row is found under its new name and holds the stock of 9 sent by the update.
        Assert.Equal(9, (await _browser.ByName(name + "-x")).Single().GetProperty("unitsInStock").GetInt32());
    }
}
