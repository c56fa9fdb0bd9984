/*
 * Implements the supplier business layer. Most methods pass their arguments unchanged to
 * DalSupplier and return its result, while sorting and multi-delete are done here. The public
 * static Comparison delegates each order two suppliers by one column. SortByExpressionAsync maps a
 * sort string to one of them, sorts an array copy of the list, and reverses it for a DESC suffix.
 * DeleteMultipleAsync loops over keys: it loads each supplier through SelectByPrimaryKeyAsync,
 * checks its TblProducts collection, and calls DeleteAsync. Its outcome therefore also depends on
 * those two DalSupplier calls.
 */
using EntityFwkApi.Models;
using EntityFwkApi.BusinessLayer;
using EntityFwkApi.DataRepository;

using System;
using System.Linq;
using System.Collections.Generic;

using System.Threading.Tasks;

namespace EntityFwkApi.BusinessLayer
{
	public class SupplierBusinessLayer : ISupplierBusinessLayer
	{
		#region Comparison
		/// <summary>
		/// Compares SupplierID.Value, so every supplier being sorted must have a SupplierID; a null
		/// one makes .Value throw, and the sort fails.
		/// </summary>
		public static Comparison<Supplier> BySupplierID = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				return objSupplier1.SupplierID.Value.CompareTo(objSupplier2.SupplierID.Value);
			};

		/// <summary>
		/// This has no null branch, unlike the text comparisons below, so CompanyName must be set
		/// on each supplier being sorted; a null left operand throws. String CompareTo is
		/// culture-sensitive, so the order follows the current culture.
		/// </summary>
		public static Comparison<Supplier> ByCompanyName = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				return objSupplier1.CompanyName.CompareTo(objSupplier2.CompanyName);
			};

		/// <summary>
		/// The remaining comparisons share this null-tolerant pattern. If both values are set, the
		/// strings are compared; if only the first is null the result is -1; if only the second is
		/// null it is 1; two nulls are equal. Nulls therefore sort first. For example, ContactName
		/// values "B", null, "A" sort to null, "A", "B".
		/// </summary>
		public static Comparison<Supplier> ByContactName = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				// The & evaluates both null tests every time, but neither side dereferences
				// anything, so the result is the same as with &&.
				if (objSupplier1.ContactName != null & objSupplier2.ContactName != null)
				{
					return objSupplier1.ContactName.CompareTo(objSupplier2.ContactName);
				}
				else if (objSupplier1.ContactName == null & objSupplier2.ContactName != null)
				{
					return (-1);
				}
				else if (objSupplier1.ContactName != null & objSupplier2.ContactName == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};

		public static Comparison<Supplier> ByContactTitle = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				if (objSupplier1.ContactTitle != null & objSupplier2.ContactTitle != null)
				{
					return objSupplier1.ContactTitle.CompareTo(objSupplier2.ContactTitle);
				}
				else if (objSupplier1.ContactTitle == null & objSupplier2.ContactTitle != null)
				{
					return (-1);
				}
				else if (objSupplier1.ContactTitle != null & objSupplier2.ContactTitle == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};

		public static Comparison<Supplier> ByAddress = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				if (objSupplier1.Address != null & objSupplier2.Address != null)
				{
					return objSupplier1.Address.CompareTo(objSupplier2.Address);
				}
				else if (objSupplier1.Address == null & objSupplier2.Address != null)
				{
					return (-1);
				}
				else if (objSupplier1.Address != null & objSupplier2.Address == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};

		public static Comparison<Supplier> ByCity = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				if (objSupplier1.City != null & objSupplier2.City != null)
				{
					return objSupplier1.City.CompareTo(objSupplier2.City);
				}
				else if (objSupplier1.City == null & objSupplier2.City != null)
				{
					return (-1);
				}
				else if (objSupplier1.City != null & objSupplier2.City == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};

		public static Comparison<Supplier> ByRegion1 = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				if (objSupplier1.Region1 != null & objSupplier2.Region1 != null)
				{
					return objSupplier1.Region1.CompareTo(objSupplier2.Region1);
				}
				else if (objSupplier1.Region1 == null & objSupplier2.Region1 != null)
				{
					return (-1);
				}
				else if (objSupplier1.Region1 != null & objSupplier2.Region1 == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};

		public static Comparison<Supplier> ByPostalCode = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				if (objSupplier1.PostalCode != null & objSupplier2.PostalCode != null)
				{
					return objSupplier1.PostalCode.CompareTo(objSupplier2.PostalCode);
				}
				else if (objSupplier1.PostalCode == null & objSupplier2.PostalCode != null)
				{
					return (-1);
				}
				else if (objSupplier1.PostalCode != null & objSupplier2.PostalCode == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};

		public static Comparison<Supplier> ByCountry = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				if (objSupplier1.Country != null & objSupplier2.Country != null)
				{
					return objSupplier1.Country.CompareTo(objSupplier2.Country);
				}
				else if (objSupplier1.Country == null & objSupplier2.Country != null)
				{
					return (-1);
				}
				else if (objSupplier1.Country != null & objSupplier2.Country == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};

		public static Comparison<Supplier> ByPhone = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				if (objSupplier1.Phone != null & objSupplier2.Phone != null)
				{
					return objSupplier1.Phone.CompareTo(objSupplier2.Phone);
				}
				else if (objSupplier1.Phone == null & objSupplier2.Phone != null)
				{
					return (-1);
				}
				else if (objSupplier1.Phone != null & objSupplier2.Phone == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};

		public static Comparison<Supplier> ByFax = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				if (objSupplier1.Fax != null & objSupplier2.Fax != null)
				{
					return objSupplier1.Fax.CompareTo(objSupplier2.Fax);
				}
				else if (objSupplier1.Fax == null & objSupplier2.Fax != null)
				{
					return (-1);
				}
				else if (objSupplier1.Fax != null & objSupplier2.Fax == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};

		/// <summary>
		/// HomePage can be ordered only through SortByExpressionAsync; none of the filter
		/// parameters in this class cover it.
		/// </summary>
		public static Comparison<Supplier> ByHomePage = delegate(Supplier objSupplier1, Supplier objSupplier2)
			{
				if (objSupplier1.HomePage != null & objSupplier2.HomePage != null)
				{
					return objSupplier1.HomePage.CompareTo(objSupplier2.HomePage);
				}
				else if (objSupplier1.HomePage == null & objSupplier2.HomePage != null)
				{
					return (-1);
				}
				else if (objSupplier1.HomePage != null & objSupplier2.HomePage == null)
				{
					return (1);
				}
				else
				{
					return (0);
				}
			};
		#endregion
		// Simple methods
		public async Task<Supplier> SelectByPrimaryKeyAsync(int supplierID)
		{
			// Returns DalSupplier's result as is. DeleteMultipleAsync treats a null result from
			// here as a key that was not found.
			Supplier objSupplier = await DalSupplier.SelectByPrimaryKeyAsync(supplierID);

			return objSupplier;
		}

		public async Task<int> GetRecordCountAsync()
		{
			// Passes null for all eleven filters, which is the same call
			// GetRecordCountDynamicWhereAsync makes when every argument is left at its default.
			int intTotalRecords = await DalSupplier.GetRecordCountDynamicWhereAsync(null, null, null, null, null, null, null, null, null, null, null);

			return intTotalRecords;
		}

		public async Task<int> GetRecordCountDynamicWhereAsync(int? supplierID = null, string companyName = null, string contactName = null, string contactTitle = null, string address = null, string city = null, string region1 = null, string postalCode = null, string country = null, string phone = null, string fax = null)
		{
			// The filters are passed by position, so their order must match DalSupplier's
			// parameter order exactly. Swapping two string filters would still compile but would
			// filter the wrong column.
			int intTotalRecords = await DalSupplier.GetRecordCountDynamicWhereAsync( supplierID,  companyName,  contactName,  contactTitle,  address,  city,  region1,  postalCode,  country,  phone,  fax);

			return intTotalRecords;
		}

		#region SelectSkipAndTake
		// SelectSkipAndTake...Methods

		// Select with SortExpression and Startrowindex and Rows
		public async Task<List<Supplier>> SelectSkipAndTakeAsync(int rows, int startRowIndex, string sortByExpression)
		{
			List<Supplier> objSuppliersList = null;
			// Forwarded by position in the order received. Neither paging nor sorting is applied
			// in this class.
			objSuppliersList = await DalSupplier.SelectSkipAndTakeAsync( rows,  startRowIndex,  sortByExpression);

			return objSuppliersList;
		}

		// Overloaded - Select with SortExpression and Startrowindex and Rows and WhereClause
		public async Task<List<Supplier>> SelectSkipAndTakeDynamicWhereAsync(int? supplierID = null, string companyName = null, string contactName = null, string contactTitle = null, string address = null, string city = null, string region1 = null, string postalCode = null, string country = null, string phone = null, string fax = null, int rows = 0, int startRowIndex = 0, string sortByExpression = "")
		{
			List<Supplier> objSuppliersList = null;
			// The three paging arguments follow the eleven filters. With the defaults of rows 0
			// and startRowIndex 0, what comes back is left entirely to DalSupplier.
			objSuppliersList = await DalSupplier.SelectSkipAndTakeDynamicWhereAsync( supplierID,  companyName,  contactName,  contactTitle,  address,  city,  region1,  postalCode,  country,  phone,  fax,  rows,  startRowIndex,  sortByExpression);

			return objSuppliersList;
		}

		#endregion
		#region SelectAll
		// Select All
		public async Task<List<Supplier>> SelectAllAsync()
		{
			List<Supplier> objSuppliersList = null;
			objSuppliersList = await DalSupplier.SelectAllAsync();

			return objSuppliersList;
		}

		// Overloaded - SelectAll as per sortExpression
		public async Task<List<Supplier>> SelectAllAsync(string sortByExpression)
		{
			List<Supplier> objSuppliersList = null;
			// The sort expression goes to DalSupplier, not through SortByExpressionAsync, so this
			// method does not check it against the strings that method accepts.
			objSuppliersList = await DalSupplier.SelectAllAsync(sortByExpression);

			return objSuppliersList;
		}

		// SelectAllDynamicWhere
		public async Task<List<Supplier>> SelectAllDynamicWhereAsync(int? supplierID = null, string companyName = null, string contactName = null, string contactTitle = null, string address = null, string city = null, string region1 = null, string postalCode = null, string country = null, string phone = null, string fax = null)
		{
			List<Supplier> objSuppliersList = null;
			// Uses the same eleven-filter forward as GetRecordCountDynamicWhereAsync but returns
			// the rows instead of a count.
			objSuppliersList = await DalSupplier.SelectAllDynamicWhereAsync( supplierID,  companyName,  contactName,  contactTitle,  address,  city,  region1,  postalCode,  country,  phone,  fax);

			return objSuppliersList;
		}

		// Overloaded - SelectAllDynamicWhere
		public async Task<List<Supplier>> SelectAllDynamicWhereAsync(int? supplierID = null, string companyName = null, string contactName = null, string contactTitle = null, string address = null, string city = null, string region1 = null, string postalCode = null, string country = null, string phone = null, string fax = null, string sortByExpression = "")
		{
			List<Supplier> objSuppliersList = null;
			objSuppliersList = await DalSupplier.SelectAllDynamicWhereAsync( supplierID,  companyName,  contactName,  contactTitle,  address,  city,  region1,  postalCode,  country,  phone,  fax,  sortByExpression);

			return objSuppliersList;
		}

		// SelectSupplierDropDownListData
		public async Task<List<Supplier>> SelectSupplierDropDownListDataAsync()
		{
			List<Supplier> objSuppliersList = null;
			// Forwards with no arguments; which suppliers and fields the drop-down list holds is
			// up to DalSupplier.
			objSuppliersList = await DalSupplier.SelectSupplierDropDownListDataAsync();

			return objSuppliersList;
		}

		// SortByExpression
		public async Task<List<Supplier>> SortByExpressionAsync(List<Supplier> objSuppliersList, string sortExpression)
		{
			// Contains no await, so the sort finishes before the task is returned. Example: for
			// "City DESC" with cities "Oslo", null, "Bern", the array sorts to null, "Bern",
			// "Oslo" and is then reversed to "Oslo", "Bern", null.
			Supplier[] objSuppliersArray = null;

			// ToArray copies the references into a new array, so the sorts below never reorder the
			// caller's list; a null list throws here.
			objSuppliersArray = objSuppliersList.ToArray();

			if (objSuppliersArray != null)
			{
				// Matching is exact and case-sensitive. Any other string, such as "city" or "City
				// desc", matches no case, and the array keeps its input order.
				switch (sortExpression)
				{
					// Comparative
					case "SupplierID": Array.Sort(objSuppliersArray, BySupplierID); break;
					case "CompanyName": Array.Sort(objSuppliersArray, ByCompanyName); break;
					case "ContactName": Array.Sort(objSuppliersArray, ByContactName); break;
					case "ContactTitle": Array.Sort(objSuppliersArray, ByContactTitle); break;
					case "Address": Array.Sort(objSuppliersArray, ByAddress); break;
					case "City": Array.Sort(objSuppliersArray, ByCity); break;
					case "Region1": Array.Sort(objSuppliersArray, ByRegion1); break;
					case "PostalCode": Array.Sort(objSuppliersArray, ByPostalCode); break;
					case "Country": Array.Sort(objSuppliersArray, ByCountry); break;
					case "Phone": Array.Sort(objSuppliersArray, ByPhone); break;
					case "Fax": Array.Sort(objSuppliersArray, ByFax); break;
					case "HomePage": Array.Sort(objSuppliersArray, ByHomePage); break;

					// Comparative Inverted
					case "SupplierID DESC": Array.Sort(objSuppliersArray, BySupplierID); Array.Reverse(objSuppliersArray); break;
					// A DESC case sorts ascending and then reverses the whole array, so nulls from
					// the null-tolerant comparisons end up last. Array.Sort is not stable, so
					// suppliers that compare equal have no guaranteed relative order in either
					// direction.
					case "CompanyName DESC": Array.Sort(objSuppliersArray, ByCompanyName); Array.Reverse(objSuppliersArray); break;
					case "ContactName DESC": Array.Sort(objSuppliersArray, ByContactName); Array.Reverse(objSuppliersArray); break;
					case "ContactTitle DESC": Array.Sort(objSuppliersArray, ByContactTitle); Array.Reverse(objSuppliersArray); break;
					case "Address DESC": Array.Sort(objSuppliersArray, ByAddress); Array.Reverse(objSuppliersArray); break;
					case "City DESC": Array.Sort(objSuppliersArray, ByCity); Array.Reverse(objSuppliersArray); break;
					case "Region1 DESC": Array.Sort(objSuppliersArray, ByRegion1); Array.Reverse(objSuppliersArray); break;
					case "PostalCode DESC": Array.Sort(objSuppliersArray, ByPostalCode); Array.Reverse(objSuppliersArray); break;
					case "Country DESC": Array.Sort(objSuppliersArray, ByCountry); Array.Reverse(objSuppliersArray); break;
					case "Phone DESC": Array.Sort(objSuppliersArray, ByPhone); Array.Reverse(objSuppliersArray); break;
					case "Fax DESC": Array.Sort(objSuppliersArray, ByFax); Array.Reverse(objSuppliersArray); break;
					case "HomePage DESC": Array.Sort(objSuppliersArray, ByHomePage); Array.Reverse(objSuppliersArray); break;
				}

				// return sorted array as a List
				objSuppliersList = objSuppliersArray.ToList();
			}

			return objSuppliersList;
		}
		#endregion
		#region Insert, Update
		public async Task<int> InsertAsync(Supplier objSupplier)
		{
			// No check of objSupplier happens in this layer; it goes straight to DalSupplier, and
			// that call's integer result is returned unchanged.
			int intResult = await DalSupplier.InsertAsync(objSupplier);

			return intResult;
		}

		public async Task UpdateAsync(Supplier objSupplier)
		{
			await DalSupplier.UpdateAsync(objSupplier);

			return;
		}
		#endregion
		#region Delete Methods
		public async Task DeleteAsync(int supplierID)
		{
			// Deletes without the product check that DeleteMultipleAsync performs, so deleting a
			// supplier that still has products is left to DalSupplier.
			await DalSupplier.DeleteAsync(supplierID);

			return;
		}

		/// <summary>
		/// Deletes one at a time in list order; keys that are not found, and suppliers that still have
		/// products, are skipped.
		/// </summary>
		public async Task DeleteMultipleAsync(List<int> supplierIDList)
		{
			// Keys are handled one after another, each awaiting a lookup and possibly a delete, so
			// n keys cost up to 2n awaited calls. An empty list does nothing; a null list throws
			// at the foreach.
			foreach (int supplierID in supplierIDList)
			{
				// This goes through this class's own SelectByPrimaryKeyAsync, so the product check
				// sees only the TblProducts collection that comes back on the loaded supplier.
				Supplier objSupplier = await SelectByPrimaryKeyAsync(supplierID);
				if (objSupplier != null)
				{
					// A supplier that still has products is skipped, so the later keys in the list
					// are still deleted.
					if (objSupplier.TblProducts.Any(o => o.SupplierID == supplierID)) { continue; } // Foreign Key Constraint Check from Product table

					// Example: for keys [3, 7, 9] where supplier 7 still has products, DeleteAsync
					// runs for 3 and 9 only. A duplicate key is looked up again, and it reaches
					// this call again only if that lookup still finds the supplier with no
					// products.
					await DeleteAsync(supplierID);

				}
			}
			return;
		}
		#endregion
		#region to be deleted

		string ISupplierBusinessLayer.JustAnExampleBusinessLayerMethod()
		{
			return "test";
		}
		#endregion
	}
}
