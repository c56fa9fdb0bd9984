/*
 * Starts the real program through WebApplicationFactory with its NorthwindOriginal connection
 * string pointed at a fresh temporary SQLite file, and gives tests clients that leave redirects
 * unfollowed. The collection definition shares one instance across the site test classes, and the
 * extension methods act as a browser would: fetch a form, copy its antiforgery token, post, then
 * read grid JSON back.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;

namespace EntityFwkApi.Tests;

/// <summary>
/// The started program on a temporary SQLite file, shared by the tests of the "site" collection.
/// </summary>
public sealed class ProductSite : WebApplicationFactory<Program>
{
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"northwind-site-{Guid.NewGuid():N}.db");

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:NorthwindOriginal", $"Data Source={_path}");
    }

    public HttpClient Browser() => CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

    protected override void Dispose(bool disposing)
    {
        // Pools are cleared after the host shuts down so no pooled connection keeps the file open
        // when it is deleted.
        base.Dispose(disposing);
        SqliteConnection.ClearAllPools();
        File.Delete(_path);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<ProductSite>
{
}

/// <summary>
/// What a browser does on the product pages: GET a form, read its antiforgery token, POST it.
/// </summary>
public static class BrowserSteps
{
    public static async Task<HttpResponseMessage> PostForm(this HttpClient browser, string formUrl, Dictionary<string, string> fields, string postUrl = null)
    {
        var form = await browser.GetStringAsync(formUrl);
        // The token is taken from the hidden input on the fetched page and added to the caller's
        // own field dictionary.
        fields["__RequestVerificationToken"] = Regex.Match(form, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        return await browser.PostAsync(postUrl ?? formUrl, new FormUrlEncodedContent(fields));
    }

    public static async Task<JsonElement[]> Grid(this HttpClient browser, string url)
    {
        using var json = JsonDocument.Parse(await browser.GetStringAsync(url));
        // Each element is cloned because the parsed document is disposed when the method returns.
        return json.RootElement.GetProperty("models").EnumerateArray().Select(m => m.Clone()).ToArray();
    }

    public static async Task<JsonElement[]> ByName(this HttpClient browser, string productName)
    {
        // The filter asks for ProductName with op cn, which matches longer names too; callers use
        // that to collect every row sharing a prefix.
        var filters = WebUtility.UrlEncode($"{{\"groupOp\":\"AND\",\"rules\":[{{\"field\":\"ProductName\",\"op\":\"cn\",\"data\":\"{productName}\"}}]}}");
        return await browser.Grid($"/Product/GridDataWithFilters?_search=true&rows=50&page=1&sidx=ProductName&sord=asc&filters={filters}");
    }

    public static async Task<int> AddProduct(this HttpClient browser, string productName, int supplierID = 1, int categoryID = 1)
    {
        await browser.PostForm("/Product/Add", new() { ["ProductName"] = productName, ["SupplierID"] = supplierID.ToString(), ["CategoryID"] = categoryID.ToString(), ["UnitPrice"] = "12.5" });
        // Single requires the name to be unique, which the GUID-based names used by callers
        // provide.
        return (await browser.ByName(productName)).Single().GetProperty("productID").GetInt32();
    }
}
