/*
 * Reads jqGrid's filters JSON into a group operator and its list of field, operator and value
 * rules.
 */
using Newtonsoft.Json;

namespace EntityFwkApi.ViewModels.Filters.JqGrid;

/// <summary>
/// jqGrid's search filters, as its filters parameter sends them:
/// {"groupOp":"AND","rules":[{"field":"ProductName","op":"cn","data":"Ch"}]}.
/// </summary>
public class JqGridFilter
{
    public string GroupOp { get; set; }

    public List<JqGridRule> Rules { get; set; } = new();

    public static JqGridFilter ConvertToModel(string filters)
    {
        // Json.NET matches names without regard to case, so "groupOp" fills GroupOp; a literal
        // JSON null gives an empty filter with no rules.
        return JsonConvert.DeserializeObject<JqGridFilter>(filters) ?? new JqGridFilter();
    }
}

public class JqGridRule
{
    public string Field { get; set; }

    public string Op { get; set; }

    public string Data { get; set; }
}
