namespace EntityFwkApi.Models;

/// <summary>
/// Business layer model of a category, mapped from EF.Category.
/// </summary>
public class Category
{
    public int CategoryID { get; set; }

    public string CategoryName { get; set; }

    public string Description { get; set; }
}
