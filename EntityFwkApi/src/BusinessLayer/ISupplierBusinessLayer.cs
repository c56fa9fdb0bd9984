using EntityFwkApi.Models;

namespace EntityFwkApi.BusinessLayer
{
    /// <summary>
    /// This is the contract that SupplierBusinessLayer implements. Callers get Models.Supplier
    /// objects, never EF entities.
    /// </summary>
    public interface ISupplierBusinessLayer
    {
        //Populate a single object based on a Primary Key
        Task<Supplier> SelectByPrimaryKeyAsync(int supplierID);

        //Return record count
        Task<int> GetRecordCountAsync();

        /// <summary>
        /// There is one nullable filter per supplier column. HomePage has no filter, even though it
        /// can be sorted on.
        /// </summary>
        Task<int> GetRecordCountDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax);

        //Populate a collection of objects for the main UI GridView control with paging and sorting for better performance
        Task<List<Supplier>> SelectSkipAndTakeAsync(int rows, int startRowIndex, string sortByExpression);

        /// <summary>
        /// The paging and sort arguments come after all the filters, with rows before
        /// startRowIndex.
        /// </summary>
        Task<List<Supplier>> SelectSkipAndTakeDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax, int rows, int startRowIndex, string sortByExpression);

        //Populate a collection of objects.  Differences between IEnumerable and IList: Java  https://stackoverflow.com/questions/26048683/what-are-differences-between-ienumerable-and-ilist-in-java
        Task<List<Supplier>> SelectAllAsync();
        /// <summary>
        /// In SupplierBusinessLayer this loads every row and sorts it in memory.
        /// </summary>
        Task<List<Supplier>> SelectAllAsync(string sortByExpression);

        Task<List<Supplier>> SelectAllDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax);
        Task<List<Supplier>> SelectAllDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax, string sortByExpression);

        //Populate a collection of light weight objects for a drop down list control
        Task<List<Supplier>> SelectSupplierDropDownListDataAsync();

        //Business Layer sorting:  http://www.aspfaq.com/show.asp?id=2554
        Task<List<Supplier>> SortByExpressionAsync(List<Supplier> objSuppliersList, string sortExpression);

        //CRUD - Creating (inserting), reading, updating and deleting records
        Task<int> InsertAsync(Supplier objSupplier);
        Task UpdateAsync(Supplier objSupplier);
        Task DeleteAsync(int supplierID);
        Task DeleteMultipleAsync(List<int> supplierIDList);

        #region "Define your own business layer object"

        /// <summary>
        /// SupplierBusinessLayer implements this explicitly, so it is not reachable through a
        /// SupplierBusinessLayer reference.
        /// </summary>
        internal string JustAnExampleBusinessLayerMethod();  //Way to implement your own extra functions

        #endregion
    }
}
