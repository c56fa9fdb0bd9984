using System.ComponentModel.DataAnnotations;
using EntityFwkApi.Context;
using EntityFwkApi.Domain;
using EntityFwkApi.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace EntityFwkApi.ViewModels;

/// <summary>
/// A product as the Viewer form posts it, with what the product pages show around it.
/// </summary>
public class ProductViewModel
{
    public int ProductID { get; set; }

    [Required]
    public string ProductName { get; set; }

    public int? SupplierID { get; set; }

    public int? CategoryID { get; set; }

    public string QuantityPerUnit { get; set; }

    public decimal? UnitPrice { get; set; }

    public short? UnitsInStock { get; set; }

    public short? UnitsOnOrder { get; set; }

    public short? ReorderLevel { get; set; }

    public bool Discontinued { get; set; }

    /// <summary>
    /// The controller action that built the page: Add, Update, Details, Unbound or a list page.
    /// </summary>
    public string ActionName { get; set; }

    public CrudOperation Operation { get; set; }

    /// <summary>
    /// The page to return to, posted back as returnUrl.
    /// </summary>
    public string UrlReferrer { get; set; }

    /// <summary>
    /// The URL the form posts back to.
    /// </summary>
    public string ReActionUrl { get; set; }

    public List<SelectListItem> SupplierDdl { get; set; } = new();

    public List<SelectListItem> CategoryDdl { get; set; } = new();

    /// <summary>
    /// The rows of a list drawn on the server.
    /// </summary>
    public List<Product> Products { get; set; } = new();

    public Product ToDomain()
    {
        return new Product
        {
            ProductID = ProductID,
            ProductName = ProductName,
            SupplierID = SupplierID,
            CategoryID = CategoryID,
            QuantityPerUnit = QuantityPerUnit,
            UnitPrice = UnitPrice,
            UnitsInStock = UnitsInStock,
            UnitsOnOrder = UnitsOnOrder,
            ReorderLevel = ReorderLevel,
            Discontinued = Discontinued
        };
    }

    public void FillSupplierDdl()
    {
        SupplierDdl = UnitOfWorkBuilder.Current.SupplierBusinessLayer.SelectSupplierDropDownListDataAsync().GetAwaiter().GetResult()
            .Select(s => new SelectListItem(s.CompanyName, s.SupplierID.ToString(), s.SupplierID == SupplierID))
            .ToList();
    }

    public void FillCategoryDdl()
    {
        CategoryDdl = UnitOfWorkBuilder.Current.CategoryBusinessLayer.SelectCategoryDropDownListDataAsync().GetAwaiter().GetResult()
            .Select(c => new SelectListItem(c.CategoryName, c.CategoryID.ToString(), c.CategoryID == CategoryID))
            .ToList();
    }

    public void FillReActionUrl(HttpContext httpContext)
    {
        ReActionUrl = httpContext.Request.GetEncodedPathAndQuery();
    }
}
