/*
 * Looks up texts by key in the assembly's embedded GlobalResources, using the current UI culture.
 */
using System.Resources;

namespace EntityFwkApi.Helpers;

/// <summary>
/// Reads the program's texts from Resources/GlobalResources.resx.
/// </summary>
public static class GlobalizationHelper
{
    private static readonly ResourceManager _resources = new("EntityFwkApi.Resources.GlobalResources", typeof(GlobalizationHelper).Assembly);

    public static string GetGlobalResourceValue(string key)
    {
        // Returns null when the key is not present.
        return _resources.GetString(key);
    }
}
