using EntityFwkApi.EF;

namespace EntityFwkApi.DataRepository;

/// <summary>
/// The part of ProductRepository that holds its context; the queries are in
/// 001_EntityFwkApi/src/DataRepository/ProductRepository.cs.
/// </summary>
public partial class ProductRepository
{
    private readonly NorthwindOriginalContext Context;

    internal ProductRepository(NorthwindOriginalContext dbContext)
    {
        Context = dbContext;
    }
}
