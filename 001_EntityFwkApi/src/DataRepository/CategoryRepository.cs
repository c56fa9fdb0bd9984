/*
 * Implements the category repository interface explicitly, using EF Core queries over
 * Context.Categories: key lookup, counts, filtered lists, sorted pages, a name-ordered list of ID
 * and name, and insert, update and delete. Each read builds one LINQ query and awaits a single
 * call that runs it. Optional filter arguments are nullable, and a null argument turns its clause
 * off. The count and page methods that take the same filter arguments apply the same predicate, so
 * a caller can pair a count with pages. Writes copy an API model onto a new EF entity and save at
 * once; update and delete first look up the key and throw DBConcurrencyException when the row is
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
	/// Contains table data access methods and properties for the Category entity.
	/// </summary>
	public partial class CategoryRepository : ICategoryRepository
	{
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectByPrimaryKey()
		/// </summary>
		async Task<EntityFwkApi.EF.Category> ICategoryRepository.SelectByPrimaryKeyAsync( int categoryID) 
		{
			//================================================================
			// usp_CategorySelectOne_cs
			// SqlMethodType == "SelectOne"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectByPrimaryKey"
			//================================================================
			
			EntityFwkApi.EF.Category entityResponse = await Context.Categories.Where(
				 cat => ( cat.CategoryId == categoryID)  
				).FirstOrDefaultAsync();

			// The result is null when no category has this key, because FirstOrDefaultAsync
			// returns the default on an empty result instead of throwing. The query has no
			// AsNoTracking, so the returned entity is tracked by the context.
			return entityResponse;
			
		} // SelectByPrimaryKey
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method GetRecordCount()
		/// </summary>
		async Task<int> ICategoryRepository.GetRecordCountAsync() 
		{
			//================================================================
			// usp_CategorySelectRecordCount_cs
			// SqlMethodType == "SelectRecordCount"
			// DbCommandType == "StoredProcedure"
			// MethodName == "GetRecordCount"
			//================================================================
			
			int totalRecordCount = await Context.Categories.CountAsync();

			// Counts every row with no filter, the same set the unfiltered SelectSkipAndTakeAsync
			// pages over, so it can drive page totals: 25 rows at 10 per page give three pages.
			return totalRecordCount;
			
		} // GetRecordCount
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method GetRecordCountDynamicWhere()
		/// </summary>
		async Task<int> ICategoryRepository.GetRecordCountDynamicWhereAsync( int? categoryID, string categoryName) 
		{
			//================================================================
			// usp_CategorySelectRecordCountDynamicWhere_cs
			// SqlMethodType == "SelectRecordCountDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "GetRecordCountDynamicWhere"
			//================================================================
			
			int totalRecordCountDynamicWhere = await Context.Categories.Where(
				cat => (cat.CategoryId == categoryID || categoryID == null) 
				 && (cat.CategoryName.Contains(categoryName) || categoryName == null) 
				).CountAsync();

			// Each clause is true when its argument is null, so a null argument drops that filter.
			// A null categoryID with categoryName "Sea" counts every category whose name contains
			// "Sea"; with both null, every row is counted. The predicate matches
			// SelectSkipAndTakeDynamicWhereAsync and SelectAllDynamicWhereAsync, so this count
			// agrees with those lists.
			return totalRecordCountDynamicWhere;
			
		} // GetRecordCountDynamicWhere
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectSkipAndTake()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Category>> ICategoryRepository.SelectSkipAndTakeAsync( string sortByExpression, int startRowIndex, int rows) 
		{
			//================================================================
			// usp_CategorySelectSkipAndTakeDynamicWhere_api
			// SqlMethodType == "SelectSkipAndTakeDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectSkipAndTake"
			//================================================================
			
			
			if (sortByExpression == "CategoryId")
			{
				// sortByExpression must equal one of four exact, case-sensitive strings. Each
				// branch sorts before Skip and Take, so paging slices the sorted sequence:
				// startRowIndex 20 with rows 10 returns the 21st to 30th categories in that order.
				return await Context.Categories.Where(
					 cat => true  
					) .OrderBy(cat => cat.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			// The DESC forms need the exact upper-case suffix after one space; "CategoryId desc"
			// matches no branch and falls through to the default.
			if (sortByExpression == "CategoryId DESC")
			{
				return await Context.Categories.Where(
					 cat => true  
					) .OrderByDescending(cat => cat.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			if (sortByExpression == "CategoryName")
			{
				return await Context.Categories.Where(
					 cat => true  
					) .OrderBy(cat => cat.CategoryName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			if (sortByExpression == "CategoryName DESC")
			{
				return await Context.Categories.Where(
					 cat => true  
					) .OrderByDescending(cat => cat.CategoryName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			
			// Any other value, including null, lands here and sorts by ascending CategoryId, the
			// same order as the "CategoryId" branch.
			return await Context.Categories.Where(
				 cat => true  
				) .OrderBy(cat => cat.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();

		} // SelectSkipAndTakeAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectSkipAndTakeDynamicWhere()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Category>> ICategoryRepository.SelectSkipAndTakeDynamicWhereAsync( int? categoryID, string categoryName, string sortByExpression, int startRowIndex, int rows) 
		{
			//================================================================
			// usp_CategorySelectSkipAndTakeDynamicWhere_api
			// SqlMethodType == "SelectSkipAndTakeDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectSkipAndTakeDynamicWhere"
			//================================================================
			
			
			if (sortByExpression == "CategoryId")
			{
				// Dispatches on the same sort strings as SelectSkipAndTakeAsync, but every branch
				// filters first, then sorts, then pages. With categoryName "Con", startRowIndex 0
				// and rows 5, the result is at most the first five matching categories in the
				// chosen order.
				return await Context.Categories.Where(
					cat => (cat.CategoryId == categoryID || categoryID == null) 
					 && (cat.CategoryName.Contains(categoryName) || categoryName == null) 
					) .OrderBy(cat => cat.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			if (sortByExpression == "CategoryId DESC")
			{
				return await Context.Categories.Where(
					cat => (cat.CategoryId == categoryID || categoryID == null) 
					 && (cat.CategoryName.Contains(categoryName) || categoryName == null) 
					) .OrderByDescending(cat => cat.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			if (sortByExpression == "CategoryName")
			{
				return await Context.Categories.Where(
					cat => (cat.CategoryId == categoryID || categoryID == null) 
					 && (cat.CategoryName.Contains(categoryName) || categoryName == null) 
					) .OrderBy(cat => cat.CategoryName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			if (sortByExpression == "CategoryName DESC")
			{
				return await Context.Categories.Where(
					cat => (cat.CategoryId == categoryID || categoryID == null) 
					 && (cat.CategoryName.Contains(categoryName) || categoryName == null) 
					) .OrderByDescending(cat => cat.CategoryName)
				.Skip(startRowIndex).Take(rows).ToListAsync();
			}
			
			// Unmatched or null sort strings fall back to ascending CategoryId, with the filter
			// still applied.
			return await Context.Categories.Where(
				cat => (cat.CategoryId == categoryID || categoryID == null) 
				 && (cat.CategoryName.Contains(categoryName) || categoryName == null) 
				) .OrderBy(cat => cat.CategoryId)
				.Skip(startRowIndex).Take(rows).ToListAsync();

		} // SelectSkipAndTakeDynamicWhereAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectAll()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Category>> ICategoryRepository.SelectAllAsync() 
		{
			//================================================================
			// usp_CategorySelectAll_cs
			// SqlMethodType == "SelectAll"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectAll"
			//================================================================
			
			return await Context.Categories.Where(
				cat => true  
				).ToListAsync();

		} // SelectAllAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectAllDynamicWhere()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Category>> ICategoryRepository.SelectAllDynamicWhereAsync( int? categoryID, string categoryName) 
		{
			//================================================================
			// usp_CategorySelectAllDynamicWhere_cs
			// SqlMethodType == "SelectAllDynamicWhere"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectAllDynamicWhere"
			//================================================================
			
			return await Context.Categories.Where(
				cat => (cat.CategoryId == categoryID || categoryID == null) 
				 && (cat.CategoryName.Contains(categoryName) || categoryName == null) 
				).ToListAsync();

		} // SelectAllDynamicWhereAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method SelectCategoryDropDownListData()
		/// </summary>
		async Task<List<EntityFwkApi.EF.Category>> ICategoryRepository.SelectCategoryDropDownListDataAsync() 
		{
			//================================================================
			// usp_CategorySelectDropDownListData_cs
			// SqlMethodType == "SelectDropDownListData"
			// DbCommandType == "StoredProcedure"
			// MethodName == "SelectCategoryDropDownListData"
			//================================================================
			
			return await Context.Categories.Where(
				cat => true  
				)
            .OrderBy(cat => cat.CategoryName)
			.Select(cat => new Category
			{
				CategoryId = cat.CategoryId,
				CategoryName = cat.CategoryName
			})
			.ToListAsync();
		} // SelectCategoryDropDownListDataAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method Insert()
		/// </summary>
		async Task<int> ICategoryRepository.InsertAsync( EntityFwkApi.Models.Category objCategory) 
		{
			//================================================================
			// usp_CategoryInsert_cs
			// SqlMethodType == "Insert"
			// DbCommandType == "StoredProcedure"
			// MethodName == "Insert"
			//================================================================
			
			//================================================================
			// Map Model to Entity
			//================================================================
			EntityFwkApi.EF.Category entityRequest = new EntityFwkApi.EF.Category();
			
			// The model's key is copied onto the new entity unchanged. The method returns whatever
			// key the entity holds after SaveChangesAsync, including a value the context writes
			// back when the database generates it.
			entityRequest.CategoryId = objCategory.CategoryId;
			entityRequest.CategoryName = objCategory.CategoryName;
			entityRequest.Description = objCategory.Description;
			
			// AddAsync only marks the entity as Added in the context; nothing reaches the database
			// until the save on the next line.
			await Context.Categories.AddAsync(entityRequest);
			await Context.SaveChangesAsync();
			return entityRequest.CategoryId;
			
		} // InsertAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method Update()
		/// </summary>
		async Task ICategoryRepository.UpdateAsync( EntityFwkApi.Models.Category objCategory) 
		{
			//================================================================
			// usp_CategoryUpdate_cs
			// SqlMethodType == "Update"
			// DbCommandType == "StoredProcedure"
			// MethodName == "Update"
			//================================================================
			
			//================================================================
			// Check for Deprecated Concurrency
			//================================================================
			var entityExisting = await Context.Categories.AsNoTracking().Where(
				 cat => ( cat.CategoryId == objCategory.CategoryId)  
				).FirstOrDefaultAsync();
			// The existence check runs AsNoTracking, so no instance with this key is tracked when
			// Update attaches the new entity below; two tracked instances with one key would make
			// Update throw. A missing row raises DBConcurrencyException before anything is
			// written.
			if (entityExisting == null)
			{
				throw new DBConcurrencyException("The record no longer exists.");
			}
			
			
			
			//================================================================
			// Map Model to Entity
			//================================================================
			EntityFwkApi.EF.Category entityRequest = new EntityFwkApi.EF.Category();
			
			// A fresh entity is built from the model instead of editing the fetched, untracked
			// copy.
			entityRequest.CategoryId = objCategory.CategoryId;
			entityRequest.CategoryName = objCategory.CategoryName;
			entityRequest.Description = objCategory.Description;
			
			// Update attaches the new instance with every property marked modified, so the UPDATE
			// writes all mapped columns, and a property not assigned above is written with its
			// default value.
			Context.Categories.Update(entityRequest);
			await Context.SaveChangesAsync();
			
		} // UpdateAsync
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Contains the implementation for method Delete()
		/// </summary>
		async Task ICategoryRepository.DeleteAsync( int categoryID) 
		{
			//================================================================
			// usp_CategoryDelete_cs
			// SqlMethodType == "Delete"
			// DbCommandType == "StoredProcedure"
			// MethodName == "Delete"
			//================================================================
			
			//================================================================
			// Get entity to be deleted
			//================================================================
			EntityFwkApi.EF.Category entityFilter = await Context.Categories.Where(
				 cat => ( cat.CategoryId == categoryID)  
				).FirstOrDefaultAsync();
			
			//================================================================
			// Check for Deprecated Concurrency
			//================================================================
			if (entityFilter == null)
			{
				// Raised when the key matches no row, so deleting the same ID twice fails on the
				// second call instead of succeeding quietly.
				throw new DBConcurrencyException("The record no longer exists.");
			}
			
            // The lookup above ran without AsNoTracking, so the entity is tracked and Remove can
            // mark it Deleted; SaveChangesAsync then sends the DELETE.
            Context.Categories.Remove(entityFilter);
            await Context.SaveChangesAsync();
			
		} // DeleteAsync
		
		//-----------------------------------------------------------------------------
		/// This is an example repository member method with a one line body.
		string ICategoryRepository.ExampleRepositoryMember() => 
			"This is an example of a method with a one line body";
	} // CategoryRepository
} // EntityFwkApi.DataRepository
