namespace EntityFwkApi.EF;

/// <summary>
/// Entity for a category row; products refer to it through CategoryId.
/// </summary>
internal class Category
{
    internal Category()
    {
    }

    internal int CategoryID { get; set; }

    internal string CategoryName { get; set; }

    internal string Description { get; set; }
}
