using System.Threading.Tasks;
using EntityFwkApi.EF;
using EntityFwkApi.Models;

namespace EntityFwkApi.DataRepository
{
    /// <summary>
    /// This is the supplier data access contract. All its members are internal, so it can only be
    /// implemented and used from inside this assembly.
    /// </summary>
    public interface ISupplierRepository
    {
        //Populate a single object based on a Primary Key
        internal Task<EF.Supplier> SelectByPrimaryKeyAsync(int supplierID);

        //Return record count
        internal Task<int> GetRecordCountAsync();
        internal Task<int> GetRecordCountDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax);

        //Populate a collection of objects for the Main UI GridView Control paging and sorting
        internal Task<List<EF.Supplier>> SelectSkipAndTakeAsync(string sortByExpression, int startRowIndex, int rows);
        internal Task<List<EF.Supplier>> SelectSkipAndTakeDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax, string sortByExpression, int startRowIndex, int rows);

        //Populate a collection of objects
        internal Task<List<EF.Supplier>> SelectAllAsync();
        internal Task<List<EF.Supplier>> SelectAllDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax);

        //Populate a collection of light weight objects for a drop down list control
        internal Task<List<EF.Supplier>> SelectSupplierDropDownListDataAsync();

        //CRUD - Creating (inserting), reading, updating and deleting records
        internal Task DeleteAsync(int supplierID);
        internal Task<int> InsertAsync(Models.Supplier objSupplier);
        internal Task UpdateAsync(Models.Supplier objSupplier);

        #region "Define your own business layer object"

        internal string ExampleRepositoryMember();  //Way to implement your own extra functions

        #endregion
    }
}
