/*
 * Implements the product repository interface explicitly, using EF Core queries over
 * Context.Products: key lookup, counts, sorted pages, filtered lists, per-supplier and
 * per-category lists, a name-ordered list of ID and name, and insert, update and delete. Each
 * nullable filter argument turns its clause off when null. The supplier, category and
 * dynamic-where counts use the same predicates as their SelectSkipAndTake partners, including a
 * clause that drops products with no category or in a category named "Miscellaneous". The
 * unfiltered count and page, SelectAllDynamicWhereAsync and the by-supplier and by-category
 * collections carry no such exclusion. Page methods pick an ORDER BY from an exact sort string,
 * fall back to ascending ProductId, and then apply Skip and Take. Writes copy an API model onto a
 * new entity and save at once, and update and delete throw DBConcurrencyException when the key is
 * gone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SqlTypes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using EntityFwkApi.EF;

namespace EntityFwkApi.DataRepository
{
	//-----------------------------------------------------------------------------
	/// <summary>
	/// Contains table data access methods and properties for the Product entity.
	/// </summary>
	public partial class ProductRepository : IProductRepository
	{
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectByPrimaryKey()
		/// </summary>
		async Task<EntityFwkApi.EF.Product> IProductRepository.SelectByPrimaryKeyAsync( int productID) 
		{
			//================================================================
			// usp_ProductSelectOne_cs
			// SqlMethodType == "SelectOne"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectByPrimaryKey"
			//================================================================
			
			EntityFwkApi.EF.Product entityResponse = await Context.Products.Where(
				 prod => ( prod.ProductId == productID)  
				).FirstOrDefaultAsync();

			// FirstOrDefaultAsync yields null instead of throwing when productID matches no row,
			// so a caller must test for null before using the result.
			return entityResponse;
			
		} // SelectByPrimaryKey
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method GetRecordCount()
		/// </summary>
		async Task<int> IProductRepository.GetRecordCountAsync() 
		{
			//================================================================
			// usp_ProductSelectRecordCount_cs
			// SqlMethodType == "SelectRecordCount"
			// DbCommandType == "StoredProcedure"
			// MethodName == "GetRecordCount"
			//================================================================
			
			int totalRecordCount = await Context.Products.CountAsync();

			// Counts every product, without the category exclusion used by the filtered counts. It
			// is the total that matches SelectSkipAndTakeAsync, which pages over the same
			// unfiltered set.
			return totalRecordCount;
			
		} // GetRecordCount
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method GetRecordCountBySupplierID()
		/// </summary>
		async Task<int> IProductRepository.GetRecordCountBySupplierIDAsync( int? supplierID) 
		{
			//================================================================
			// usp_ProductSelectRecordCountBySupplierID_cs
			// SqlMethodType == "SelectRecordCountBySupplierID"
			// DbCommandType == "StoredProcedure"
			// MethodName == "GetRecordCountBySupplierID"
			//================================================================
			
			int totalRecordCountBySupplierID = await Context.Products.Where(
				prod => (prod.SupplierId == supplierID || supplierID == null) 
				 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
				).CountAsync();

			// A null supplierID makes the first clause true for every row, so the result is then
			// the count of all products that pass the category clause. That clause reads
			// prod.Category.CategoryName, which EF translates into a join through the foreign key.
			// It drops products with no category or in a category named "Miscellaneous": for a
			// supplier with five products, one with no category and one in that category, the
			// count is three.
			return totalRecordCountBySupplierID;
			
		} // GetRecordCountBySupplierID
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method GetRecordCountByCategoryID()
		/// </summary>
		async Task<int> IProductRepository.GetRecordCountByCategoryIDAsync( int? categoryID) 
		{
			//================================================================
			// usp_ProductSelectRecordCountByCategoryID_cs
			// SqlMethodType == "SelectRecordCountByCategoryID"
			// DbCommandType == "StoredProcedure"
			// MethodName == "GetRecordCountByCategoryID"
			//================================================================
			
			int totalRecordCountByCategoryID = await Context.Products.Where(
				prod => (prod.CategoryId == categoryID || categoryID == null) 
				 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
				).CountAsync();

			// Both clauses must hold, so passing the key of the category named "Miscellaneous"
			// always counts zero. A null categoryID counts every product that has a category other
			// than that one. This is the total that pairs with SelectSkipAndTakeByCategoryIDAsync.
			return totalRecordCountByCategoryID;
			
		} // GetRecordCountByCategoryID
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method GetRecordCountDynamicWhere()
		/// </summary>
		async Task<int> IProductRepository.GetRecordCountDynamicWhereAsync( int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued) 
		{
			//================================================================
			// usp_ProductSelectRecordCountDynamicWhere_cs
			// SqlMethodType == "SelectRecordCountDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "GetRecordCountDynamicWhere"
			//================================================================
			
			int totalRecordCountDynamicWhere = await Context.Products.Where(
				prod => (prod.ProductId == productID || productID == null) 
				 && (prod.ProductName.Contains(productName) || productName == null) 
				 && (prod.SupplierId == supplierID || supplierID == null) 
				 && (prod.CategoryId == categoryID || categoryID == null) 
				 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
				 && (prod.UnitPrice == unitPrice || unitPrice == null) 
				 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
				 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
				 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
				 && (prod.Discontinued == discontinued || discontinued == null) 
				 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
				).CountAsync();

			// Ten optional filters are ANDed, and a null argument disables each one. productName
			// and quantityPerUnit match as substrings; all others need exact equality, so
			// unitPrice 18 counts only products priced exactly 18, not 18.5. With every argument
			// null the result equals GetRecordCountByCategoryIDAsync(null), since only the
			// category exclusion remains.
			return totalRecordCountDynamicWhere;
			
		} // GetRecordCountDynamicWhere
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectSkipAndTake()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Product>> IProductRepository.SelectSkipAndTakeAsync( string sortByExpression, int startRowIndex, int rows) 
		{
			//================================================================
			// usp_ProductSelectSkipAndTakeDynamicWhere_api
			// SqlMethodType == "SelectSkipAndTakeDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectSkipAndTake"
			//================================================================
			
			
			if (sortByExpression == "ProductID")
			{
				// Twenty sort strings are recognized, an ascending form and a DESC form for each
				// of ten columns, compared exactly and case-sensitively. The key names use "ID",
				// so "ProductId" matches no branch and takes the default. Sorting comes before
				// Skip and Take, so startRowIndex 40 with rows 20 returns the 41st to 60th
				// products of the sorted sequence.
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending key order, so startRowIndex 0 with rows 10 returns the ten highest
			// ProductId values.
			if (sortByExpression == "ProductID DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Ascending name over all products. This unfiltered page includes products that the
			// filtered counts exclude, so it pairs with GetRecordCountAsync.
			if (sortByExpression == "ProductName")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.ProductName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// The DESC variants need exactly one space before the upper-case suffix; "ProductName
			// desc" falls through to ascending ProductId.
			if (sortByExpression == "ProductName DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.ProductName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Orders by SupplierId, the same column that GetRecordCountBySupplierIDAsync and
			// SelectProductCollectionBySupplierIDAsync match against.
			if (sortByExpression == "SupplierID")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.SupplierId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Reverse of the previous branch: only the ORDER BY direction changes, and the row set
			// is identical.
			if (sortByExpression == "SupplierID DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.SupplierId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Orders by CategoryId. This method has no category exclusion, so products with no
			// category or in the "Miscellaneous" category appear here too.
			if (sortByExpression == "CategoryID")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending CategoryId puts the highest category key first; products with no category
			// stay in this unfiltered set.
			if (sortByExpression == "CategoryID DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// QuantityPerUnit is a string column, so this is text order rather than numeric order:
			// "10 boxes" comes before "2 boxes".
			if (sortByExpression == "QuantityPerUnit")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.QuantityPerUnit)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Reverse text order, so "2 boxes" now comes before "10 boxes".
			if (sortByExpression == "QuantityPerUnit DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.QuantityPerUnit)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Prices are numeric (the filter argument elsewhere is a decimal?), so ascending order
			// puts 9.50 before 18.00.
			if (sortByExpression == "UnitPrice")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.UnitPrice)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending price, so the first page lists the most expensive products.
			if (sortByExpression == "UnitPrice DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.UnitPrice)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsInStock is numeric (matched against a short? filter elsewhere), so 5 sorts
			// before 40, unlike the text column above.
			if (sortByExpression == "UnitsInStock")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.UnitsInStock)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending stock, so startRowIndex 0 with rows 5 returns the five products with the
			// most units in stock.
			if (sortByExpression == "UnitsInStock DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.UnitsInStock)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsOnOrder ascending, with the same unfiltered set and paging as every other
			// branch.
			if (sortByExpression == "UnitsOnOrder")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.UnitsOnOrder)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending UnitsOnOrder, so the products with the most units on order lead the first
			// page.
			if (sortByExpression == "UnitsOnOrder DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.UnitsOnOrder)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// ReorderLevel ascending, so a level of 0 comes before 10 or 25.
			if (sortByExpression == "ReorderLevel")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.ReorderLevel)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending ReorderLevel; with rows 10, the first page holds the ten highest levels.
			if (sortByExpression == "ReorderLevel DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.ReorderLevel)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Discontinued is a bool (a bool? filter elsewhere), so ascending order puts products
			// with false before those with true.
			if (sortByExpression == "Discontinued")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderBy(prod => prod.Discontinued)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending order lists discontinued products first.
			if (sortByExpression == "Discontinued DESC")
			{
				return await Context.Products.Where(
					 prod => true  
					) .OrderByDescending(prod => prod.Discontinued)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			
			// Any unrecognized value, including null, ends here and orders by ascending ProductId.
			// A mistyped sort key therefore gives the default order instead of an error.
			return await Context.Products.Where(
				 prod => true  
				) .OrderBy(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();

		} // SelectSkipAndTakeAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectSkipAndTakeBySupplierID()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Product>> IProductRepository.SelectSkipAndTakeBySupplierIDAsync( string sortByExpression, int startRowIndex, int rows, int? supplierID) 
		{
			//================================================================
			// usp_ProductSelectSkipAndTakeDynamicWhere_api
			// SqlMethodType == "SelectSkipAndTakeDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectSkipAndTakeBySupplierID"
			//================================================================
			
			
			if (sortByExpression == "ProductID")
			{
				// Every branch of this method shares one predicate. SupplierId must equal
				// supplierID unless the argument is null, and the product must have a category not
				// named "Miscellaneous". This is the predicate of GetRecordCountBySupplierIDAsync,
				// so that count divided by rows and rounded up gives the page count: 23 matching
				// products at rows 10 make three pages, with three products on the last.
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending ProductId over the same supplier-filtered set.
			if (sortByExpression == "ProductID DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// A null supplierID pages over every supplier's products, still excluding products
			// with no category or in "Miscellaneous", ordered by name.
			if (sortByExpression == "ProductName")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.ProductName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Reverse name order within the supplier filter; Take caps each page at rows, so rows
			// 0 returns an empty list.
			if (sortByExpression == "ProductName DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.ProductName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Sorting by SupplierId only groups anything when supplierID is null; with a specific
			// supplier, every row has the same key.
			if (sortByExpression == "SupplierID")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.SupplierId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending SupplierId. As in the ascending branch, a set supplierID leaves the same
			// key on every row.
			if (sortByExpression == "SupplierID DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.SupplierId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// CategoryId ascending. No row here has a null CategoryId, because the shared
			// predicate requires one.
			if (sortByExpression == "CategoryID")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending CategoryId. "Miscellaneous" products are filtered out, so that category's
			// key never appears in these pages.
			if (sortByExpression == "CategoryID DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Text order on QuantityPerUnit within the supplier filter.
			if (sortByExpression == "QuantityPerUnit")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.QuantityPerUnit)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Reverse text order on QuantityPerUnit, limited to the supplier's products whose
			// category is present and not named "Miscellaneous".
			if (sortByExpression == "QuantityPerUnit DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.QuantityPerUnit)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Price ascending within the supplier's eligible products; startRowIndex 0 with rows 1
			// yields that supplier's cheapest product.
			if (sortByExpression == "UnitPrice")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.UnitPrice)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Price descending, so rows 1 at index 0 picks the supplier's most expensive eligible
			// product.
			if (sortByExpression == "UnitPrice DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.UnitPrice)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Stock ascending within the supplier filter, so the products with the fewest units in
			// stock come first.
			if (sortByExpression == "UnitsInStock")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.UnitsInStock)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Stock descending; startRowIndex 5 with rows 5 gives the sixth to tenth best-stocked
			// eligible products of the supplier.
			if (sortByExpression == "UnitsInStock DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.UnitsInStock)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsOnOrder ascending within the supplier filter. A startRowIndex beyond the
			// matching count returns an empty list, not an error.
			if (sortByExpression == "UnitsOnOrder")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.UnitsOnOrder)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsOnOrder descending for the supplier's eligible products.
			if (sortByExpression == "UnitsOnOrder DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.UnitsOnOrder)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// ReorderLevel ascending. The order of the branches does not matter, because each one
			// tests for a distinct exact string.
			if (sortByExpression == "ReorderLevel")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.ReorderLevel)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// ReorderLevel descending within the supplier filter.
			if (sortByExpression == "ReorderLevel DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.ReorderLevel)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Discontinued ascending places products with false before discontinued ones for this
			// supplier.
			if (sortByExpression == "Discontinued")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.Discontinued)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Discontinued descending places products with true first.
			if (sortByExpression == "Discontinued DESC")
			{
				return await Context.Products.Where(
					prod => (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.Discontinued)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			
			// Fallback for unmatched or null sort strings: ascending ProductId, with the supplier
			// and category clauses still applied.
			return await Context.Products.Where(
				prod => (prod.SupplierId == supplierID || supplierID == null) 
				 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
				) .OrderBy(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();

		} // SelectSkipAndTakeBySupplierIDAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectSkipAndTakeByCategoryID()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Product>> IProductRepository.SelectSkipAndTakeByCategoryIDAsync( string sortByExpression, int startRowIndex, int rows, int? categoryID) 
		{
			//================================================================
			// usp_ProductSelectSkipAndTakeDynamicWhere_api
			// SqlMethodType == "SelectSkipAndTakeDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectSkipAndTakeByCategoryID"
			//================================================================
			
			
			if (sortByExpression == "ProductID")
			{
				// Every branch shares one predicate: CategoryId must equal categoryID unless it is
				// null, plus the category exclusion. It mirrors GetRecordCountByCategoryIDAsync,
				// so the count and the pages cover the same rows. Both clauses test the same
				// category, so a categoryID equal to the "Miscellaneous" category's key returns an
				// empty list from every branch.
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending ProductId within the chosen category.
			if (sortByExpression == "ProductID DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Name order within one category, or across all eligible categories when categoryID is
			// null.
			if (sortByExpression == "ProductName")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.ProductName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Reverse name order within the category filter.
			if (sortByExpression == "ProductName DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.ProductName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// SupplierId ascending groups the category's products by supplier.
			if (sortByExpression == "SupplierID")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.SupplierId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// SupplierId descending within the category.
			if (sortByExpression == "SupplierID DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.SupplierId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// With a specific categoryID, every row has the same CategoryId, so this sort adds no
			// ordering; it matters only when categoryID is null.
			if (sortByExpression == "CategoryID")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// As in the ascending branch, descending CategoryId changes nothing when categoryID is
			// set.
			if (sortByExpression == "CategoryID DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// QuantityPerUnit in text order within the category.
			if (sortByExpression == "QuantityPerUnit")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.QuantityPerUnit)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Reverse text order of QuantityPerUnit for the category.
			if (sortByExpression == "QuantityPerUnit DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.QuantityPerUnit)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Ascending price within the category; rows 3 with startRowIndex 0 gives the
			// category's three cheapest eligible products.
			if (sortByExpression == "UnitPrice")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.UnitPrice)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Price descending: index 0 with rows 3 returns the category's three most expensive
			// eligible products.
			if (sortByExpression == "UnitPrice DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.UnitPrice)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsInStock ascending within the category; a product with 0 units sorts before one
			// with 12.
			if (sortByExpression == "UnitsInStock")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.UnitsInStock)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			if (sortByExpression == "UnitsInStock DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.UnitsInStock)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsOnOrder ascending within the category filter.
			if (sortByExpression == "UnitsOnOrder")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.UnitsOnOrder)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsOnOrder descending within the category filter.
			if (sortByExpression == "UnitsOnOrder DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.UnitsOnOrder)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// ReorderLevel ascending within the category, paged after sorting.
			if (sortByExpression == "ReorderLevel")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.ReorderLevel)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// ReorderLevel descending within the category.
			if (sortByExpression == "ReorderLevel DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.ReorderLevel)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Discontinued ascending: rows with false come first, so the first pages show products
			// that are not discontinued.
			if (sortByExpression == "Discontinued")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.Discontinued)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Discontinued descending: rows with true come first.
			if (sortByExpression == "Discontinued DESC")
			{
				return await Context.Products.Where(
					prod => (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.Discontinued)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			
			// Default branch: unmatched or null sort strings sort by ascending ProductId inside
			// the category filter.
			return await Context.Products.Where(
				prod => (prod.CategoryId == categoryID || categoryID == null) 
				 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
				) .OrderBy(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();

		} // SelectSkipAndTakeByCategoryIDAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectSkipAndTakeDynamicWhere()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Product>> IProductRepository.SelectSkipAndTakeDynamicWhereAsync( int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued, string sortByExpression, int startRowIndex, int rows) 
		{
			//================================================================
			// usp_ProductSelectSkipAndTakeDynamicWhere_api
			// SqlMethodType == "SelectSkipAndTakeDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectSkipAndTakeDynamicWhere"
			//================================================================
			
			
			if (sortByExpression == "ProductID")
			{
				// Each branch repeats the same eleven-clause predicate: ten optional filters, each
				// true when its argument is null, plus the category exclusion. It matches
				// GetRecordCountDynamicWhereAsync clause for clause. The string filters use
				// Contains, which EF translates to a substring test, and the rest compare exactly.
				// With productName "Ch", discontinued false and everything else null, the query
				// keeps products that are not discontinued and whose names contain "Ch".
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Descending ProductId. Changing the predicate in this method without the same change
			// to the count method would make the page totals disagree.
			if (sortByExpression == "ProductID DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Ascending name over the filtered set; rows 25 with startRowIndex 50 returns the
			// third page of 25.
			if (sortByExpression == "ProductName")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.ProductName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Reverse name order; the productName substring filter and this sort work on the same
			// column.
			if (sortByExpression == "ProductName DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.ProductName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// SupplierId ascending. When supplierID is given, every row has that key and the sort
			// has no effect.
			if (sortByExpression == "SupplierID")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.SupplierId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// SupplierId descending over the filtered rows.
			if (sortByExpression == "SupplierID DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.SupplierId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// CategoryId ascending. As with supplier, a non-null categoryID makes every row share
			// one key.
			if (sortByExpression == "CategoryID")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// CategoryId descending. The "Miscellaneous" category never appears here because of
			// the final clause.
			if (sortByExpression == "CategoryID DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Text order on QuantityPerUnit, the column that the quantityPerUnit filter also
			// matches as a substring.
			if (sortByExpression == "QuantityPerUnit")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.QuantityPerUnit)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// QuantityPerUnit in reverse text order over the filtered rows.
			if (sortByExpression == "QuantityPerUnit DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.QuantityPerUnit)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Price ascending. When the exact unitPrice filter is set, every row has the same
			// price, so the sort no longer separates them.
			if (sortByExpression == "UnitPrice")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.UnitPrice)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Price descending. A unitPrice filter of 18 leaves only rows priced exactly 18, in
			// either direction.
			if (sortByExpression == "UnitPrice DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.UnitPrice)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsInStock ascending. With unitsInStock 0 as a filter, only products with zero
			// stock remain and the sort has no effect.
			if (sortByExpression == "UnitsInStock")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.UnitsInStock)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Stock descending over the filtered rows.
			if (sortByExpression == "UnitsInStock DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.UnitsInStock)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsOnOrder ascending over the filtered rows.
			if (sortByExpression == "UnitsOnOrder")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.UnitsOnOrder)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// UnitsOnOrder descending over the filtered rows; index 0 with rows 10 takes the ten
			// largest.
			if (sortByExpression == "UnitsOnOrder DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.UnitsOnOrder)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// ReorderLevel ascending; a startRowIndex past the filtered count returns an empty
			// list.
			if (sortByExpression == "ReorderLevel")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.ReorderLevel)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// ReorderLevel descending over the filtered rows.
			if (sortByExpression == "ReorderLevel DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.ReorderLevel)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Discontinued ascending. With the discontinued filter set, every row has one value,
			// so the result depends on the filter alone.
			if (sortByExpression == "Discontinued")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderBy(prod => prod.Discontinued)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// Discontinued descending puts true before false, unless the discontinued filter has
			// already fixed one value.
			if (sortByExpression == "Discontinued DESC")
			{
				return await Context.Products.Where(
					prod => (prod.ProductId == productID || productID == null) 
					 && (prod.ProductName.Contains(productName) || productName == null) 
					 && (prod.SupplierId == supplierID || supplierID == null) 
					 && (prod.CategoryId == categoryID || categoryID == null) 
					 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
					 && (prod.UnitPrice == unitPrice || unitPrice == null) 
					 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
					 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
					 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
					 && (prod.Discontinued == discontinued || discontinued == null) 
					 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
					) .OrderByDescending(prod => prod.Discontinued)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			
			// Fallback: any other sort string, including null, pages by ascending ProductId over
			// the same filtered set.
			return await Context.Products.Where(
				prod => (prod.ProductId == productID || productID == null) 
				 && (prod.ProductName.Contains(productName) || productName == null) 
				 && (prod.SupplierId == supplierID || supplierID == null) 
				 && (prod.CategoryId == categoryID || categoryID == null) 
				 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
				 && (prod.UnitPrice == unitPrice || unitPrice == null) 
				 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
				 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
				 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
				 && (prod.Discontinued == discontinued || discontinued == null) 
				 && (prod.CategoryId != null && prod.Category.CategoryName != "Miscellaneous") 
				) .OrderBy(prod => prod.ProductId)
				.Skip(startRowIndex).Take(rows).ToListAsync();

		} // SelectSkipAndTakeDynamicWhereAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectAll()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Product>> IProductRepository.SelectAllAsync() 
		{
			//================================================================
			// usp_ProductSelectAll_cs
			// SqlMethodType == "SelectAll"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectAll"
			//================================================================
			
			return await Context.Products.Where(
				prod => true  
				).ToListAsync();

		} // SelectAllAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectAllDynamicWhere()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Product>> IProductRepository.SelectAllDynamicWhereAsync( int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued) 
		{
			//================================================================
			// usp_ProductSelectAllDynamicWhere_cs
			// SqlMethodType == "SelectAllDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectAllDynamicWhere"
			//================================================================
			
			return await Context.Products.Where(
				prod => (prod.ProductId == productID || productID == null) 
				 && (prod.ProductName.Contains(productName) || productName == null) 
				 && (prod.SupplierId == supplierID || supplierID == null) 
				 && (prod.CategoryId == categoryID || categoryID == null) 
				 && (prod.QuantityPerUnit.Contains(quantityPerUnit) || quantityPerUnit == null) 
				 && (prod.UnitPrice == unitPrice || unitPrice == null) 
				 && (prod.UnitsInStock == unitsInStock || unitsInStock == null) 
				 && (prod.UnitsOnOrder == unitsOnOrder || unitsOnOrder == null) 
				 && (prod.ReorderLevel == reorderLevel || reorderLevel == null) 
				 && (prod.Discontinued == discontinued || discontinued == null) 
				).ToListAsync();

		} // SelectAllDynamicWhereAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectProductCollectionBySupplierID()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Product>> IProductRepository.SelectProductCollectionBySupplierIDAsync( int supplierID) 
		{
			//================================================================
			// usp_ProductSelectBySupplierID_cs
			// SqlMethodType == "SelectBySupplierID"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectProductCollectionBySupplierID"
			//================================================================
			
			return await Context.Products.Where(
				 prod => ( prod.SupplierId == supplierID)  
				).ToListAsync();

		} // SelectProductCollectionBySupplierIDAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectProductCollectionByCategoryID()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Product>> IProductRepository.SelectProductCollectionByCategoryIDAsync( int categoryID) 
		{
			//================================================================
			// usp_ProductSelectByCategoryID_cs
			// SqlMethodType == "SelectByCategoryID"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectProductCollectionByCategoryID"
			//================================================================
			
			return await Context.Products.Where(
				 prod => ( prod.CategoryId == categoryID)  
				).ToListAsync();

		} // SelectProductCollectionByCategoryIDAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectProductDropDownListData()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Product>> IProductRepository.SelectProductDropDownListDataAsync() 
		{
			//================================================================
			// usp_ProductSelectDropDownListData_cs
			// SqlMethodType == "SelectDropDownListData"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectProductDropDownListData"
			//================================================================
			
			return await Context.Products.Where(
				prod => true  
				)
            .OrderBy(prod => prod.ProductName)
			.Select(prod => new Product
			{
				ProductId = prod.ProductId,
				ProductName = prod.ProductName
			})
			.ToListAsync();
		} // SelectProductDropDownListDataAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method Insert()
		/// </summary>
		async Task<int> IProductRepository.InsertAsync( EntityFwkApi.Models.Product objProduct) 
		{
			//================================================================
			// usp_ProductInsert_cs
			// SqlMethodType == "Insert"
			// DbCommandType == "StoredProcedure"
			// MethodName == "Insert"
			//================================================================
			
			//================================================================
			// Map Model to Entity
			//================================================================
			EntityFwkApi.EF.Product entityRequest = new EntityFwkApi.EF.Product();
			
			// The model uses ID-suffixed names and the entity uses Id-suffixed ones; each property
			// is copied one to one with no checks.
			entityRequest.ProductId = objProduct.ProductID;
			// ProductName is copied unchanged; the name sorts and the productName substring filter
			// read this column.
			entityRequest.ProductName = objProduct.ProductName;
			// SupplierID is copied as given. A product saved with no supplier is reached by the
			// supplier methods only when their supplierID argument is null.
			entityRequest.SupplierId = objProduct.SupplierID;
			// CategoryID decides whether the product shows up in the filtered reads. A product
			// saved with no category, or under the category named "Miscellaneous", never appears
			// in the supplier, category or dynamic-where counts and pages.
			entityRequest.CategoryId = objProduct.CategoryID;
			// QuantityPerUnit is stored as text, which is why its sort branches use text order.
			entityRequest.QuantityPerUnit = objProduct.QuantityPerUnit;
			// UnitPrice is copied exactly, so the exact-match unitPrice filter finds this row only
			// for the same decimal value.
			entityRequest.UnitPrice = objProduct.UnitPrice;
			entityRequest.UnitsInStock = objProduct.UnitsInStock;
			entityRequest.UnitsOnOrder = objProduct.UnitsOnOrder;
			entityRequest.ReorderLevel = objProduct.ReorderLevel;
			entityRequest.Discontinued = objProduct.Discontinued;
			
			// AddAsync marks the entity as Added; no SQL runs until SaveChangesAsync on the next
			// line.
			await Context.Products.AddAsync(entityRequest);
			// The INSERT runs here. Any database error comes out as an exception from this await,
			// and the method then returns nothing.
			await Context.SaveChangesAsync();
			// Returns the entity's ProductId as it stands after the save, so a key the context
			// writes back from the database during the insert is what the caller receives.
			return entityRequest.ProductId;
			
		} // InsertAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method Update()
		/// </summary>
		async Task IProductRepository.UpdateAsync( EntityFwkApi.Models.Product objProduct) 
		{
			//================================================================
			// usp_ProductUpdate_cs
			// SqlMethodType == "Update"
			// DbCommandType == "StoredProcedure"
			// MethodName == "Update"
			//================================================================
			
			//================================================================
			// Check for Deprecated Concurrency
			//================================================================
			var entityExisting = await Context.Products.AsNoTracking().Where(
				 prod => ( prod.ProductId == objProduct.ProductID)  
				).FirstOrDefaultAsync();
			// The lookup uses AsNoTracking, so no instance with this key is tracked when Update
			// attaches the new entity below; otherwise Update would throw for two tracked
			// instances with the same key. It is the only existence check, so a missing key throws
			// before any write.
			if (entityExisting == null)
			{
				// DeleteAsync uses the same exception type and message, so both missing-row cases
				// look the same to a caller.
				throw new DBConcurrencyException("The record no longer exists.");
			}
			
			
			
			//================================================================
			// Map Model to Entity
			//================================================================
			EntityFwkApi.EF.Product entityRequest = new EntityFwkApi.EF.Product();
			
			// A new entity instance is filled from the model instead of changing the fetched copy,
			// which is untracked and discarded.
			entityRequest.ProductId = objProduct.ProductID;
			entityRequest.ProductName = objProduct.ProductName;
			entityRequest.SupplierId = objProduct.SupplierID;
			// Changing CategoryID here can move a product into or out of the filtered pages, since
			// they exclude products with no category or in "Miscellaneous".
			entityRequest.CategoryId = objProduct.CategoryID;
			entityRequest.QuantityPerUnit = objProduct.QuantityPerUnit;
			entityRequest.UnitPrice = objProduct.UnitPrice;
			entityRequest.UnitsInStock = objProduct.UnitsInStock;
			entityRequest.UnitsOnOrder = objProduct.UnitsOnOrder;
			entityRequest.ReorderLevel = objProduct.ReorderLevel;
			entityRequest.Discontinued = objProduct.Discontinued;
			
			// Update attaches the new instance and marks every property modified, so all mapped
			// columns are written from the model, nulls included. A column not set above would be
			// overwritten with its default.
			Context.Products.Update(entityRequest);
			// SaveChangesAsync sends the UPDATE. If the row disappeared after the check above, EF
			// Core reports the zero affected rows here as a DbUpdateConcurrencyException.
			await Context.SaveChangesAsync();
			
		} // UpdateAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method Delete()
		/// </summary>
		async Task IProductRepository.DeleteAsync( int productID) 
		{
			//================================================================
			// usp_ProductDelete_cs
			// SqlMethodType == "Delete"
			// DbCommandType == "StoredProcedure"
			// MethodName == "Delete"
			//================================================================
			
			//================================================================
			// Get entity to be deleted
			//================================================================
			EntityFwkApi.EF.Product entityFilter = await Context.Products.Where(
				 prod => ( prod.ProductId == productID)  
				).FirstOrDefaultAsync();
			
			//================================================================
			// Check for Deprecated Concurrency
			//================================================================
			if (entityFilter == null)
			{
				// Reached when productID matches no row, so a second delete of the same ID throws
				// instead of succeeding quietly.
				throw new DBConcurrencyException("The record no longer exists.");
			}
			
            // The entity comes from a tracked query above, which Remove needs in order to mark it
            // Deleted; SaveChangesAsync on the next line sends the DELETE.
            Context.Products.Remove(entityFilter);
            // Any database error from the DELETE comes out as an exception from this await.
            await Context.SaveChangesAsync();
			
		} // DeleteAsync
		
		//-----------------------------------------------------------------------------
		/// This is an example repository member method with a one line body.
		string IProductRepository.ExampleRepositoryMember() => 
			"This is an example of a method with a one line body";
	} // ProductRepository
} // EntityFwkApi.DataRepository
