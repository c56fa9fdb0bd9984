/*
 * Reads and writes supplier rows through Entity Framework Core. Every method opens its own
 * EntityFwkApiDbContext and disposes it on return, so no tracked state carries over between calls.
 * Reads return EF entities, while insert and update take the Models.Supplier shape and copy its
 * fields across. The filtered count, filtered paged select and filtered full list all build their
 * condition with whereClauseUsingDynamicQuery from the same eleven arguments, so a filtered count
 * matches the rows those selects return.
 */
using EntityFwkApi.EF;
using EntityFwkApi.Helper;
using EntityFwkApi.Models;
using Microsoft.EntityFrameworkCore;

namespace EntityFwkApi.DataRepository
{
    public partial class SupplierRepository : ISupplierRepository
    {
        async Task<EntityFwkApi.EF.Supplier?> ISupplierRepository.SelectByPrimaryKeyAsync(int supplierID)
        {
            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();
            // SingleOrDefaultAsync gives null when no row has this ID and throws if more than one
            // does.
            EntityFwkApi.EF.Supplier? objSupplier = await objEntityFwkApiDbContext.Suppliers.AsNoTracking().SingleOrDefaultAsync(s => s.SupplierID == supplierID);
            return objSupplier;
        }

        async Task<int> ISupplierRepository.GetRecordCountAsync()
        {
            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();
            int recordCount = await objEntityFwkApiDbContext.Suppliers.CountAsync();
            return recordCount;
        }

        async Task<int> ISupplierRepository.GetRecordCountDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax)
        {
            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();
            // Uses the same predicate as both filtered selects below, so this total is the number
            // of rows their pages are cut from.
            int recordCount = await objEntityFwkApiDbContext.Suppliers.Where(whereClauseUsingDynamicQuery(supplierID, companyName, contactName, contactTitle, address, city, region1, postalCode, country, phone, fax)).CountAsync();
            return recordCount;
        }

        async Task<List<EntityFwkApi.EF.Supplier>> ISupplierRepository.SelectSkipAndTakeAsync(string sortByExpression, int startRowIndex, int rows)
        {
            // A null or empty sort falls back to SupplierID, so the paging below always has an
            // order; the string is handed to the string-based OrderBy.
            if (string.IsNullOrEmpty(sortByExpression))
                sortByExpression = "SupplierID";

            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();
            // Ordering comes before Skip and Take so that pages are cut from a fixed sequence:
            // startRowIndex 20 with rows 10 returns the 21st to 30th suppliers in that order.
            List<EntityFwkApi.EF.Supplier> supplierList = await objEntityFwkApiDbContext.Suppliers.AsNoTracking().OrderBy(sortByExpression).Skip(startRowIndex).Take(rows).ToListAsync();
            return supplierList;
        }

        async Task<List<EntityFwkApi.EF.Supplier>> ISupplierRepository.SelectSkipAndTakeDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax, string sortByExpression, int startRowIndex, int rows)
        {
            if (string.IsNullOrEmpty(sortByExpression))
                sortByExpression = "SupplierID";

            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();
            // Filters first, then orders, then pages, in the same order as the unfiltered paged
            // query above.
            List<EntityFwkApi.EF.Supplier> supplierList = await objEntityFwkApiDbContext.Suppliers.AsNoTracking().Where(whereClauseUsingDynamicQuery(supplierID, companyName, contactName, contactTitle, address, city, region1, postalCode, country, phone, fax)).OrderBy(sortByExpression).Skip(startRowIndex).Take(rows).ToListAsync();
            return supplierList;
        }

        async Task<List<EntityFwkApi.EF.Supplier>> ISupplierRepository.SelectAllAsync()
        {
            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();
            // Explicit ordering by ID keeps the list order independent of how the database happens
            // to return rows.
            List<EntityFwkApi.EF.Supplier> supplierList = await objEntityFwkApiDbContext.Suppliers.AsNoTracking().OrderBy(s => s.SupplierID).ToListAsync();
            return supplierList;
        }

        async Task<List<EntityFwkApi.EF.Supplier>> ISupplierRepository.SelectAllDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax)
        {
            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();
            List<EntityFwkApi.EF.Supplier> supplierList = await objEntityFwkApiDbContext.Suppliers.AsNoTracking().Where(whereClauseUsingDynamicQuery(supplierID, companyName, contactName, contactTitle, address, city, region1, postalCode, country, phone, fax)).OrderBy(s => s.SupplierID).ToListAsync();
            return supplierList;
        }

        async Task<List<EntityFwkApi.EF.Supplier>> ISupplierRepository.SelectSupplierDropDownListDataAsync()
        {
            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();
            // Returns whole supplier entities sorted by CompanyName, not just the columns a
            // drop-down might show.
            List<EntityFwkApi.EF.Supplier> supplierList = await objEntityFwkApiDbContext.Suppliers.AsNoTracking().OrderBy(s => s.CompanyName).ToListAsync();
            return supplierList;
        }

        async Task<int> ISupplierRepository.InsertAsync(EntityFwkApi.Models.Supplier objSupplier)
        {
            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();

            // SupplierID is left unset here; after SaveChangesAsync, EF Core writes the saved key
            // back into this entity, and that value is what the method returns.
            EntityFwkApi.EF.Supplier supplier = new EntityFwkApi.EF.Supplier();

            supplier.CompanyName = objSupplier.CompanyName;
            supplier.ContactName = objSupplier.ContactName;
            supplier.ContactTitle = objSupplier.ContactTitle;
            supplier.Address = objSupplier.Address;
            supplier.City = objSupplier.City;
            // The model's Region1 property maps onto the entity's Region property, both here and
            // in UpdateAsync.
            supplier.Region = objSupplier.Region1;
            supplier.PostalCode = objSupplier.PostalCode;
            supplier.Country = objSupplier.Country;
            supplier.Phone = objSupplier.Phone;
            supplier.Fax = objSupplier.Fax;

            objEntityFwkApiDbContext.Suppliers.Add(supplier);
            await objEntityFwkApiDbContext.SaveChangesAsync();

            return supplier.SupplierID;
        }

        async Task ISupplierRepository.UpdateAsync(EntityFwkApi.Models.Supplier objSupplier)
        {
            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();

            // Unlike the reads, this loads the row with tracking, so the assignments below are
            // detected and SaveChangesAsync writes only the columns whose values changed.
            EntityFwkApi.EF.Supplier? supplier = await objEntityFwkApiDbContext.Suppliers.SingleOrDefaultAsync(s => s.SupplierID == objSupplier.SupplierID);

            // If no supplier has this ID, nothing is saved and no error is raised.
            if (supplier != null)
            {
                supplier.CompanyName = objSupplier.CompanyName;
                supplier.ContactName = objSupplier.ContactName;
                supplier.ContactTitle = objSupplier.ContactTitle;
                supplier.Address = objSupplier.Address;
                supplier.City = objSupplier.City;
                supplier.Region = objSupplier.Region1;
                supplier.PostalCode = objSupplier.PostalCode;
                supplier.Country = objSupplier.Country;
                supplier.Phone = objSupplier.Phone;
                supplier.Fax = objSupplier.Fax;

                await objEntityFwkApiDbContext.SaveChangesAsync();
            }
        }
        
        async Task ISupplierRepository.DeleteAsync(int supplierID)
        {
            using EntityFwkApiDbContext objEntityFwkApiDbContext = new();
            // A stub entity carrying only the key is attached and marked deleted, so EF Core
            // issues the DELETE without reading the row first. If no row has this ID,
            // SaveChangesAsync sees zero rows affected and throws DbUpdateConcurrencyException.
            EntityFwkApi.EF.Supplier supplier = new EntityFwkApi.EF.Supplier() { SupplierID = supplierID };
            objEntityFwkApiDbContext.Suppliers.Attach(supplier);
            objEntityFwkApiDbContext.Suppliers.Remove(supplier);
            await objEntityFwkApiDbContext.SaveChangesAsync();
        }

        /// <summary>
        /// As an explicit interface implementation, this can be called only through an
        /// ISupplierRepository reference.
        /// </summary>
        string ISupplierRepository.ExampleRepositoryMember()
        {
            string strRepositoryReturnValue = "Hello from SupplierRepository";
            return strRepositoryReturnValue;
        }
    }
}
