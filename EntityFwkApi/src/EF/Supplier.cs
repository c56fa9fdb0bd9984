/*
 * Entity for a supplier row holding company, contact and address fields, plus a navigation
 * collection of the products linked to it.
 */
using System.Collections.Generic;

namespace EntityFwkApi.EF;

internal class Supplier
{
    internal Supplier()
    {
        // A new supplier starts with an empty set, so callers can add products without a null
        // check.
        Products = new HashSet<Product>();
    }

    internal int SupplierID { get; set; }

    internal string CompanyName { get; set; }

    internal string ContactName { get; set; }

    internal string ContactTitle { get; set; }

    internal string Address { get; set; }

    internal string City { get; set; }

    internal string Region1 { get; set; }

    internal string PostalCode { get; set; }

    internal string Country { get; set; }

    internal string Phone { get; set; }

    internal string Fax { get; set; }

    internal string HomePage { get; set; }
    
    internal virtual ICollection<Product> Products { get; set; }
}
