using EntityFwkApi.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EntityFwkApi.BusinessLayer
{
    /// <summary>
    /// This is the product business contract. It adds counts and pages by supplierID and categoryID
    /// to the usual supplier-style members.
    /// </summary>
    public interface IProductBusinessLayer
    {
        #region "Methods for the Main UI Data-bound Control"

        //Populate a single object based on a Primary Key
        Task<Product> SelectByPrimaryKeyAsync(int productID);

        Task<int> GetRecordCountAsync();
        /// <summary>
        /// The ID is nullable here; what a null ID counts is up to the implementation.
        /// </summary>
        Task<int> GetRecordCountBySupplierIDAsync(int? supplierID);
        Task<int> GetRecordCountByCategoryIDAsync(int? categoryID);

        Task<int> GetRecordCountDynamicWhereAsync(int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued);

        //Populate a collection of objects for the main UI GridView control with paging and sorting
        Task<List<Product>> SelectSkipAndTakeAsync(int rows, int startRowIndex, string sortByExpression);
        /// <summary>
        /// The filter ID comes last, after the paging and sort arguments.
        /// </summary>
        Task<List<Product>> SelectSkipAndTakeBySupplierIDAsync(int rows, int startRowIndex, string sortByExpression, int? supplierID);
        Task<List<Product>> SelectSkipAndTakeByCategoryIDAsync(int rows, int startRowIndex, string sortByExpression, int? categoryID);

        /// <summary>
        /// There is a nullable filter for each product column, followed by the paging and sort
        /// arguments.
        /// </summary>
        Task<List<Product>> SelectSkipAndTakeDynamicWhereAsync(int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued, int rows, int startRowIndex, string sortByExpression);

        //Populate a collection of objects
        Task<List<Product>> SelectAllAsync();
        /// <summary>
        /// Going by the supplier implementation, this sorted overload probably loads every row and
        /// sorts in memory through SortByExpressionAsync.
        /// </summary>
        Task<List<Product>> SelectAllAsync(string sortByExpression);

        //added 2019-03-01
        Task<List<Product>> SelectAllDynamicWhereAsync(int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued);
        Task<List<Product>> SelectAllDynamicWhereAsync(int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued, string sortByExpression);

        //Populate a collection of light weight objects for a drop down list control
        Task<List<Product>> SelectProductDropDownListDataAsync();

        //Business Layer sorting:  http://www.aspfaq.com/show.asp?id=2554
        Task<List<Product>> SortByExpressionAsync(List<Product> objProductsList, string sortExpression);

        //CRUD - Creating (inserting), reading, updating and deleting records
        Task<int> InsertAsync(Product objProduct);
        Task UpdateAsync(Product objProduct);
        Task DeleteAsync(int productID);
        Task DeleteMultipleAsync(List<int> productIDList);

        #endregion

        #region "Define your own business layer object"

        /// <summary>
        /// This is internal, so it can only be reached through the interface from inside this
        /// assembly.
        /// </summary>
        internal string JustAnExampleBusinessLayerMethod();  //Way to implement your own extra functions

        #endregion
    }
}
