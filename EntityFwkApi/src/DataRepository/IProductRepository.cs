using System.Threading.Tasks;
using EntityFwkApi.EF;
using EntityFwkApi.Models;

namespace EntityFwkApi.DataRepository
{
    /// <summary>
    /// This is the product data access contract. Its members are internal and return EF.Product
    /// entities, which the business layer maps to models.
    /// </summary>
    public interface IProductRepository
    {
        #region "Methods for the Main UI Data-bound Control"

        //Populate a single object based on a Primary Key
        internal Task<EF.Product> SelectByPrimaryKeyAsync(int productID);

        internal Task<int> GetRecordCountAsync();
        /// <summary>
        /// This is a count filtered by supplier, to go with SelectSkipAndTakeBySupplierIDAsync for
        /// paging.
        /// </summary>
        internal Task<int> GetRecordCountBySupplierIDAsync(int? supplierID);
        internal Task<int> GetRecordCountByCategoryIDAsync(int? categoryID);

        /// <summary>
        /// The filters here should match SelectSkipAndTakeDynamicWhereAsync so that the count and
        /// the page agree.
        /// </summary>
        internal Task<int> GetRecordCountDynamicWhereAsync(int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued);

        //Populate a collection of objects for the Main UI GridView Control paging and sorting for better performance
        internal Task<List<EF.Product>> SelectSkipAndTakeAsync(string sortByExpression, int startRowIndex, int rows);
        /// <summary>
        /// The sort, startRowIndex and rows come first, and the filter ID comes last.
        /// </summary>
        internal Task<List<EF.Product>> SelectSkipAndTakeBySupplierIDAsync(string sortByExpression, int startRowIndex, int rows, int? supplierID);
        internal Task<List<EF.Product>> SelectSkipAndTakeByCategoryIDAsync(string sortByExpression, int startRowIndex, int rows, int? categoryID);

        /// <summary>
        /// The filters come before the sort, startRowIndex and rows.
        /// </summary>
        internal Task<List<EF.Product>> SelectSkipAndTakeDynamicWhereAsync(int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued, string sortByExpression, int startRowIndex, int rows);

        //Populate a collection of objects
        internal Task<List<EF.Product>> SelectAllAsync();

        /// <summary>
        /// This returns every matching row, unpaged and unsorted.
        /// </summary>
        internal Task<List<EF.Product>> SelectAllDynamicWhereAsync(int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued);

        /// <summary>
        /// Unlike the count and paging members, these take a non-nullable ID.
        /// </summary>
        internal Task<List<EF.Product>> SelectProductCollectionBySupplierIDAsync(int supplierID);
        internal Task<List<EF.Product>> SelectProductCollectionByCategoryIDAsync(int categoryID);

        //Populate a collection of light weight objects for the UI Controls
        internal Task<List<EF.Product>> SelectProductDropDownListDataAsync();

        //CRUD - Creating (inserting), reading, updating and deleting records
        internal Task DeleteAsync(int productID);
        /// <summary>
        /// Takes a Models.Product. The Task&lt;int&gt; result is presumably the new key, but the
        /// implementation decides.
        /// </summary>
        internal Task<int> InsertAsync(Models.Product objProduct);
        internal Task UpdateAsync(Models.Product objProduct);

        #endregion

        #region "Define your own business layer object"

        /// <summary>
        /// This is internal, so it can only be called through the interface from inside this
        /// assembly.
        /// </summary>
        internal string ExampleRepositoryMember();  //Way to implement your own extra functions

        #endregion

    }
}
