/*
 * Wraps the category repository, turning each EF.Category it returns into a Models.Category by
 * copying CategoryID, CategoryName and Description, and passes inserts, updates, deletes and
 * counts straight through. Paged reads hand a normalized sort string to the repository. The
 * SelectAll and SelectAllDynamicWhere overloads that take a sort string instead load every
 * matching row and sort it in memory through SortByExpressionAsync. GetSortExpression runs before
 * either path, so an empty sort falls back to CategoryID. The class holds no state besides the
 * injected repository.
 */
using EntityFwkApi.DataRepository;
using EntityFwkApi.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Category = EntityFwkApi.Models.Category;

namespace EntityFwkApi.BusinessLayer;

public class CategoryBusinessLayer : ICategoryBusinessLayer
{
    private readonly ICategoryRepository _categoryRepository;

    public CategoryBusinessLayer(ICategoryRepository categoryRepository)
    {
        _categoryRepository = categoryRepository;
    }

    #region  CRUD Stored Procedure Wrappers

    /// <summary>
    /// Returns null when the repository yields no row, because ConvertEFtoBusLayr maps a null EF
    /// entity to null.
    /// </summary>
    public async Task<Models.Category> SelectByPrimaryKeyAsync(int categoryID)
    {
        var efCategory = await _categoryRepository.SelectByPrimaryKeyAsync(categoryID);
        Models.Category objCategory = ConvertEFtoBusLayr(efCategory);

        return objCategory;
    }

    public async Task<int> GetRecordCountAsync()
    {
         return await _categoryRepository.GetRecordCountAsync();
    }

    public async Task<int> GetRecordCountDynamicWhereAsync(int? categoryID, string? categoryName)
    {
        return await _categoryRepository.GetRecordCountDynamicWhereAsync(categoryID, categoryName);
    }

    /// <summary>
    /// The sort string goes to the repository after GetSortExpression: "CategoryName asc" arrives
    /// as "CategoryName" and an empty string as "CategoryID", while a " desc" suffix is left in
    /// place. Rows comes first here, but the repository takes sort, start index, rows, so the
    /// arguments are reordered on the call.
    /// </summary>
    public async Task<List<Category>> SelectSkipAndTakeAsync(int rows,  int startRowIndex, string sortByExpression)
    {
        sortByExpression = GetSortExpression(sortByExpression);
        var efCategoryCol = await _categoryRepository.SelectSkipAndTakeAsync(sortByExpression, startRowIndex, rows);
        var objCategoriesList = ConvertListEFtoBusLayr(efCategoryCol);
        return objCategoriesList;
    }

    public async Task<List<Category>> SelectSkipAndTakeDynamicWhereAsync(int? categoryID, string? categoryName, int rows, int startRowIndex, string sortByExpression)
    {
        sortByExpression = GetSortExpression(sortByExpression);
        var efCategoryCol = await _categoryRepository.SelectSkipAndTakeDynamicWhereAsync(categoryID, categoryName, sortByExpression, startRowIndex, rows);
        var objCategoriesList = ConvertListEFtoBusLayr(efCategoryCol);
        return objCategoriesList;
    }

    public async Task<List<Category>> SelectAllAsync()
    {
        var efCategoryCol = await _categoryRepository.SelectAllAsync();
        var objCategoriesList = ConvertListEFtoBusLayr(efCategoryCol);
        return objCategoriesList;
    }

    /// <summary>
    /// All rows are loaded and converted before the in-memory sort, so the cost grows with the
    /// whole table rather than with one page.
    /// </summary>
    public async Task<List<Category>> SelectAllAsync(string sortByExpression)
    {
        var efCategoryCol = await _categoryRepository.SelectAllAsync();
        var objCategoriesList = ConvertListEFtoBusLayr(efCategoryCol);
        return await SortByExpressionAsync(objCategoriesList, GetSortExpression(sortByExpression));
    }

    public async Task<List<Category>> SelectAllDynamicWhereAsync(int? categoryID, string? categoryName)
    {
        var efCategoryCol = await _categoryRepository.SelectAllDynamicWhereAsync(categoryID, categoryName);
        var objCategoriesList = ConvertListEFtoBusLayr(efCategoryCol);
        return objCategoriesList;
    }

    public async Task<List<Category>> SelectAllDynamicWhereAsync(int? categoryID, string? categoryName, string sortByExpression)
    {
        var efCategoryCol = await _categoryRepository.SelectAllDynamicWhereAsync(categoryID, categoryName);
        var objCategoriesList = ConvertListEFtoBusLayr(efCategoryCol);
        return await SortByExpressionAsync(objCategoriesList, GetSortExpression(sortByExpression));
    }

    public async Task<List<Category>> SelectCategoryDropDownListDataAsync()
    {
        var efCategoryCol = await _categoryRepository.SelectCategoryDropDownListDataAsync();
        var objCategoriesList = ConvertListEFtoBusLayr(efCategoryCol);
        return objCategoriesList;
    }

    /// <summary>
    /// Sorts the given list in place and returns the same instance. A column name that matches no
    /// case leaves the incoming order, which is still reversed when descending was asked for. The
    /// leading space in " desc" keeps a bare "Description" from being read as descending. Callers
    /// in this class always pass GetSortExpression output, which is never null or empty.
    /// </summary>
    public async Task<List<Category>> SortByExpressionAsync(List<Category> objCategoriesList, string sortExpression)
    {
        // The check and the removal of the suffix are both case-insensitive, so " Desc" counts too.
        var isSortDescending = sortExpression.ToLower().Contains(" desc");

        if (isSortDescending)
        {
            // Removes every occurrence, so "CategoryName DESC" becomes "CategoryName".
            sortExpression = sortExpression.Replace(" desc", "", StringComparison.OrdinalIgnoreCase);
        }
        else
        {
            // Only these two spellings are stripped; "CategoryName Asc" keeps its suffix, matches
            // no case and leaves the list unsorted.
            sortExpression = sortExpression.Replace(" ASC", "");
            sortExpression = sortExpression.Replace(" asc", "");
        }

        // Case-sensitive match against the model's property names.
        switch (sortExpression)
        {
            case "CategoryID":
                // The sort runs on a thread-pool thread and mutates the caller's list.
                await Task.Run(() => objCategoriesList.Sort(ByCategoryID));
                break;
            case "CategoryName":
                await Task.Run(() => objCategoriesList.Sort(ByCategoryName));
                break;
            case "Description":
                await Task.Run(() => objCategoriesList.Sort(ByDescription));
                break;
        }

        // Descending is produced by reversing the ascending result: IDs 3, 1, 2 sort to 1, 2, 3
        // and then become 3, 2, 1.
        if (isSortDescending)
            objCategoriesList.Reverse();

        return objCategoriesList;
    }

    public async Task<int> InsertAsync(Category objCategory)
    {
        return await _categoryRepository.InsertAsync(objCategory);
    }

    public async Task UpdateAsync(Category objCategory)
    {
        await _categoryRepository.UpdateAsync(objCategory);
    }

    public async Task DeleteAsync(int categoryID)
    {
        await _categoryRepository.DeleteAsync(categoryID);
    }

    /// <summary>
    /// Deletes run one at a time in list order. If one throws, the ids before it have already been
    /// passed to DeleteAsync and the rest are not attempted. An empty list does nothing.
    /// </summary>
    public async Task DeleteMultipleAsync(List<int> categoryIDList)
    {
        foreach (var id in categoryIDList)
        {
            await _categoryRepository.DeleteAsync(id);
        }
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Maps null, empty or exactly " asc" to the default column, and otherwise strips every
    /// lowercase " asc", so "CategoryName asc" gives "CategoryName". " desc" and " ASC" pass
    /// through unchanged for SortByExpressionAsync or the repository to handle.
    /// </summary>
    private string GetSortExpression(string sortByExpression)
    {
        if (string.IsNullOrEmpty(sortByExpression) || sortByExpression == " asc")
            sortByExpression = "CategoryID";

        // Parse out the ' asc' from the ByExpression parameter
        else if (sortByExpression.Contains(" asc"))
            sortByExpression = sortByExpression.Replace(" asc", "");

        return sortByExpression;
    }

    /// <summary>
    /// Returns null, not an empty list, when the repository returns null. Null entries inside the
    /// list are dropped, so the result can be shorter than the input.
    /// </summary>
    private List<Models.Category> ConvertListEFtoBusLayr(List<EF.Category> efCategoryCol)
    {
        List<Models.Category> objCategoriesList = null;

        if (efCategoryCol != null)
        {
            objCategoriesList = new List<Models.Category>();

            foreach (var efCategory in efCategoryCol)
            {
                Models.Category objCategory = ConvertEFtoBusLayr(efCategory);
                if (objCategory != null)
                    objCategoriesList.Add(objCategory);
            }
        }

        return objCategoriesList;
    }

    /// <summary>
    /// Copies the three scalar fields into a new model object; a null entity yields null.
    /// </summary>
    private Models.Category ConvertEFtoBusLayr(EF.Category efCategory)
    {
        Models.Category objCategory = null;

        if (efCategory != null)
        {
            objCategory = new Models.Category();
            objCategory.CategoryID = efCategory.CategoryID;
            objCategory.CategoryName = efCategory.CategoryName;
            objCategory.Description = efCategory.Description;

        }

        return objCategory;
    }

    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an ICategoryBusinessLayer
    /// reference.
    /// </summary>
    string ICategoryBusinessLayer.JustAnExampleBusinessLayerMethod()
    {
        return "Implementation for the JustAnExampleBusinessLayerMember() located in the ICategoryBusinessLayer directly under the BusinessLayer folder";
    }

    /// <summary>
    /// Public static comparison delegates used by SortByExpressionAsync, and usable with List.Sort
    /// by other callers.
    /// </summary>
    public static Comparison<Category> ByCategoryID = delegate (Category x, Category y)
    {
        return x.CategoryID.CompareTo(y.CategoryID);
    };
    /// <summary>
    /// Null names are treated as empty strings, so they sort before any non-empty name;
    /// string.CompareTo uses the current culture's rules.
    /// </summary>
    public static Comparison<Category> ByCategoryName = delegate (Category x, Category y)
    {
        var xCategoryName = x.CategoryName ?? string.Empty;
        var yCategoryName = y.CategoryName ?? string.Empty;
        return xCategoryName.CompareTo(yCategoryName);
    };
    /// <summary>
    /// Same null handling as ByCategoryName: a missing description compares as an empty string and
    /// comes first in ascending order.
    /// </summary>
    public static Comparison<Category> ByDescription = delegate (Category x, Category y)
    {
        var xDescription = x.Description ?? string.Empty;
        var yDescription = y.Description ?? string.Empty;
        return xDescription.CompareTo(yDescription);
    };
    #endregion
}
