using System.Text;
using Microsoft.AspNetCore.Mvc.ViewFeatures.Infrastructure;
using Newtonsoft.Json;

namespace EntityFwkApi.Helpers;

/// <summary>
/// Carries TempData values of any type, such as the controller's Message, which ASP.NET Core's
/// default serializer refuses. Each value keeps its type name, so it reads back as that type.
/// </summary>
public class NewtonsoftTempDataSerializer : TempDataSerializer
{
    private static readonly JsonSerializerSettings _settings = new() { TypeNameHandling = TypeNameHandling.Auto };

    public override byte[] Serialize(IDictionary<string, object> values)
    {
        return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(values, _settings));
    }

    public override IDictionary<string, object> Deserialize(byte[] unprotectedData)
    {
        return JsonConvert.DeserializeObject<Dictionary<string, object>>(Encoding.UTF8.GetString(unprotectedData), _settings);
    }
}
