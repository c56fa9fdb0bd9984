using EntityFwkApi.EF;
using EntityFwkApi.Models;
using Microsoft.EntityFrameworkCore;

namespace EntityFwkApi.DataRepository;

public class CategoryRepository : ICategoryRepository
{
    #region Private Member
    //Using NorthwindOriginalContext DbContext (Entity Framework Core)
    private readonly NorthwindOriginalContext _dbContext;
    #endregion

    #region Public Methods
    //Constructor
    internal CategoryRepository(NorthwindOriginalContext dbContext)        
    {
        _dbContext = dbContext;           
    }

    /// <summary>
    /// Returns null when no category has the given ID.
    /// </summary>
    async Task<EF.Category> ICategoryRepository.SelectByPrimaryKeyAsync(int categoryID)
    {       
        //Get a filtered DbSet<Category> result using a LINQ to Entities query (Entity Framework Core)           
        return await (from c in _dbContext.Categories
                      where c.CategoryID == categoryID
                      select c).FirstOrDefaultAsync();            
    }

    /// <summary>
    /// Counts every category with no filter applied.
    /// </summary>
    async Task<int> ICategoryRepository.GetRecordCountAsync()
    {
        //Get the record count using a SELECT statement (Entity Framework Core).
        return await (from c in _dbContext.Categories
                      select c).CountAsync();            
    }

    async Task<int> ICategoryRepository.GetRecordCountDynamicWhereAsync(int? categoryID, string categoryName)
    {                        
        //Get the record count using a SELECT statement (Entity Framework Core).
        //Using a dynamic WHERE clause.      
        int categoryIDValue = Int32.MinValue;
        if (categoryID.HasValue)
            categoryIDValue = categoryID.Value;

        // Each filter drops out when its argument is null or empty, so passing neither counts
        // every category. The name test is a substring match, e.g. "ev" matches "Beverages".
        return await (from c in _dbContext.Categories
                      where
                        (categoryID != null ? c.CategoryID == categoryIDValue : true) &&
                        (!String.IsNullOrEmpty(categoryName) ? c.CategoryName.Contains(categoryName) : true)
                      select c).CountAsync();            
    }

    /// <summary>
    /// Returns one page of categories sorted by sortByExpression. Sorting happens before Skip/Take
    /// so pages stay stable, e.g. startRowIndex 20 and rows 10 return rows 21 to 30.
    /// </summary>
    async Task<List<EF.Category>> ICategoryRepository.SelectSkipAndTakeAsync(string sortByExpression,
                                                                        int startRowIndex,
                                                                        int rows)
    {        
        //Get a paged and sorted DbSet result using a LINQ to Entities query (Entity Framework).             
        if (sortByExpression.Contains(" desc"))
        {
            switch (sortByExpression)
            {
                case "CategoryName desc":
                    return await (from c in _dbContext.Categories
                            orderby c.CategoryName descending
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)                        
                case "Description desc":
                    return await (from c in _dbContext.Categories
                            orderby c.Description descending
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)
                default: //case "CategoryID desc"
                    return await (from c in _dbContext.Categories
                            orderby c.CategoryID descending
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)
            }
        }
        else //Sort Ascending.
        {
            switch (sortByExpression)
            {
                case "CategoryName":
                    return await (from c in _dbContext.Categories
                            orderby c.CategoryName
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)                        
                case "Description":
                    return await (from c in _dbContext.Categories
                            orderby c.Description
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)
                default: //case "CategoryID"
                    return await (from c in _dbContext.Categories
                            orderby c.CategoryID
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)                        
            }
        }
    }

    /// <summary>
    /// Same paging and sorting as SelectSkipAndTakeAsync, with the categoryID and categoryName
    /// filters applied before sorting so paging counts only matching rows.
    /// </summary>
    async Task<List<EF.Category>> ICategoryRepository.SelectSkipAndTakeDynamicWhereAsync(int? categoryID,
                                                                                    string categoryName,
                                                                                    string sortByExpression,
                                                                                    int startRowIndex,
                                                                                    int rows)
    {        
        //Using a dynamic WHERE clause.      
        int categoryIDValue = Int32.MinValue;
        if (categoryID.HasValue)
            categoryIDValue = categoryID.Value;

        //Get a paged and sorted DbSet result using a LINQ to Entities query (Entity Framework).             
        if (sortByExpression.Contains(" desc"))
        {
            switch (sortByExpression)
            {
                case "CategoryName desc":
                    return await (from c in _dbContext.Categories
                            where
                            (categoryID != null ? c.CategoryID == categoryIDValue : true) &&
                            (!String.IsNullOrEmpty(categoryName) ? c.CategoryName.Contains(categoryName) : true)
                            orderby c.CategoryName descending
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)
                case "Description desc":
                    return await (from c in _dbContext.Categories
                            where
                            (categoryID != null ? c.CategoryID == categoryIDValue : true) &&
                            (!String.IsNullOrEmpty(categoryName) ? c.CategoryName.Contains(categoryName) : true)
                            orderby c.Description descending
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)
                default: //case "CategoryID desc"
                    return await (from c in _dbContext.Categories
                            where
                            (categoryID != null ? c.CategoryID == categoryIDValue : true) &&
                            (!String.IsNullOrEmpty(categoryName) ? c.CategoryName.Contains(categoryName) : true)
                            orderby c.CategoryID descending
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)
            }
        }
        else //Sort Ascending.
        {
            switch (sortByExpression)
            {
                case "CategoryName":
                    return await (from c in _dbContext.Categories
                            where
                            (categoryID != null ? c.CategoryID == categoryIDValue : true) &&
                            (!String.IsNullOrEmpty(categoryName) ? c.CategoryName.Contains(categoryName) : true)
                            orderby c.CategoryName
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)
                case "Description":
                    return await (from c in _dbContext.Categories
                            where
                            (categoryID != null ? c.CategoryID == categoryIDValue : true) &&
                            (!String.IsNullOrEmpty(categoryName) ? c.CategoryName.Contains(categoryName) : true)
                            orderby c.Description
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Gets the Rows Needed)
                default: //case "CategoryID"
                    return await (from c in _dbContext.Categories
                            where
                            (categoryID != null ? c.CategoryID == categoryIDValue : true) &&
                            (!String.IsNullOrEmpty(categoryName) ? c.CategoryName.Contains(categoryName) : true)
                            orderby c.CategoryID
                            select c).Skip(startRowIndex).Take(rows).ToListAsync();//Paged (Only Fetches the Rows Needed)
            }
        }
    }

    async Task<List<EF.Category>> ICategoryRepository.SelectAllAsync()
    {
        //Get all of the records in the Category table using a LINQ to Entities query
        //(Entity Framework).
        var records = from c in _dbContext.Categories select c;

        return await records.ToListAsync();
    }

    /// <summary>
    /// Returns every matching category without paging; with no filters this equals SelectAllAsync.
    /// </summary>
    async Task<List<EF.Category>> ICategoryRepository.SelectAllDynamicWhereAsync(int? categoryID, string categoryName)
    {        
        //Get a filtered DbSet<Category> result using a LINQ to Entities query (Entity Framework).      
        //Using a dynamic WHERE clause.      
        int categoryIDValue = Int32.MinValue;
        if (categoryID.HasValue)
            categoryIDValue = categoryID.Value;

        return await (from c in _dbContext.Categories
                where
                (categoryID != null ? c.CategoryID == categoryIDValue : true) &&
                (!String.IsNullOrEmpty(categoryName) ? c.CategoryName.Contains(categoryName) : true)
                select c).ToListAsync();        
    }

    /// <summary>
    /// Projects only the ID and name, so Description and other columns come back unset on these
    /// objects.
    /// </summary>
    async Task<List<EF.Category>> ICategoryRepository.SelectCategoryDropDownListDataAsync()
    {
        //Get a filtered DbSet<Category> result using a LINQ to Entities query (Entity Framework).                        
        return await (from c in _dbContext.Categories
                select new EF.Category
                {
                    CategoryID = c.CategoryID,
                    CategoryName = c.CategoryName                    
                }).ToListAsync();
    }

    /// <summary>
    /// Copies only the name and description; CategoryID is left for the database to assign.
    /// </summary>
    async Task<Int32> ICategoryRepository.InsertAsync(Models.Category objCategory)
    {
        //Map the PL Models.Category (Existing C# Class) to a separate EF.Category (Entity Framework Class)
        EF.Category efCategory = new EF.Category();
        efCategory.CategoryName = objCategory.CategoryName;
        efCategory.Description = objCategory.Description;

        //Add the Category Entity to the DbSet<Category> Categories (DbContext) and Save Changes (Entity Framework Core)
        _dbContext.Categories.Add(efCategory);
        await _dbContext.SaveChangesAsync(); //Returns the number of records affected

        // Reads the key after SaveChangesAsync, since Entity Framework Core fills it in from the
        // database on save.
        return efCategory.CategoryID;
    }

    /// <summary>
    /// Does nothing when no category has the given ID, so a missing record raises no error.
    /// </summary>
    async Task ICategoryRepository.UpdateAsync(Models.Category objCategory)
    {
        //Get a filtered DbSet<Category> result using a LINQ to Entities query (Entity Framework)
        EF.Category objUpdateCategory = await (from c in _dbContext.Categories
                            where c.CategoryID == objCategory.CategoryID
                            select c).FirstOrDefaultAsync();

        if (objUpdateCategory != null)
        {
            //Update EF Object
            objUpdateCategory.CategoryName = objCategory.CategoryName;
            objUpdateCategory.Description = objCategory.Description;

            //Update Record via SaveChanges (Entity Framework).  Returns the number of records affected.
            await _dbContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Does nothing when the ID is not found. Removal may still fail on save if products still
    /// refer to this category.
    /// </summary>
    async Task ICategoryRepository.DeleteAsync(int categoryID)
    {
        //Get a filtered DbSet<Category> result using a LINQ to Entities query (Entity Framework)
        EF.Category objCategory = await (from c in _dbContext.Categories
                           where
                             c.CategoryID == categoryID
                           select c).FirstOrDefaultAsync();

        if (objCategory != null)
        {
            //Remove the Category Entity from the DbSet<Category> Categories (DbContext) and Save Changes (Entity Framework Core)
            _dbContext.Categories.Remove(objCategory);
            await _dbContext.SaveChangesAsync(); //Returns the number of records affected        
        }
    }

    string ICategoryRepository.ExampleRepositoryMember()
    {
        return "Implementation for the ExampleRepositoryMember() " +
               "located in the ICategoryRepository directly under the DataRepository folder";
    }

    #endregion
}
