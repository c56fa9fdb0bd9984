/*
 * Declares the async contract for reading, counting, paging, sorting and writing Category records
 * keyed by an int categoryID. In the dynamic-where members every filter is optional and defaults
 * to null. SortByExpressionAsync reorders a list the caller already holds instead of querying.
 */
using EntityFwkApi.Models;
using EntityFwkApi.BusinessLayer;
using EntityFwkApi.DataRepository;

using System.Collections.Generic;

using System.Threading.Tasks;

namespace EntityFwkApi.BusinessLayer
{
	public interface ICategoryBusinessLayer
	{
		#region Interface Methods
		Task<Category> SelectByPrimaryKeyAsync(int categoryID);

		Task<int> GetRecordCountAsync();
		Task<int> GetRecordCountDynamicWhereAsync(int? categoryID = null, string categoryName = null);

		/// <summary>
		/// Takes rows, startRowIndex and sortByExpression in that order, but ICategoryRepository's
		/// SelectSkipAndTakeAsync takes the same three in reverse order, so an implementation that
		/// forwards them must reorder the arguments.
		/// </summary>
		Task<List<Category>> SelectSkipAndTakeAsync(int rows, int startRowIndex, string sortByExpression);
		Task<List<Category>> SelectSkipAndTakeDynamicWhereAsync(int? categoryID = null, string categoryName = null, int rows = 0, int startRowIndex = 0, string sortByExpression = "");

		Task<List<Category>> SelectAllAsync();
		Task<List<Category>> SelectAllAsync(string sortByExpression);
		Task<List<Category>> SelectAllDynamicWhereAsync(int? categoryID = null, string categoryName = null);
		Task<List<Category>> SelectAllDynamicWhereAsync(int? categoryID = null, string categoryName = null, string sortByExpression = "");

		Task<List<Category>> SelectCategoryDropDownListDataAsync();

		Task<List<Category>> SortByExpressionAsync(List<Category> objCategoriesList, string sortExpression);

		Task<int> InsertAsync(Category objCategory);
		Task UpdateAsync(Category objCategory);

		Task DeleteAsync(int categoryID);
		Task DeleteMultipleAsync(List<int> categoryIDList);

		#endregion
		#region to be removed
		internal string JustAnExampleBusinessLayerMethod();
		#endregion
	}
}
