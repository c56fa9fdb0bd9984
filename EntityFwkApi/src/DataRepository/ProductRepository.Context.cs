using EntityFwkApi.EF;

namespace EntityFwkApi.DataRepository;

/// <summary>
/// The part of ProductRepository that holds its context; the queries are in ProductRepository.cs.
/// </summary>
public partial class ProductRepository
{
    private readonly NorthwindOriginalContext Context;

    internal ProductRepository(NorthwindOriginalContext dbContext)
    {
        Context = dbContext;
    }
}
