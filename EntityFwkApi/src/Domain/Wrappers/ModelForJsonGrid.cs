namespace EntityFwkApi.Domain.Wrappers;

/// <summary>
/// One page of rows as the grid pages read it from the GridData actions.
/// </summary>
public class ModelForJsonGrid<T>
{
    public int DataCountByPage { get; set; }

    public int PageSize { get; set; }

    public int PageNumber { get; set; }

    public List<T> Models { get; set; }
}
