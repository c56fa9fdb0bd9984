/*
 * Wraps an injected supplier repository, which returns Entity Framework supplier entities that are
 * copied field by field into Models.Supplier objects before being returned. Paged queries first
 * normalize the sort expression with GetSortExpression and leave ordering and paging to the
 * repository. The SelectAll overloads that take a sort expression instead load the full result and
 * sort it in memory through SortByExpressionAsync, using the static Comparison delegates and
 * reversing the list for descending order. Inserts and updates pass the model straight to the
 * repository, and multiple deletes are issued one id at a time.
 */
using EntityFwkApi.Models;
using Microsoft.EntityFrameworkCore;

namespace EntityFwkApi.BusinessLayer
{
    public class SupplierBusinessLayer : ISupplierBusinessLayer
    {
        /// <summary>
        /// Set once by the constructor from dependency injection; every read and write in this
        /// class goes through it.
        /// </summary>
        private readonly DataRepository.ISupplierRepository _supplierRepository;

        //NuGet: https://docs.microsoft.com/en-us/ef/core/querying/

        public SupplierBusinessLayer(DataRepository.ISupplierRepository supplierRepository)
        {
            _supplierRepository = supplierRepository;
        }

        #region "SELECT"

        /// <summary>
        /// Returns null when the repository finds no entity, because ConvertEFtoBusLayr maps a null
        /// entity to null.
        /// </summary>
        public async Task<Supplier> SelectByPrimaryKeyAsync(int supplierID)
        {
            //Call the Data Repository object SelectByPrimaryKeyAsync()
            EF.Supplier efSupplier = await _supplierRepository.SelectByPrimaryKeyAsync(supplierID);

            //Convert Entity Framework(EF) object to business layer object
            Supplier objSupplier = ConvertEFtoBusLayr(efSupplier);

            return objSupplier;
        }

        public async Task<int> GetRecordCountAsync()
        {
            return await _supplierRepository.GetRecordCountAsync();
        }

        public async Task<int> GetRecordCountDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax)
        {
            return await _supplierRepository.GetRecordCountDynamicWhereAsync(supplierID, companyName, contactName, contactTitle, address, city, region1, postalCode, country, phone, fax);
        }

        /// <summary>
        /// The repository takes its arguments as (sort, startRowIndex, rows), the reverse of this
        /// method's order, so the call below reorders them.
        /// </summary>
        public async Task<List<Supplier>> SelectSkipAndTakeAsync(int rows, int startRowIndex, string sortByExpression)
        {
            //The Sort Expression is used in the LINQ OrderByDescending(), OrderBy(), 
            //and Skip and Take statements in the DataRepository object. 
            //Make sure that the SortExpression is not blank before calling the Data Repository
            sortByExpression = GetSortExpression(sortByExpression);

            //Call the Data Repository object SelectSkipAndTakeAsync()
            List<EF.Supplier> efSupplierCol = await _supplierRepository.SelectSkipAndTakeAsync(sortByExpression, startRowIndex, rows);

            //Convert the Entity Framework collection of objects to a business layer collection of objects
            List<Supplier> objSuppliersList = ConvertListEFtoBusLayr(efSupplierCol);

            return objSuppliersList;
        }

        public async Task<List<Supplier>> SelectSkipAndTakeDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax, int rows, int startRowIndex, string sortByExpression)
        {
            //The Sort Expression is used in the LINQ OrderByDescending(), OrderBy(), 
            //and Skip and Take statements in the DataRepository object. 
            //Make sure that the SortExpression is not blank before calling the Data Repository
            sortByExpression = GetSortExpression(sortByExpression);

            //Call the Data Repository object SelectSkipAndTakeDynamicWhereAsync()
            List<EF.Supplier> efSupplierCol = await _supplierRepository.SelectSkipAndTakeDynamicWhereAsync(supplierID, companyName, contactName, contactTitle, address, city, region1, postalCode, country, phone, fax, sortByExpression, startRowIndex, rows);

            //Convert the Entity Framework collection of objects to a business layer collection of objects
            List<Supplier> objSuppliersList = ConvertListEFtoBusLayr(efSupplierCol);

            return objSuppliersList;
        }

        public async Task<List<Supplier>> SelectAllAsync()
        {
            //Call the Data Repository object SelectAllAsync()
            List<EF.Supplier> efSupplierCol = await _supplierRepository.SelectAllAsync();

            List<Supplier> objSuppliersList = ConvertListEFtoBusLayr(efSupplierCol);

            return objSuppliersList;
        }

        /// <summary>
        /// Sorting happens in memory after the whole table is loaded. A null or empty expression
        /// becomes "SupplierID". A trailing lowercase " asc" is stripped before
        /// SortByExpressionAsync sees it.
        /// </summary>
        public async Task<List<Supplier>> SelectAllAsync(string sortByExpression)
        {
            //Call the Data Repository object SelectAllAsync()
            List<EF.Supplier> efSupplierCol = await _supplierRepository.SelectAllAsync();

            List<Supplier> objSuppliersList = ConvertListEFtoBusLayr(efSupplierCol);

            return await SortByExpressionAsync(objSuppliersList, GetSortExpression(sortByExpression));
        }

        public async Task<List<Supplier>> SelectAllDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax)
        {
            List<EF.Supplier> efSupplierCol = await _supplierRepository.SelectAllDynamicWhereAsync(supplierID, companyName, contactName, contactTitle, address, city, region1, postalCode, country, phone, fax);

            List<Supplier> objSuppliersList = ConvertListEFtoBusLayr(efSupplierCol);

            return objSuppliersList;
        }

        /// <summary>
        /// Same filtering as the overload above, then the filtered list is sorted in memory exactly
        /// as in SelectAllAsync(string).
        /// </summary>
        public async Task<List<Supplier>> SelectAllDynamicWhereAsync(int? supplierID, string companyName, string contactName, string contactTitle, string address, string city, string region1, string postalCode, string country, string phone, string fax, string sortByExpression)
        {
            List<EF.Supplier> efSupplierCol = await _supplierRepository.SelectAllDynamicWhereAsync(supplierID, companyName, contactName, contactTitle, address, city, region1, postalCode, country, phone, fax);

            List<Supplier> objSuppliersList = ConvertListEFtoBusLayr(efSupplierCol);

            return await SortByExpressionAsync(objSuppliersList, GetSortExpression(sortByExpression));
        }

        public async Task<List<Supplier>> SelectSupplierDropDownListDataAsync()
        {
            //Call the Data Repository object SelectSupplierDropDownListDataAsync()
            List<EF.Supplier> efSupplierCol = await _supplierRepository.SelectSupplierDropDownListDataAsync();

            List<Supplier> objSuppliersList = ConvertListEFtoBusLayr(efSupplierCol);

            return objSuppliersList;
        }

        //Supplier business object sorting:         http://www.aspfaq.com/show.asp?id=2554
        //Sample usage in the UI (C#) : objSuppliersList = objSupplierBusinessLayer.SortByExpressionAsync(objSuppliersList, "CompanyName desc").Result;
        //Other Important sorting notes:    https://stackoverflow.com/questions/5457119/sorting-objects-using-icomparable

        public async Task<List<Supplier>> SortByExpressionAsync(List<Supplier> objSuppliersList, string sortExpression)
        {
            // sortExpression must not be null, since ToLower is called on it. The check is
            // case-insensitive, so "CompanyName DESC" and "CompanyName desc" both set descending.
            bool isSortDescending = sortExpression.ToLower().Contains(" desc");

            if (isSortDescending)
            {
                // The suffix is stripped in any case, so " Desc" leaves the field name too.
                sortExpression = sortExpression.Replace(" desc", "", StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                // Only the exact " ASC" and " asc" suffixes are removed here; a mixed-case suffix
                // such as " Asc" stays, so the switch below finds no match and the list is not
                // sorted.
                sortExpression = sortExpression.Replace(" ASC", "");
                sortExpression = sortExpression.Replace(" asc", "");
            }

            // Matching is exact and case-sensitive: "companyname" hits the default branch and the
            // list keeps the order the repository returned.
            switch (sortExpression)
            {
                case "SupplierID":
                    // List.Sort works in place on a thread-pool thread; the same list instance is
                    // later returned, so the caller's list is reordered too.
                    await Task.Run(() => objSuppliersList.Sort(BySupplierID));
                    break;
                case "CompanyName":
                    await Task.Run(() => objSuppliersList.Sort(ByCompanyName));
                    break;
                case "ContactName":
                    await Task.Run(() => objSuppliersList.Sort(ByContactName));
                    break;
                case "ContactTitle":
                    await Task.Run(() => objSuppliersList.Sort(ByContactTitle));
                    break;
                case "Address":
                    await Task.Run(() => objSuppliersList.Sort(ByAddress));
                    break;
                case "City":
                    await Task.Run(() => objSuppliersList.Sort(ByCity));
                    break;
                case "Region1":
                    await Task.Run(() => objSuppliersList.Sort(ByRegion1));
                    break;
                case "PostalCode":
                    await Task.Run(() => objSuppliersList.Sort(ByPostalCode));
                    break;
                case "Country":
                    await Task.Run(() => objSuppliersList.Sort(ByCountry));
                    break;
                case "Phone":
                    await Task.Run(() => objSuppliersList.Sort(ByPhone));
                    break;
                case "Fax":
                    await Task.Run(() => objSuppliersList.Sort(ByFax));
                    break;
                case "HomePage":
                    await Task.Run(() => objSuppliersList.Sort(ByHomePage));
                    break;
                default:
                    break;
            }

            // Descending order is produced by reversing the ascending sort. With an unknown field
            // and " desc", the reverse still runs, so "Foo desc" returns the repository order back
            // to front.
            if (isSortDescending)
                objSuppliersList.Reverse();

            return objSuppliersList;
        }

        #endregion

        #region "INSERT UPDATE DELETE"

        public async Task<int> InsertAsync(Supplier objSupplier)
        {
            // The repository receives the business model directly, and its integer result is
            // passed through unchanged.
            return await _supplierRepository.InsertAsync(objSupplier);
        }

        public async Task UpdateAsync(Supplier objSupplier)
        {
            await _supplierRepository.UpdateAsync(objSupplier);

        }

        public async Task DeleteAsync(int supplierID)
        {
            await _supplierRepository.DeleteAsync(supplierID);
        }

        /// <summary>
        /// Deletes run one after another, each awaited before the next. An empty list does nothing.
        /// If one delete throws, the ids before it stay deleted and the rest are not attempted.
        /// </summary>
        public async Task DeleteMultipleAsync(List<int> supplierIDList)
        {
            foreach (int supplierID in supplierIDList)
            {
                await _supplierRepository.DeleteAsync(supplierID);
            }
        }

        #endregion

        #region "BUILD FUNCTIONS"

        /// <summary>
        /// Null, empty or exactly " asc" falls back to "SupplierID". Otherwise only a lowercase "
        /// asc" is removed: "City asc" becomes "City", while "City desc" passes through unchanged
        /// for the caller to interpret.
        /// </summary>
        private string GetSortExpression(string sortByExpression)
        {
            if (string.IsNullOrEmpty(sortByExpression) || sortByExpression == " asc")
                sortByExpression = "SupplierID";
            else
            {
                if (sortByExpression.Contains(" asc"))
                    sortByExpression = sortByExpression.Replace(" asc", "");
            }

            return sortByExpression;
        }

        /// <summary>
        /// A null input gives a null result rather than an empty list. A non-null input, including
        /// an empty one, gives a new list. Null entries are dropped, so the output can be shorter
        /// than the input.
        /// </summary>
        private List<Supplier> ConvertListEFtoBusLayr(List<EF.Supplier> efSupplierCol)
        {
            List<Supplier> objSuppliersList = null;

            if (efSupplierCol != null)
            {
                objSuppliersList = new List<Supplier>();

                foreach (var efSupplier in efSupplierCol)
                {
                    Supplier objSupplier = ConvertEFtoBusLayr(efSupplier);
                    if (objSupplier != null)
                        objSuppliersList.Add(objSupplier);
                }
            }

            return objSuppliersList;
        }

        /// <summary>
        /// Copies every mapped column from the entity into a new model, so later changes to the
        /// returned object do not touch the tracked entity.
        /// </summary>
        private Supplier ConvertEFtoBusLayr(EF.Supplier efSupplier)
        {
            Supplier objSupplier = null;

            if (efSupplier != null)
            {
                objSupplier = new Supplier();

                objSupplier.SupplierID = efSupplier.SupplierID;
                objSupplier.CompanyName = efSupplier.CompanyName;
                objSupplier.ContactName = efSupplier.ContactName;
                objSupplier.ContactTitle = efSupplier.ContactTitle;
                objSupplier.Address = efSupplier.Address;
                objSupplier.City = efSupplier.City;
                objSupplier.Region1 = efSupplier.Region1;
                objSupplier.PostalCode = efSupplier.PostalCode;
                objSupplier.Country = efSupplier.Country;
                objSupplier.Phone = efSupplier.Phone;
                objSupplier.Fax = efSupplier.Fax;
                objSupplier.HomePage = efSupplier.HomePage;
            }

            return objSupplier;
        }

        //Implementation for the JustAnExampleBusinessLayerMember() located in the ISupplierBusinessLayer directly under the BusinessLayer folder
        string ISupplierBusinessLayer.JustAnExampleBusinessLayerMethod()
        {
            // Explicit interface implementation, so this method can only be called through an
            // ISupplierBusinessLayer reference, not through a SupplierBusinessLayer variable.
            return "Implementation for the JustAnExampleBusinessLayerMember() located in the ISupplierBusinessLayer directly under the BusinessLayer folder";
        }

        #endregion

        #region "Business Object Sorting Lambda Expressions"

        /// <summary>
        /// Compares the integer keys directly, giving ascending numeric order.
        /// </summary>
        public static Comparison<Supplier> BySupplierID = delegate (Supplier x, Supplier y)
        {
            return x.SupplierID.CompareTo(y.SupplierID);
        };

        /// <summary>
        /// A null name is compared as an empty string, so nulls and empty names sort together at
        /// the start in ascending order. String.CompareTo uses the current culture's rules, so
        /// order can vary with the thread culture. The other string comparisons below follow the
        /// same pattern.
        /// </summary>
        public static Comparison<Supplier> ByCompanyName = delegate (Supplier x, Supplier y)
        {
            string first = x.CompanyName ?? string.Empty;
            string second = y.CompanyName ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByContactName = delegate (Supplier x, Supplier y)
        {
            string first = x.ContactName ?? string.Empty;
            string second = y.ContactName ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByContactTitle = delegate (Supplier x, Supplier y)
        {
            string first = x.ContactTitle ?? string.Empty;
            string second = y.ContactTitle ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByAddress = delegate (Supplier x, Supplier y)
        {
            string first = x.Address ?? string.Empty;
            string second = y.Address ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByCity = delegate (Supplier x, Supplier y)
        {
            string first = x.City ?? string.Empty;
            string second = y.City ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByRegion1 = delegate (Supplier x, Supplier y)
        {
            string first = x.Region1 ?? string.Empty;
            string second = y.Region1 ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByPostalCode = delegate (Supplier x, Supplier y)
        {
            string first = x.PostalCode ?? string.Empty;
            string second = y.PostalCode ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByCountry = delegate (Supplier x, Supplier y)
        {
            string first = x.Country ?? string.Empty;
            string second = y.Country ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByPhone = delegate (Supplier x, Supplier y)
        {
            string first = x.Phone ?? string.Empty;
            string second = y.Phone ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByFax = delegate (Supplier x, Supplier y)
        {
            string first = x.Fax ?? string.Empty;
            string second = y.Fax ?? string.Empty;
            return first.CompareTo(second);
        };

        public static Comparison<Supplier> ByHomePage = delegate (Supplier x, Supplier y)
        {
            string first = x.HomePage ?? string.Empty;
            string second = y.HomePage ?? string.Empty;
            return first.CompareTo(second);
        };

        #endregion

    }
}
