/*
 * Reads and writes supplier rows through a single Entity Framework Core context as the
 * ISupplierRepository implementation. Reads cover a lookup by key, plain and filtered counts,
 * whole-table loads, a two-column list, and paged loads. The filtered methods all share one
 * predicate: each non-empty argument adds a substring test on its column, and each null or empty
 * argument is skipped. The paged methods choose one of eleven named sort columns, with SupplierID
 * as the fallback, by matching an exact string such as "City" or "City desc", then apply Skip and
 * Take to the sorted rows. Writes copy a model object onto an EF entity and call SaveChangesAsync.
 * Because every method shares the one context, each call should be awaited before the next begins.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

using EntityFwkApi.EF;

namespace EntityFwkApi.DataRepository
{
    /// <summary>
    /// Every member is an explicit interface implementation. Callers can reach these methods only
    /// through an ISupplierRepository reference, not through a variable typed as
    /// SupplierRepository.
    /// </summary>
    public class SupplierRepository : ISupplierRepository
    {
        /// <summary>
        /// Used by every method for queries, change tracking and saves. The class never disposes
        /// it, so its lifetime belongs to whoever constructs the repository. EF Core does not allow
        /// overlapping operations on one context, so two of these methods must not run at the same
        /// time.
        /// </summary>
        private readonly NorthwindOriginalContext _dbContext;

        // Only this class will directly open a database connection/context, so the class constructor will have the _dbContext
        internal SupplierRepository(NorthwindOriginalContext dbContext)
        {
            // The context is stored as given, with no null check. A null argument only shows up as
            // a NullReferenceException on the first method that queries or saves.
            _dbContext = dbContext;
        }

        /// <summary>
        /// Filters on SupplierID and takes the first match, so the task's result is the matching
        /// supplier or null when no row has that ID. The returned entity is loaded by the shared
        /// context.
        /// </summary>
        async Task<Supplier> ISupplierRepository.SelectByPrimaryKeyAsync(int supplierID)
        {
            // FirstOrDefaultAsync sends the query with the filter in place, so the database does
            // the matching rather than .NET.
            return await _dbContext.Suppliers
                .Where(s => s.SupplierID == supplierID)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns the number of rows in the whole Suppliers table with no filter applied.
        /// </summary>
        async Task<int> ISupplierRepository.GetRecordCountAsync()
        {
            // CountAsync runs a count on the server, so no supplier rows are loaded into memory.
            return await _dbContext.Suppliers
                .CountAsync();
        }

        /// <summary>
        /// Counts the rows that pass the same filter that SelectAllDynamicWhereAsync and
        /// SelectSkipAndTakeDynamicWhereAsync use. A pager can call this for its total and then
        /// fetch pages with SelectSkipAndTakeDynamicWhereAsync, and the two will agree on which
        /// rows qualify. HomePage has no filter argument, so it can be sorted on elsewhere but
        /// never filtered.
        /// </summary>
        async Task<int> ISupplierRepository.GetRecordCountDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax)
        {
            // int.MinValue is only a placeholder. The lambda reads supplierIDValue only on the
            // branch guarded by supplierID != null, so the placeholder is never compared against a
            // row.
            int supplierIDValue = int.MinValue;
            // Copying the nullable value into a plain int lets the lambda compare int with int,
            // with no access to .Value inside the expression tree.
            if (supplierID.HasValue) supplierIDValue = supplierID.Value;


            // Each clause is a ternary that falls back to true when its argument is absent, and
            // the clauses are joined by &&. Passing all nulls therefore counts every row. For
            // example, companyName "Ex" with city "Lon" and everything else null counts only
            // suppliers whose CompanyName contains "Ex" and whose City contains "Lon". A
            // supplierID of 3 adds an exact match, not a substring test.
            return await _dbContext.Suppliers
                .Where(
                    s =>
                        (supplierID != null ? s.SupplierID == supplierIDValue : true)
                        && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                        && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                        && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                        && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                        && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                        && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                        && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                        && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                        && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                        && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                )
                .CountAsync();
        }

        /// <summary>
        /// Returns one page of all suppliers, with no filtering. sortByExpression must not be null,
        /// because .Contains is called on it directly. The first branch handles descending sorts
        /// and the second switch handles ascending ones. startRowIndex is the zero-based count of
        /// sorted rows to skip and rows is the page size. For example, startRowIndex 20 with rows
        /// 10 returns the 21st through 30th suppliers in the chosen order.
        /// </summary>
        async Task<List<Supplier>> ISupplierRepository.SelectSkipAndTakeAsync(string sortByExpression, int startRowIndex, int rows)
        {
            // ascending & descending sorts
            if (sortByExpression.Contains(" desc"))
            {
                // This switch is reached only when the text contains " desc" with a leading space
                // and lowercase letters. The case labels are exact, ordinal string matches, so any
                // other spelling goes to the default.
                switch (sortByExpression)
                {
                    // For this exact string, startRowIndex 0 with rows 5 returns the five
                    // suppliers whose CompanyName sorts last.
                    case "CompanyName desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.CompanyName)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // In every case, OrderByDescending is applied before Skip and Take, so the
                    // page is cut from the sorted sequence. startRowIndex 5 with rows 5 returns
                    // the 6th through 10th suppliers by descending ContactName.
                    case "ContactName desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.ContactName)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Labels are case-sensitive. "contacttitle desc" still contains " desc", so it
                    // enters this switch, but it matches no label and ends in the descending
                    // SupplierID default.
                    case "ContactTitle desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.ContactTitle)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Sorting uses the database's own ordering for the Address column, because the
                    // whole chain is translated into one query that ToListAsync executes.
                    case "Address desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.Address)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // The match must be exact. "City  desc" with two spaces contains " desc" and
                    // enters this switch, but it reaches the default rather than this case.
                    case "City desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.City)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // The label is the property name Region1, not "Region", so "Region desc" falls
                    // to the descending SupplierID default.
                    case "Region1 desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.Region1)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // If rows is 0, Take returns nothing and the list comes back empty. That holds
                    // here and in every other case.
                    case "PostalCode desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.PostalCode)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // A startRowIndex past the end of the table skips every row, and the method
                    // returns an empty list rather than throwing.
                    case "Country desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.Country)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Returns a new List on each call. The caller can modify it without affecting
                    // later queries.
                    case "Phone desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.Phone)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Every descending case differs from this one only in the key selector. A new
                    // sortable column needs a matching "Name desc" label here and a plain "Name"
                    // label in the switch below.
                    case "Fax desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.Fax)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // HomePage can be sorted on even though no filter argument exists for it
                    // anywhere in this repository.
                    case "HomePage desc":
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.HomePage)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Catches every string that contains " desc" but matches no label, such as
                    // "SupplierID desc", "Foo desc" or "City DESC desc". Rows are ordered by
                    // descending SupplierID, so startRowIndex 0 with rows 10 returns the ten
                    // highest IDs.
                    default:
                        return await _dbContext.Suppliers
                            .OrderByDescending(s => s.SupplierID)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();
                }
            }

            // This switch is reached when " desc" is absent. That includes the empty string and
            // text like "City DESC", because the Contains check above is ordinal and
            // case-sensitive. "City DESC" then matches no label here either and falls to the
            // ascending SupplierID default.
            switch (sortByExpression)
            {
                // startRowIndex 0 with rows 5 returns the five suppliers whose CompanyName sorts
                // first.
                case "CompanyName":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.CompanyName)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Ascending counterpart of "ContactName desc". The key selector is the only thing
                // that changes between cases.
                case "ContactName":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.ContactName)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // For each page size, consecutive calls with startRowIndex 0, rows, 2*rows and so
                // on walk through the table in ContactTitle order.
                case "ContactTitle":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.ContactTitle)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Address ordering is done by the database, because the whole chain is translated
                // into one query.
                case "Address":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.Address)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // "city" in lowercase matches no label and falls to the SupplierID default.
                case "City":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.City)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // As in the descending switch, only "Region1" selects this case and "Region" does
                // not.
                case "Region1":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.Region1)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Skip and Take come after OrderBy, so each page is a slice of the sorted sequence
                // rather than of the table's natural order.
                case "PostalCode":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.PostalCode)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // startRowIndex 10 with rows 10 returns the 11th through 20th suppliers by
                // ascending Country.
                case "Country":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.Country)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Like the others, this branch awaits ToListAsync, so the query has fully run
                // before the method returns.
                case "Phone":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.Phone)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Take(0) here returns an empty list, as it does in every case.
                case "Fax":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.Fax)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // HomePage is accepted as a sort key here as well, though it cannot be filtered
                // on.
                case "HomePage":
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.HomePage)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Handles the empty string, "SupplierID" and any other unknown name by sorting on
                // ascending SupplierID. startRowIndex 0 with rows 10 returns the ten lowest IDs.
                default:
                    return await _dbContext.Suppliers
                        .OrderBy(s => s.SupplierID)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();
            }
        }

        /// <summary>
        /// Combines the filter from GetRecordCountDynamicWhereAsync with the sorting and paging
        /// from SelectSkipAndTakeAsync. Where comes first, so Skip counts only matching rows. With
        /// a filter that keeps 25 suppliers, startRowIndex 20 with rows 10 returns the last 5, and
        /// startRowIndex 30 returns an empty list.
        /// </summary>
        async Task<List<Supplier>> ISupplierRepository.SelectSkipAndTakeDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax, string sortByExpression, int startRowIndex, int rows)
        {
            // As in the count method, the placeholder is read only on the branch guarded by
            // supplierID != null.
            int supplierIDValue = int.MinValue;
            // Without this copy, the lambdas below would need supplierID.Value, which is only safe
            // when a value is present.
            if (supplierID.HasValue) supplierIDValue = supplierID.Value;


            // ascending & descending sorts
            if (sortByExpression.Contains(" desc"))
            {
                // The sort choice is made on the .NET side before any query is built. Each case
                // then sends a single query with the filter, the sort and the page combined.
                switch (sortByExpression)
                {
                    // Inside the predicate, each .Contains is executed by the database, so case
                    // sensitivity follows its collation. This differs from
                    // sortByExpression.Contains above, which runs in .NET and is always
                    // case-sensitive.
                    case "CompanyName desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.CompanyName)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Every case repeats the full predicate. A change to the filter rules must be
                    // made in every case of both switches, and in the count and select-all
                    // methods, or the counts and the pages will disagree.
                    case "ContactName desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.ContactName)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // With contactTitle "Sales" and everything else null, the result holds only
                    // titles containing "Sales", sorted by descending ContactTitle and then paged.
                    case "ContactTitle desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.ContactTitle)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // The filter's address argument and this sort column are independent. A
                    // supplier can be filtered by city and sorted by address in the same call.
                    case "Address desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.Address)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // With city "Lon", startRowIndex 0 and rows 3, the result holds the three
                    // matching suppliers whose City sorts last.
                    case "City desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.City)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Only the exact label "Region1 desc" selects this case. The region1 filter
                    // argument is applied whatever the sort.
                    case "Region1 desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.Region1)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Filtering by postalCode tests for a substring, not a prefix: a value of "12"
                    // matches a code that has "12" anywhere in it.
                    case "PostalCode desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.PostalCode)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Even when the filter pins a single country, the sort still runs on Country,
                    // so rows that share that country come back in the order the database returns
                    // them.
                    case "Country desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.Country)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // A phone filter is a plain substring test. Stored punctuation or spacing has
                    // to appear in the argument for a row to match.
                    case "Phone desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.Phone)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // A fax filter of "" is treated as absent, exactly like null, because both
                    // pass string.IsNullOrEmpty.
                    case "Fax desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.Fax)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // HomePage is a sort key only. No argument of this method filters on it.
                    case "HomePage desc":
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.HomePage)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();

                    // Reached by any unknown descending text. Rows that pass the filter are
                    // ordered by descending SupplierID before paging.
                    default:
                        return await _dbContext.Suppliers
                            .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                            .OrderByDescending(s => s.SupplierID)
                            .Skip(startRowIndex)
                            .Take(rows)
                            .ToListAsync();
                }
            }

            // The ascending switch, reached when sortByExpression lacks " desc". The same
            // case-sensitive matching applies.
            switch (sortByExpression)
            {
                // This case is indented differently from the rest but builds the same chain:
                // filter, sort ascending by CompanyName, skip, take.
                case "CompanyName":
                    return await _dbContext.Suppliers
                    .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                    .OrderBy(s => s.CompanyName)
                    .Skip(startRowIndex)
                    .Take(rows)
                    .ToListAsync();

                // With contactName "an", startRowIndex 0 and rows 5, the result holds the first
                // five matching suppliers by ascending ContactName.
                case "ContactName":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.ContactName)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // If no supplier passes the filter, Skip and Take act on an empty sequence and the
                // method returns an empty list.
                case "ContactTitle":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.ContactTitle)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // With address "Street", the result holds only rows whose Address contains that
                // text, sorted A to Z by Address.
                case "Address":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.Address)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Passing supplierID together with string filters requires all of them to hold. An
                // ID whose row fails any text test yields an empty list.
                case "City":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.City)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Filtering and sorting by region both use the property name Region1. The plain
                // label "Region" is not accepted here.
                case "Region1":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.Region1)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // With postalCode "0", startRowIndex 10 and rows 5, the result holds the 11th
                // through 15th matching rows by ascending PostalCode.
                case "PostalCode":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.PostalCode)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // With country "a", every supplier whose Country contains that letter passes,
                // sorted A to Z by Country.
                case "Country":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.Country)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Ascending Phone order with the same eleven-part predicate as every other case.
                case "Phone":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.Phone)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Like every case, this one only reads. No entity is changed, so SaveChangesAsync
                // is never needed.
                case "Fax":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.Fax)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // HomePage is sortable in ascending order here even though it cannot be filtered.
                case "HomePage":
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.HomePage)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();

                // Handles "", "SupplierID" and any unknown text. Matching rows are ordered by
                // ascending SupplierID, so with supplierID 7 the result is that single row when it
                // passes the other filters, and an empty list otherwise.
                default:
                    return await _dbContext.Suppliers
                        .Where(
                                s =>
                                    (supplierID != null ? s.SupplierID == supplierIDValue : true)
                                    && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                                    && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                                    && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                                    && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                                    && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                                    && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                                    && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                                    && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                                    && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                                    && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                            )
                        .OrderBy(s => s.SupplierID)
                        .Skip(startRowIndex)
                        .Take(rows)
                        .ToListAsync();
            }
        }

        /// <summary>
        /// Loads every supplier, with no filter, order or limit. Rows come back in whatever order
        /// the database returns them.
        /// </summary>
        async Task<List<Supplier>> ISupplierRepository.SelectAllAsync()
        {
            // The whole table is read into memory at once, so the list grows with the row count.
            return await _dbContext.Suppliers
                .ToListAsync();
        }

        /// <summary>
        /// Returns every row that passes the same filter as the count and paged methods, with no
        /// sorting or paging. With all arguments null or empty, this returns the whole table, like
        /// SelectAllAsync.
        /// </summary>
        async Task<List<Supplier>> ISupplierRepository.SelectAllDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax)
        {
            // Placeholder used only when supplierID is null, where the guarded comparison never
            // reads it.
            int supplierIDValue = int.MinValue;
            // Copies the ID into a plain int so the expression tree compares two ints.
            if (supplierID.HasValue) supplierIDValue = supplierID.Value;


            // No OrderBy is applied, so the order of the results is not set by this query.
            return await _dbContext.Suppliers
                .Where(
                    s =>
                        (supplierID != null ? s.SupplierID == supplierIDValue : true)
                        && (!string.IsNullOrEmpty(companyName) ? s.CompanyName.Contains(companyName) : true)
                        && (!string.IsNullOrEmpty(contactName) ? s.ContactName.Contains(contactName) : true)
                        && (!string.IsNullOrEmpty(contactTitle) ? s.ContactTitle.Contains(contactTitle) : true)
                        && (!string.IsNullOrEmpty(address) ? s.Address.Contains(address) : true)
                        && (!string.IsNullOrEmpty(city) ? s.City.Contains(city) : true)
                        && (!string.IsNullOrEmpty(region1) ? s.Region1.Contains(region1) : true) // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                        && (!string.IsNullOrEmpty(postalCode) ? s.PostalCode.Contains(postalCode) : true)
                        && (!string.IsNullOrEmpty(country) ? s.Country.Contains(country) : true)
                        && (!string.IsNullOrEmpty(phone) ? s.Phone.Contains(phone) : true)
                        && (!string.IsNullOrEmpty(fax) ? s.Fax.Contains(fax) : true)
                )
                .ToListAsync();
        }

        /// <summary>
        /// Builds a light list of ID and company-name pairs, presumably for selection lists. Only
        /// those two columns are selected, so each returned Supplier has every other property left
        /// at its default.
        /// </summary>
        async Task<List<Supplier>> ISupplierRepository.SelectSupplierDropDownListDataAsync()
        {
            // The projection constructs new EF.Supplier objects instead of materializing full
            // rows. The rest of the columns are not fetched, and no OrderBy is applied.
            return await _dbContext.Suppliers
                .Select(s => new EntityFwkApi.EF.Supplier { SupplierID = s.SupplierID, CompanyName = s.CompanyName })
                .ToListAsync();
        }

        /// <summary>
        /// Takes a Models.Supplier, a different type from the EF.Supplier entity, and copies its
        /// fields onto a new entity. It adds the entity, saves, and returns the key generated by
        /// the database.
        /// </summary>
        async Task<int> ISupplierRepository.InsertAsync(EntityFwkApi.Models.Supplier objSupplier)
        {
            // Convert Model object to EF object
            EntityFwkApi.EF.Supplier efSupplier = new EntityFwkApi.EF.Supplier();
            // Each field is copied as is, including nulls. Nothing is trimmed or validated here.
            efSupplier.CompanyName = objSupplier.CompanyName;
            // Copied one to one, like every other field in this block.
            efSupplier.ContactName = objSupplier.ContactName;
            // Same field name on both types, copied directly.
            efSupplier.ContactTitle = objSupplier.ContactTitle;
            // No formatting or length check is applied before the save.
            efSupplier.Address = objSupplier.Address;
            // City is copied as given.
            efSupplier.City = objSupplier.City;
            // Both types use the name Region1, so the value passes across unchanged.
            efSupplier.Region1 = objSupplier.Region1; // fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
            // Copied as given, with no check of its format.
            efSupplier.PostalCode = objSupplier.PostalCode;
            // Copied as given, like the other fields.
            efSupplier.Country = objSupplier.Country;
            // Copied directly.
            efSupplier.Phone = objSupplier.Phone;
            // Copied directly.
            efSupplier.Fax = objSupplier.Fax;
            // HomePage is written on insert even though no filter method reads it.
            efSupplier.HomePage = objSupplier.HomePage;
            // SupplierID is identity/auto-increment seed, no need to pass value...taken care of in normal EF manner

            // do the insert
            _dbContext.Suppliers.Add(efSupplier);
            // The key must be read after this await. EF Core fills efSupplier.SupplierID with the
            // generated value once the save completes, and reading it earlier would not give the
            // database value. SaveChangesAsync also saves any other pending changes already
            // tracked by the shared context.
            await _dbContext.SaveChangesAsync();

            // return the value for the newly inserted records identity/auto-increment seed:
            return efSupplier.SupplierID;
        }

        /// <summary>
        /// Loads the tracked entity with the matching SupplierID and overwrites its eleven non-key
        /// fields with the model's values. A model with nulls clears those columns. When no row
        /// matches, nothing is saved and no exception is raised, so the caller cannot tell a
        /// missing row from a successful update.
        /// </summary>
        async Task ISupplierRepository.UpdateAsync(EntityFwkApi.Models.Supplier objSupplier)
        {
            // Execute query
            EntityFwkApi.EF.Supplier efSupplier = await _dbContext.Suppliers.Where(s => s.SupplierID == objSupplier.SupplierID).FirstOrDefaultAsync();

            // Update EF object properties
            if (efSupplier != null)
            {
                // The entity is tracked by the context, so assigning properties marks them as
                // changed for the save below.
                efSupplier.CompanyName = objSupplier.CompanyName;
                // Overwritten unconditionally. Assigning the same value does not by itself make
                // this a changed column.
                efSupplier.ContactName = objSupplier.ContactName;
                // Overwritten with the model's value, null included.
                efSupplier.ContactTitle = objSupplier.ContactTitle;
                // Overwritten with the model's value.
                efSupplier.Address = objSupplier.Address;
                // Overwritten with the model's value.
                efSupplier.City = objSupplier.City;
                // The model's Region1 replaces the stored value.
                efSupplier.Region1 = objSupplier.Region1;// fixes the problem of a common field name (region) used within XxxView by appending field property 1 to its name
                // Overwritten with the model's value.
                efSupplier.PostalCode = objSupplier.PostalCode;
                // Overwritten with the model's value.
                efSupplier.Country = objSupplier.Country;
                // Overwritten with the model's value.
                efSupplier.Phone = objSupplier.Phone;
                // Overwritten with the model's value.
                efSupplier.Fax = objSupplier.Fax;
                // HomePage is updated here too, completing all eleven non-key fields. SupplierID
                // is the only field left unchanged.
                efSupplier.HomePage = objSupplier.HomePage;

                // do the update
                await _dbContext.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Deletes the supplier with this ID in two steps: a query that loads the entity, then a
        /// save that removes it. An ID with no row leads to neither a save nor an exception.
        /// </summary>
        async Task ISupplierRepository.DeleteAsync(int supplierID)
        {
            // Execute query, look it up
            EntityFwkApi.EF.Supplier objSupplier = await _dbContext.Suppliers.Where(s => s.SupplierID == supplierID).FirstOrDefaultAsync();

            // This guard keeps Remove from receiving null when the lookup found nothing. A missing
            // row is simply skipped.
            if (objSupplier != null)
            {
                // remove/delete
                _dbContext.Suppliers.Remove(objSupplier);

                // do the delete
                await _dbContext.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Does no database work. It only returns a fixed string and does not touch the context.
        /// </summary>
        string ISupplierRepository.ExampleRepositoryMember()
        {
            // The same literal is returned on every call.
            return "Implementation for the ExampleRepositoryMember() located in the ISupplierRepository directly under the DataRepository folder";
        }
    }
}
