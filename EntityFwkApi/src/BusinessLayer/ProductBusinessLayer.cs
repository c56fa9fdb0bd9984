/*
 * Wraps the product repository, converting each EF.Product into a Models.Product and passing
 * counts, inserts, updates and deletes straight through. Conversion also fills the related
 * Supplier and Category by querying the supplier and category business layers. It does so only for
 * rows whose navigation objects the repository loaded, so each such product can cost up to two
 * extra lookups, awaited one after another. Reads with a sort string either pass the normalized
 * string to the repository for paging, or load all rows and sort them in memory with
 * SortByExpressionAsync and the static comparison delegates. GetSortExpression supplies ProductID
 * when no sort is given.
 */
using EntityFwkApi.DataRepository;
using EntityFwkApi.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Product = EntityFwkApi.Models.Product;

namespace EntityFwkApi.BusinessLayer;

/// <summary>
/// Depends on the supplier and category business layers as well as the product repository. The two
/// business layers are used only to fill a product's related objects during conversion.
/// </summary>
public class ProductBusinessLayer : IProductBusinessLayer
{
    private readonly IProductRepository _productRepository;
    private readonly ISupplierBusinessLayer _supplierBusinessLayer;
    private readonly ICategoryBusinessLayer _categoryBusinessLayer;

    public ProductBusinessLayer(IProductRepository productRepository, ISupplierBusinessLayer supplierBusinessLayer, ICategoryBusinessLayer categoryBusinessLayer)
    {
        _productRepository = productRepository;
        _supplierBusinessLayer = supplierBusinessLayer;
        _categoryBusinessLayer = categoryBusinessLayer;
    }

    #region  CRUD Stored Procedure Wrappers

    /// <summary>
    /// Returns null when no row is found; otherwise Supplier and Category are filled only if the
    /// repository loaded those navigations.
    /// </summary>
    public async Task<Models.Product> SelectByPrimaryKeyAsync(int productID)
    {
        var efProduct = await _productRepository.SelectByPrimaryKeyAsync(productID);
        Models.Product objProduct = await ConvertEFtoBusLayrAsync(efProduct);
        return objProduct;
    }

    public async Task<int> GetRecordCountAsync()
    {
         return await _productRepository.GetRecordCountAsync();
    }

    /// <summary>
    /// The nullable id is forwarded unchanged; how a null filter is treated is decided by the
    /// repository.
    /// </summary>
    public async Task<int> GetRecordCountBySupplierIDAsync(int? supplierID)
    {
        return await _productRepository.GetRecordCountBySupplierIDAsync(supplierID);
    }

    public async Task<int> GetRecordCountByCategoryIDAsync(int? categoryID)
    {
        return await _productRepository.GetRecordCountByCategoryIDAsync(categoryID);
    }

    public async Task<int> GetRecordCountDynamicWhereAsync(int? productID, string? productName, int? supplierID, int? categoryID, string? quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued)
    {
        return await _productRepository.GetRecordCountDynamicWhereAsync(productID, productName, supplierID, categoryID, quantityPerUnit, unitPrice, unitsInStock, unitsOnOrder, reorderLevel, discontinued);
    }

    /// <summary>
    /// Rows comes first here, but the repository takes sort, start index, rows, so the arguments
    /// are reordered on the call. A " desc" suffix survives GetSortExpression and reaches the
    /// repository as is.
    /// </summary>
    public async Task<List<Product>> SelectSkipAndTakeAsync(int rows,  int startRowIndex, string sortByExpression)
    {
        sortByExpression = GetSortExpression(sortByExpression);
        var efProductCol = await _productRepository.SelectSkipAndTakeAsync(sortByExpression, startRowIndex, rows);
        var objProductsList = await ConvertListEFtoBusLayrAsync(efProductCol);
        return objProductsList;
    }

    /// <summary>
    /// Same paging path as SelectSkipAndTakeAsync, with the supplier filter appended as the last
    /// repository argument.
    /// </summary>
    public async Task<List<Product>> SelectSkipAndTakeBySupplierIDAsync(int rows,  int startRowIndex, string sortByExpression, int? supplierID)
    {
        sortByExpression = GetSortExpression(sortByExpression);
        var efProductCol = await _productRepository.SelectSkipAndTakeBySupplierIDAsync(sortByExpression, startRowIndex, rows, supplierID);
        var objProductsList = await ConvertListEFtoBusLayrAsync(efProductCol);
        return objProductsList;
    }

    /// <summary>
    /// Same paging path, with the category filter appended as the last repository argument.
    /// </summary>
    public async Task<List<Product>> SelectSkipAndTakeByCategoryIDAsync(int rows,  int startRowIndex, string sortByExpression, int? categoryID)
    {
        sortByExpression = GetSortExpression(sortByExpression);
        var efProductCol = await _productRepository.SelectSkipAndTakeByCategoryIDAsync(sortByExpression, startRowIndex, rows, categoryID);
        var objProductsList = await ConvertListEFtoBusLayrAsync(efProductCol);
        return objProductsList;
    }

    /// <summary>
    /// The ten filter values go to the repository in the order they arrive, followed by sort, start
    /// index and page size.
    /// </summary>
    public async Task<List<Product>> SelectSkipAndTakeDynamicWhereAsync(int? productID, string? productName, int? supplierID, int? categoryID, string? quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued, int rows, int startRowIndex, string sortByExpression)
    {
        sortByExpression = GetSortExpression(sortByExpression);
        var efProductCol = await _productRepository.SelectSkipAndTakeDynamicWhereAsync(productID, productName, supplierID, categoryID, quantityPerUnit, unitPrice, unitsInStock, unitsOnOrder, reorderLevel, discontinued, sortByExpression, startRowIndex, rows);
        var objProductsList = await ConvertListEFtoBusLayrAsync(efProductCol);
        return objProductsList;
    }

    public async Task<List<Product>> SelectAllAsync()
    {
        var efProductCol = await _productRepository.SelectAllAsync();
        var objProductsList = await ConvertListEFtoBusLayrAsync(efProductCol);
        return objProductsList;
    }

    /// <summary>
    /// All rows, with their related lookups, are loaded and converted before the in-memory sort, so
    /// this costs more than a paged read on a large table.
    /// </summary>
    public async Task<List<Product>> SelectAllAsync(string sortByExpression)
    {
        var efProductCol = await _productRepository.SelectAllAsync();
        var objProductsList = await ConvertListEFtoBusLayrAsync(efProductCol);
        return await SortByExpressionAsync(objProductsList, GetSortExpression(sortByExpression));
    }

    public async Task<List<Product>> SelectAllDynamicWhereAsync(int? productID, string? productName, int? supplierID, int? categoryID, string? quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued)
    {
        var efProductCol = await _productRepository.SelectAllDynamicWhereAsync(productID, productName, supplierID, categoryID, quantityPerUnit, unitPrice, unitsInStock, unitsOnOrder, reorderLevel, discontinued);
        var objProductsList = await ConvertListEFtoBusLayrAsync(efProductCol);
        return objProductsList;
    }

    /// <summary>
    /// Filtering is done by the repository; only the sort happens here.
    /// </summary>
    public async Task<List<Product>> SelectAllDynamicWhereAsync(int? productID, string? productName, int? supplierID, int? categoryID, string? quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued, string sortByExpression)
    {
        var efProductCol = await _productRepository.SelectAllDynamicWhereAsync(productID, productName, supplierID, categoryID, quantityPerUnit, unitPrice, unitsInStock, unitsOnOrder, reorderLevel, discontinued);
        var objProductsList = await ConvertListEFtoBusLayrAsync(efProductCol);
        return await SortByExpressionAsync(objProductsList, GetSortExpression(sortByExpression));
    }

    public async Task<List<Product>> SelectProductDropDownListDataAsync()
    {
        var efProductCol = await _productRepository.SelectProductDropDownListDataAsync();
        var objProductsList = await ConvertListEFtoBusLayrAsync(efProductCol);
        return objProductsList;
    }

    /// <summary>
    /// Sorts the list in place and returns the same instance. Descending is detected
    /// case-insensitively by " desc" with its leading space, then removed. For ascending only "
    /// ASC" and " asc" are stripped, so "UnitPrice Asc" matches no case. A column name that matches
    /// no case leaves the incoming order, which is still reversed for descending.
    /// </summary>
    public async Task<List<Product>> SortByExpressionAsync(List<Product> objProductsList, string sortExpression)
    {
        var isSortDescending = sortExpression.ToLower().Contains(" desc");

        if (isSortDescending)
        {
            sortExpression = sortExpression.Replace(" desc", "", StringComparison.OrdinalIgnoreCase);
        }
        else
        {
            sortExpression = sortExpression.Replace(" ASC", "");
            sortExpression = sortExpression.Replace(" asc", "");
        }

        // Case-sensitive model property names; for example "UnitPrice desc" is reduced to
        // "UnitPrice" and sorted by price before the reverse.
        switch (sortExpression)
        {
            case "ProductID":
                // Runs on a thread-pool thread and mutates the caller's list.
                await Task.Run(() => objProductsList.Sort(ByProductID));
                break;
            case "ProductName":
                await Task.Run(() => objProductsList.Sort(ByProductName));
                break;
            case "SupplierID":
                await Task.Run(() => objProductsList.Sort(BySupplierID));
                break;
            case "CategoryID":
                await Task.Run(() => objProductsList.Sort(ByCategoryID));
                break;
            case "QuantityPerUnit":
                await Task.Run(() => objProductsList.Sort(ByQuantityPerUnit));
                break;
            case "UnitPrice":
                await Task.Run(() => objProductsList.Sort(ByUnitPrice));
                break;
            case "UnitsInStock":
                await Task.Run(() => objProductsList.Sort(ByUnitsInStock));
                break;
            case "UnitsOnOrder":
                await Task.Run(() => objProductsList.Sort(ByUnitsOnOrder));
                break;
            case "ReorderLevel":
                await Task.Run(() => objProductsList.Sort(ByReorderLevel));
                break;
            case "Discontinued":
                await Task.Run(() => objProductsList.Sort(ByDiscontinued));
                break;
        }

        // Reversal turns ascending into descending: unit prices null, 5, 2 sort to null, 2, 5 and
        // then become 5, 2, null, so nulls end up last.
        if (isSortDescending)
            objProductsList.Reverse();

        return objProductsList;
    }

    public async Task<int> InsertAsync(Product objProduct)
    {
        return await _productRepository.InsertAsync(objProduct);
    }

    public async Task UpdateAsync(Product objProduct)
    {
        await _productRepository.UpdateAsync(objProduct);
    }

    public async Task DeleteAsync(int productID)
    {
        await _productRepository.DeleteAsync(productID);
    }

    /// <summary>
    /// Deletes run sequentially in list order. An exception stops the loop, and the earlier ids
    /// have already been sent to DeleteAsync. An empty list does nothing.
    /// </summary>
    public async Task DeleteMultipleAsync(List<int> productIDList)
    {
        foreach (var id in productIDList)
        {
            await _productRepository.DeleteAsync(id);
        }
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Null, empty or exactly " asc" becomes "ProductID"; otherwise every lowercase " asc" is
    /// removed. "ProductName asc" becomes "ProductName", while "ProductName desc" and "ProductName
    /// ASC" are returned unchanged.
    /// </summary>
    private string GetSortExpression(string sortByExpression)
    {
        if (string.IsNullOrEmpty(sortByExpression) || sortByExpression == " asc")
            sortByExpression = "ProductID";

        // Parse out the ' asc' from the ByExpression parameter
        else if (sortByExpression.Contains(" asc"))
            sortByExpression = sortByExpression.Replace(" asc", "");

        return sortByExpression;
    }

    /// <summary>
    /// Returns null when the repository returns null and skips null entries. Products are converted
    /// one at a time, each awaiting its own related lookups before the next starts.
    /// </summary>
    private async Task<List<Models.Product>> ConvertListEFtoBusLayrAsync(List<EF.Product> efProductCol)
    {
        List<Models.Product> objProductsList = null;

        if (efProductCol != null)
        {
            objProductsList = new List<Models.Product>();

            foreach (var efProduct in efProductCol)
            {
                Models.Product objProduct = await ConvertEFtoBusLayrAsync(efProduct);
                if (objProduct != null)
                    objProductsList.Add(objProduct);
            }
        }

        return objProductsList;
    }

    /// <summary>
    /// The scalar columns are copied first; the EF side uses Id-suffixed names such as ProductId,
    /// which map to the model's ID-suffixed names.
    /// </summary>
    private async Task<Models.Product> ConvertEFtoBusLayrAsync(EF.Product efProduct)
    {
        Models.Product objProduct = null;

        if (efProduct != null)
        {
            objProduct = new Models.Product();
            objProduct.ProductID = efProduct.ProductId;
            objProduct.ProductName = efProduct.ProductName;
            objProduct.SupplierID = efProduct.SupplierId;
            objProduct.CategoryID = efProduct.CategoryId;
            objProduct.QuantityPerUnit = efProduct.QuantityPerUnit;
            objProduct.UnitPrice = efProduct.UnitPrice;
            objProduct.UnitsInStock = efProduct.UnitsInStock;
            objProduct.UnitsOnOrder = efProduct.UnitsOnOrder;
            objProduct.ReorderLevel = efProduct.ReorderLevel;
            objProduct.Discontinued = efProduct.Discontinued;

            //If SupplierID is not null and the EF Supplier is loaded, get the Supplier from backing store
            if (objProduct.SupplierID.HasValue)
            {
                // Both a supplier id and a loaded navigation are required. A product whose
                // Supplier the repository did not include keeps its Supplier property unassigned,
                // even when SupplierID has a value.
                if (efProduct.Supplier != null)
                {
                    //Have to construct Supplier object from EF DbContext Product object because more
                    //than one EF object can't be alive for the same backing store row
                    //See https://stackoverflow.com/questions/24681240/an-object-with-the-same-key-already-exists-in-the-objectstatemanager-the-object

                    var objSupplier = new Supplier();
                    objSupplier.SupplierID = efProduct.Supplier.SupplierID;
                    objSupplier.CompanyName = efProduct.Supplier.CompanyName;
                    objSupplier.ContactName = efProduct.Supplier.ContactName;
                    objSupplier.ContactTitle = efProduct.Supplier.ContactTitle;
                    objSupplier.Address = efProduct.Supplier.Address;
                    objSupplier.City = efProduct.Supplier.City;
                    objSupplier.Region1 = efProduct.Supplier.Region1;
                    objSupplier.PostalCode = efProduct.Supplier.PostalCode;
                    objSupplier.Country = efProduct.Supplier.Country;
                    objSupplier.Phone = efProduct.Supplier.Phone;
                    objSupplier.Fax = efProduct.Supplier.Fax;
                    objSupplier.HomePage = efProduct.Supplier.HomePage;

                    // The Supplier assigned to the product is the result of a fresh lookup through
                    // the supplier business layer, keyed by the product's SupplierID.
                    if (objProduct.SupplierID.HasValue)
                        objProduct.Supplier = await _supplierBusinessLayer.SelectByPrimaryKeyAsync(objProduct.SupplierID.Value);
                    else
                        objProduct.Supplier = null;
                }
            }

            //If CategoryID is not null and the EF Category is loaded, get the Category from backing store
            if (objProduct.CategoryID.HasValue)
            {
                // Same rule as for the supplier: without a loaded Category navigation, no category
                // lookup is made and Category is left unassigned.
                if (efProduct.Category != null)
                {
                    //Have to construct Category object from EF DbContext Product object because more
                    //than one EF object can't be alive for the same backing store row
                    //See https://stackoverflow.com/questions/24681240/an-object-with-the-same-key-already-exists-in-the-objectstatemanager-the-object

                    var objCategory = new Category();
                    objCategory.CategoryID = efProduct.Category.CategoryID;
                    objCategory.CategoryName = efProduct.Category.CategoryName;
                    objCategory.Description = efProduct.Category.Description;

                    // The Category assigned comes from a lookup through the category business
                    // layer and is null if that lookup returns null.
                    if (objProduct.CategoryID.HasValue)
                        objProduct.Category = await _categoryBusinessLayer.SelectByPrimaryKeyAsync(objProduct.CategoryID.Value);
                    else
                        objProduct.Category = null;
                }
            }
        }

        return objProduct;
    }

    /// <summary>
    /// Explicit interface implementation, reachable only through an IProductBusinessLayer
    /// reference.
    /// </summary>
    string IProductBusinessLayer.JustAnExampleBusinessLayerMethod()
    {
        return "Implementation for the JustAnExampleBusinessLayerMember() located in the IProductBusinessLayer directly under the BusinessLayer folder";
    }

    /// <summary>
    /// Public static comparison delegates used by SortByExpressionAsync. The nullable columns use
    /// Nullable.Compare, which orders null before any value.
    /// </summary>
    public static Comparison<Product> ByProductID = delegate (Product x, Product y)
    {
        return x.ProductID.CompareTo(y.ProductID);
    };
    /// <summary>
    /// Null names compare as empty strings, so they come first in ascending order; string.CompareTo
    /// is culture-sensitive.
    /// </summary>
    public static Comparison<Product> ByProductName = delegate (Product x, Product y)
    {
        var xProductName = x.ProductName ?? string.Empty;
        var yProductName = y.ProductName ?? string.Empty;
        return xProductName.CompareTo(yProductName);
    };
    /// <summary>
    /// Products without a supplier sort before every product that has one.
    /// </summary>
    public static Comparison<Product> BySupplierID = delegate (Product x, Product y)
    {
        return Nullable.Compare(x.SupplierID, y.SupplierID);
    };
    public static Comparison<Product> ByCategoryID = delegate (Product x, Product y)
    {
        return Nullable.Compare(x.CategoryID, y.CategoryID);
    };
    /// <summary>
    /// Same null-as-empty-string handling as ByProductName.
    /// </summary>
    public static Comparison<Product> ByQuantityPerUnit = delegate (Product x, Product y)
    {
        var xQuantityPerUnit = x.QuantityPerUnit ?? string.Empty;
        var yQuantityPerUnit = y.QuantityPerUnit ?? string.Empty;
        return xQuantityPerUnit.CompareTo(yQuantityPerUnit);
    };
    /// <summary>
    /// Null prices sort lowest, for example null before 2.50 before 10.00.
    /// </summary>
    public static Comparison<Product> ByUnitPrice = delegate (Product x, Product y)
    {
        return Nullable.Compare(x.UnitPrice, y.UnitPrice);
    };
    public static Comparison<Product> ByUnitsInStock = delegate (Product x, Product y)
    {
        return Nullable.Compare(x.UnitsInStock, y.UnitsInStock);
    };
    public static Comparison<Product> ByUnitsOnOrder = delegate (Product x, Product y)
    {
        return Nullable.Compare(x.UnitsOnOrder, y.UnitsOnOrder);
    };
    public static Comparison<Product> ByReorderLevel = delegate (Product x, Product y)
    {
        return Nullable.Compare(x.ReorderLevel, y.ReorderLevel);
    };
    /// <summary>
    /// Compared directly with CompareTo, with none of the null handling used for the nullable
    /// columns.
    /// </summary>
    public static Comparison<Product> ByDiscontinued = delegate (Product x, Product y)
    {
        return x.Discontinued.CompareTo(y.Discontinued);
    };
    #endregion
}
