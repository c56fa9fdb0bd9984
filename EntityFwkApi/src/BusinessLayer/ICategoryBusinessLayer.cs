using EntityFwkApi.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EntityFwkApi.BusinessLayer
{
    /// <summary>
    /// This is the category business contract. The members mirror ISupplierBusinessLayer, with
    /// categoryID and categoryName as the only filter fields.
    /// </summary>
    public interface ICategoryBusinessLayer
    {
        //Populate a single object based on a Primary Key
        Task<Category> SelectByPrimaryKeyAsync(int categoryID);

        //Return record count
        Task<int> GetRecordCountAsync();

        /// <summary>
        /// A null categoryID or categoryName presumably leaves that filter out. The implementation
        /// decides.
        /// </summary>
        Task<int> GetRecordCountDynamicWhereAsync(int? categoryID, string categoryName);

        //Populate a collection of objects for the main UI GridView control with paging and sorting for better performance
        Task<List<Category>> SelectSkipAndTakeAsync(int rows, int startRowIndex, string sortByExpression);

        /// <summary>
        /// The parameters take the order rows, startRowIndex, sort, but the repository counterpart
        /// expects sort, startRowIndex, rows.
        /// </summary>
        Task<List<Category>> SelectSkipAndTakeDynamicWhereAsync(int? categoryID, string categoryName, int rows, int startRowIndex, string sortByExpression);

        //Populate a collection of objects.  Differences between IEnumerable and IList: Java  https://stackoverflow.com/questions/26048683/what-are-differences-between-ienumerable-and-ilist-in-java
        Task<List<Category>> SelectAllAsync();
        Task<List<Category>> SelectAllAsync(string sortByExpression);

        Task<List<Category>> SelectAllDynamicWhereAsync(int? categoryID, string categoryName);
        Task<List<Category>> SelectAllDynamicWhereAsync(int? categoryID, string categoryName, string sortByExpression);

        //Populate a collection of light weight objects for a drop down list control
        Task<List<Category>> SelectCategoryDropDownListDataAsync();

        //Business layer sorting:  http://www.aspfaq.com/show.asp?id=2554
        Task<List<Category>> SortByExpressionAsync(List<Category> objCategoriesList, string sortExpression);

        //CRUD - Creating (inserting), reading, updating and deleting records
        Task<int> InsertAsync(Category objCategory);
        Task UpdateAsync(Category objCategory);
        Task DeleteAsync(int categoryID);
        Task DeleteMultipleAsync(List<int> categoryIDList);

        #region "Define your own business layer object"

        /// <summary>
        /// This member is internal, so it can only be implemented explicitly and called through the
        /// interface from inside this assembly.
        /// </summary>
        internal string JustAnExampleBusinessLayerMethod();  //Way to implement your own extra functions

        #endregion
    }
}
