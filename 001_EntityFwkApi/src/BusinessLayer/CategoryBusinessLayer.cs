/*
 * Passes category requests through to the CategoryRepository member, in most methods by awaiting
 * the matching repository call and returning its result unchanged. The sorted SelectAll overloads
 * are the exception: they fetch an unsorted list first and then reorder it in memory through
 * SortByExpressionAsync and the three static comparison delegates. DeleteMultipleAsync reuses the
 * single-row delete in a loop.
 */
using EntityFwkApi.Models;

namespace EntityFwkApi.BusinessLayer
{
    public partial class CategoryBusinessLayer : ICategoryBusinessLayer
    {
        /// <summary>
        /// Orders categories by ascending ID; SortByExpressionAsync also falls back to this one.
        /// </summary>
        public static Comparison<Category> ByCategoryID = (x, y) => x.CategoryID.CompareTo(y.CategoryID);
        public static Comparison<Category> ByCategoryName = (x, y) => x.CategoryName.CompareTo(y.CategoryName);
        /// <summary>
        /// String.Compare puts a null Description before any non-null one, and two nulls compare
        /// equal.
        /// </summary>
        public static Comparison<Category> ByDescription = (x, y) => String.Compare(x.Description, y.Description); // (Handles Nulls)

        public async Task<Category?> SelectByPrimaryKeyAsync(int categoryID)
        {
            Category? objCategory = await CategoryRepository.SelectByPrimaryKeyAsync(categoryID);
            return objCategory;
        }

        public async Task<int> GetRecordCountAsync()
        {
            return await CategoryRepository.GetRecordCountAsync();
        }

        public async Task<int> GetRecordCountDynamicWhereAsync(int? categoryID, string categoryName)
        {
            return await CategoryRepository.GetRecordCountDynamicWhereAsync(categoryID, categoryName);
        }

        /// <summary>
        /// This method takes (rows, startRowIndex, sort), but the repository takes (sort,
        /// startRowIndex, rows), and the call below reorders them; keep both in step when changing
        /// either signature.
        /// </summary>
        public async Task<List<Category>> SelectSkipAndTakeAsync(int rows, int startRowIndex, string sortByExpression)
        {
            return await CategoryRepository.SelectSkipAndTakeAsync(sortByExpression, startRowIndex, rows);
        }

        public async Task<List<Category>> SelectSkipAndTakeDynamicWhereAsync(int? categoryID, string categoryName, int rows, int startRowIndex, string sortByExpression)
        {
            return await CategoryRepository.SelectSkipAndTakeDynamicWhereAsync(categoryID, categoryName, sortByExpression, startRowIndex, rows);
        }

        public async Task<List<Category>> SelectAllAsync()
        {
            return await CategoryRepository.SelectAllAsync();
        }

        public async Task<List<Category>> SelectAllAsync(string sortByExpression)
        {
            // Loads every category and then sorts the whole list in memory, so the database does
            // no ordering here.
            return await SortByExpressionAsync(await SelectAllAsync(), sortByExpression);
        }

        public async Task<List<Category>> SelectAllDynamicWhereAsync(int? categoryID, string categoryName)
        {
            return await CategoryRepository.SelectAllDynamicWhereAsync(categoryID, categoryName);
        }

        public async Task<List<Category>> SelectAllDynamicWhereAsync(int? categoryID, string categoryName, string sortByExpression)
        {
            return await SortByExpressionAsync(await CategoryRepository.SelectAllDynamicWhereAsync(categoryID, categoryName), sortByExpression);
        }

        public async Task<List<Category>> SelectCategoryDropDownListDataAsync()
        {
            return await CategoryRepository.SelectCategoryDropDownListDataAsync();
        }

        /// <summary>
        /// Sorts the given list in place and returns that same instance, so the caller's list is
        /// reordered too. The match is exact and case-sensitive: "categoryName", an unknown name,
        /// null or empty all reach the default and sort by CategoryID. List.Sort is not stable, so
        /// rows with equal keys may come back in any order.
        /// </summary>
        public async Task<List<Category>> SortByExpressionAsync(List<Category> objCategoriesList, string sortExpression)
        {
            // Determine how we've been asked to sort the data, and return the data in the appropriate sort order

            Comparison<Category> sortDelegate = ByCategoryID;

            switch (sortExpression)
            {
                case "CategoryID":
                    sortDelegate = ByCategoryID;
                    break;
                case "CategoryName":
                    sortDelegate = ByCategoryName;
                    break;
                case "Description":
                    sortDelegate = ByDescription;
                    break;
                default:
                    break;
            }

            objCategoriesList.Sort(sortDelegate);
            return objCategoriesList;
        }

        public async Task<int> InsertAsync(Category objCategory)
        {
            return await CategoryRepository.InsertAsync(objCategory);
        }

        public async Task UpdateAsync(Category objCategory)
        {
            await CategoryRepository.UpdateAsync(objCategory);
        }

        public async Task DeleteAsync(int categoryID)
        {
            await CategoryRepository.DeleteAsync(categoryID);
        }

        /// <summary>
        /// Each ID gets its own awaited repository call, one after another. An empty list does
        /// nothing, a duplicate ID is deleted twice, and if one call throws, the loop stops with
        /// the earlier deletions already made.
        /// </summary>
        public async Task DeleteMultipleAsync(List<int> categoryIDList)
        {
            // A set of BULK deletions would certainly be more appropriate/efficient here instead.  This is just a demonstration
            // of deleting multiple rows in a loop.

            foreach (int categoryID in categoryIDList)
            {
                await CategoryRepository.DeleteAsync(categoryID);
            }
        }

        /// <summary>
        /// As an explicit interface implementation, this can be called only through an
        /// ICategoryBusinessLayer reference.
        /// </summary>
        string ICategoryBusinessLayer.JustAnExampleBusinessLayerMethod()
        {
            string strBusinessLayerReturnValue = "Hello from CategoryBusinessLayer";
            return strBusinessLayerReturnValue;
        }
    }
}
