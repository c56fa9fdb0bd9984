/*
 * Supplier fields as the business layer hands them out; the view model's drop-down reads
 * SupplierID and CompanyName, and ViewModelFillHelper shows CompanyName as the supplier's
 * description.
 */
namespace EntityFwkApi.Models;

/// <summary>
/// Business layer model of a supplier, mapped from EF.Supplier.
/// </summary>
public class Supplier
{
    public int SupplierID { get; set; }

    public string CompanyName { get; set; }

    public string ContactName { get; set; }

    public string ContactTitle { get; set; }

    public string Address { get; set; }

    public string City { get; set; }

    public string Region1 { get; set; }

    public string PostalCode { get; set; }

    public string Country { get; set; }

    public string Phone { get; set; }

    public string Fax { get; set; }

    public string HomePage { get; set; }
}
