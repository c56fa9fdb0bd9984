/*
 * Declares the async contract for Product records: lookup by productID, counts, paged and full
 * selects, drop-down data, in-memory sorting, insert, update and delete. Beyond the generic
 * members it adds count and page variants narrowed to one supplierID or categoryID, which take
 * that key as a nullable int. The dynamic-where members accept up to ten optional column filters,
 * each defaulting to null.
 */
using EntityFwkApi.Models;
using EntityFwkApi.BusinessLayer;
using EntityFwkApi.DataRepository;

using System.Collections.Generic;

using System.Threading.Tasks;

namespace EntityFwkApi.BusinessLayer
{
	public interface IProductBusinessLayer
	{
		#region Interface Methods
		Task<Product> SelectByPrimaryKeyAsync(int productID);

		Task<int> GetRecordCountAsync();
		/// <summary>
		/// Each foreign-key count has a paging counterpart with the same filter:
		/// GetRecordCountBySupplierIDAsync goes with SelectSkipAndTakeBySupplierIDAsync, and the
		/// category pair works the same way.
		/// </summary>
		Task<int> GetRecordCountBySupplierIDAsync(int? supplierID);
		Task<int> GetRecordCountByCategoryIDAsync(int? categoryID);
		Task<int> GetRecordCountDynamicWhereAsync(int? productID = null, string productName = null, int? supplierID = null, int? categoryID = null, string quantityPerUnit = null, decimal? unitPrice = null, short? unitsInStock = null, short? unitsOnOrder = null, short? reorderLevel = null, bool? discontinued = null);

		Task<List<Product>> SelectSkipAndTakeAsync(int rows, int startRowIndex, string sortByExpression);
		/// <summary>
		/// Unlike the dynamic-where page method, these take the foreign key after the three paging
		/// arguments rather than before them.
		/// </summary>
		Task<List<Product>> SelectSkipAndTakeBySupplierIDAsync(int rows, int startRowIndex, string sortByExpression, int? supplierID);
		Task<List<Product>> SelectSkipAndTakeByCategoryIDAsync(int rows, int startRowIndex, string sortByExpression, int? categoryID);
		/// <summary>
		/// The paging arguments follow the ten filters and default to rows 0, startRowIndex 0 and
		/// an empty sort expression. Callers setting only a few filters therefore usually pass
		/// these by name.
		/// </summary>
		Task<List<Product>> SelectSkipAndTakeDynamicWhereAsync(int? productID = null, string productName = null, int? supplierID = null, int? categoryID = null, string quantityPerUnit = null, decimal? unitPrice = null, short? unitsInStock = null, short? unitsOnOrder = null, short? reorderLevel = null, bool? discontinued = null, int rows = 0, int startRowIndex = 0, string sortByExpression = "");

		Task<List<Product>> SelectAllAsync();
		Task<List<Product>> SelectAllAsync(string sortByExpression);
		Task<List<Product>> SelectAllDynamicWhereAsync(int? productID = null, string productName = null, int? supplierID = null, int? categoryID = null, string quantityPerUnit = null, decimal? unitPrice = null, short? unitsInStock = null, short? unitsOnOrder = null, short? reorderLevel = null, bool? discontinued = null);
		Task<List<Product>> SelectAllDynamicWhereAsync(int? productID = null, string productName = null, int? supplierID = null, int? categoryID = null, string quantityPerUnit = null, decimal? unitPrice = null, short? unitsInStock = null, short? unitsOnOrder = null, short? reorderLevel = null, bool? discontinued = null, string sortByExpression = "");

		Task<List<Product>> SelectProductDropDownListDataAsync();

		Task<List<Product>> SortByExpressionAsync(List<Product> objProductsList, string sortExpression);

		Task<int> InsertAsync(Product objProduct);
		Task UpdateAsync(Product objProduct);

		Task DeleteAsync(int productID);
		Task DeleteMultipleAsync(List<int> productIDList);

		#endregion
		#region to be removed
		internal string JustAnExampleBusinessLayerMethod();
		#endregion
	}
}
