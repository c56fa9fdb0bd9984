using BO = EntityFwkApi.Models;
using EntityFwkApi.EF;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EntityFwkApi.DataRepository
{
	/// <summary>
	/// Category data-access contract; every member is internal, so only this assembly can call it.
	/// </summary>
	public interface ICategoryRepository
	{
		#region Interface Methods
		/// <summary>
		/// This method supports the EntityFramework data access layer for the SelectByPrimaryKey method.
		/// This method doesn't respect the use of Entity Class objects.
		/// </summary>
		internal Task<Category> SelectByPrimaryKeyAsync(int categoryID);

		internal Task<int> GetRecordCountAsync();
		internal Task<int> GetRecordCountDynamicWhereAsync(int? categoryID = null, string categoryName = null);

		/// <summary>
		/// Select Records from the Database as a List of Category objects with Optional WhereClause Parameters.
		/// </summary>
		internal Task<List<Category>> SelectSkipAndTakeAsync(string sortByExpression, int startRowIndex, int rows);
		/// <summary>
		/// Filters first, then sort string, start index and row count.
		/// </summary>
		internal Task<List<Category>> SelectSkipAndTakeDynamicWhereAsync(int? categoryID = null, string categoryName = null, string sortByExpression = "", int startRowIndex = 0, int rows = 0);

		internal Task<List<Category>> SelectAllAsync();
		internal Task<List<Category>> SelectAllDynamicWhereAsync(int? categoryID = null, string categoryName = null);

		internal Task<List<Category>> SelectCategoryDropDownListDataAsync();

		internal Task DeleteAsync(int categoryID);

		/// <summary>
		/// Takes the model Category through the BO alias, while the select methods return the
		/// Category type that this namespace resolves.
		/// </summary>
		internal Task<int> InsertAsync(BO.Category objCategory);
		internal Task UpdateAsync(BO.Category objCategory);

		#endregion
		#region to be removed
		internal string ExampleRepositoryMember();
		#endregion
	}
}
