using System.Threading.Tasks;
using EntityFwkApi.EF;
using EntityFwkApi.Models;

namespace EntityFwkApi.DataRepository
{
    /// <summary>
    /// This is the category data access contract. All its members are internal, so it can only be
    /// implemented and used from inside this assembly.
    /// </summary>
    public interface ICategoryRepository
    {
        //Populate a single object based on a Primary Key
        internal Task<EF.Category> SelectByPrimaryKeyAsync(int categoryID);

        //Return record count
        internal Task<int> GetRecordCountAsync();

        /// <summary>
        /// This returns the count that matches the same filters used by the dynamic-where selects.
        /// </summary>
        internal Task<int> GetRecordCountDynamicWhereAsync(int? categoryID, string categoryName);

        //Populate a collection of objects for the Main UI GridView Control paging and sorting for better performance
        internal Task<List<EF.Category>> SelectSkipAndTakeAsync(string sortByExpression, int startRowIndex, int rows);

        /// <summary>
        /// Note the parameter order sort, startRowIndex, rows, which differs from the business
        /// layer.
        /// </summary>
        internal Task<List<EF.Category>> SelectSkipAndTakeDynamicWhereAsync(int? categoryID, string categoryName, string sortByExpression, int startRowIndex, int rows);

        //Populate a collection of objects.  Differences between IEnumerable and IList: Java  https://stackoverflow.com/questions/26048683/what-are-differences-between-ienumerable-and-ilist-in-java
        internal Task<List<EF.Category>> SelectAllAsync();

        /// <summary>
        /// This has no sorted overload, because sorting for the full lists is done in the business
        /// layer.
        /// </summary>
        internal Task<List<EF.Category>> SelectAllDynamicWhereAsync(int? categoryID, string categoryName);

        //Populate a collection of light weight objects for a drop down list control
        internal Task<List<EF.Category>> SelectCategoryDropDownListDataAsync();

        //CRUD - Creating (inserting), reading, updating and deleting records
        internal Task DeleteAsync(int categoryID);
        /// <summary>
        /// Inserts take a Models.Category and not an EF.Category, so the mapping to the entity
        /// happens inside the repository.
        /// </summary>
        internal Task<int> InsertAsync(Models.Category objCategory);
        internal Task UpdateAsync(Models.Category objCategory);

        #region "Define your own business layer object"

        /// <summary>
        /// This is internal, so only code inside this assembly can call it, through the interface.
        /// </summary>
        internal string ExampleRepositoryMember();  //Way to implement your own extra functions

        #endregion

    }
}
