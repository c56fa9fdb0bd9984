/*
 * Declares the async contract for Supplier records keyed by an int supplierID, covering lookup,
 * counts, paged and unpaged selects, drop-down data, in-memory sorting, insert, update and delete.
 * SupplierBusinessLayer implements it. It forwards most calls to DalSupplier and does the sorting
 * and the multi-delete itself.
 */
using EntityFwkApi.Models;
using EntityFwkApi.BusinessLayer;
using EntityFwkApi.DataRepository;

using System.Collections.Generic;

using System.Threading.Tasks;

namespace EntityFwkApi.BusinessLayer
{
	public interface ISupplierBusinessLayer
	{
		#region Interface Methods
		Task<Supplier> SelectByPrimaryKeyAsync(int supplierID);

		Task<int> GetRecordCountAsync();
		/// <summary>
		/// The eleven optional filters appear in the same order in every dynamic-where member.
		/// HomePage has no filter here, though SortByExpressionAsync can sort by it.
		/// </summary>
		Task<int> GetRecordCountDynamicWhereAsync(int? supplierID = null, string companyName = null, string contactName = null, string contactTitle = null, string address = null, string city = null, string region1 = null, string postalCode = null, string country = null, string phone = null, string fax = null);

		Task<List<Supplier>> SelectSkipAndTakeAsync(int rows, int startRowIndex, string sortByExpression);
		Task<List<Supplier>> SelectSkipAndTakeDynamicWhereAsync(int? supplierID = null, string companyName = null, string contactName = null, string contactTitle = null, string address = null, string city = null, string region1 = null, string postalCode = null, string country = null, string phone = null, string fax = null, int rows = 0, int startRowIndex = 0, string sortByExpression = "");

		Task<List<Supplier>> SelectAllAsync();
		Task<List<Supplier>> SelectAllAsync(string sortByExpression);
		Task<List<Supplier>> SelectAllDynamicWhereAsync(int? supplierID = null, string companyName = null, string contactName = null, string contactTitle = null, string address = null, string city = null, string region1 = null, string postalCode = null, string country = null, string phone = null, string fax = null);
		Task<List<Supplier>> SelectAllDynamicWhereAsync(int? supplierID = null, string companyName = null, string contactName = null, string contactTitle = null, string address = null, string city = null, string region1 = null, string postalCode = null, string country = null, string phone = null, string fax = null, string sortByExpression = "");

		Task<List<Supplier>> SelectSupplierDropDownListDataAsync();

		/// <summary>
		/// The sort expression is a column name, optionally followed by " DESC". In the
		/// implementation, any other string leaves the order unchanged.
		/// </summary>
		Task<List<Supplier>> SortByExpressionAsync(List<Supplier> objSuppliersList, string sortExpression);

		Task<int> InsertAsync(Supplier objSupplier);
		Task UpdateAsync(Supplier objSupplier);

		Task DeleteAsync(int supplierID);
		/// <summary>
		/// In the implementation, the keys are deleted one at a time through DeleteAsync rather
		/// than in a single batch call.
		/// </summary>
		Task DeleteMultipleAsync(List<int> supplierIDList);

		#endregion
		#region to be removed
		internal string JustAnExampleBusinessLayerMethod();
		#endregion
	}
}
