using EntityFwkApi.Context;

namespace EntityFwkApi.Helpers;

public static class ViewModelFillHelper
{
    /// <summary>
    /// The name of the master record that entity's keyField refers to: a supplier's CompanyName
    /// or a category's CategoryName; null when there is no such record.
    /// </summary>
    public static async Task<string> GetDesciption(string entity, string masterEntity, string keyField, int? id)
    {
        if (!id.HasValue)
            return null;

        var unitOfWork = UnitOfWorkBuilder.Current;

        switch (masterEntity)
        {
            case "Supplier":
                return (await unitOfWork.SupplierBusinessLayer.SelectByPrimaryKeyAsync(id.Value))?.CompanyName;
            case "Category":
                return (await unitOfWork.CategoryBusinessLayer.SelectByPrimaryKeyAsync(id.Value))?.CategoryName;
            default:
                return null;
        }
    }
}
