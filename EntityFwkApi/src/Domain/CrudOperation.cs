namespace EntityFwkApi.Domain;

/// <summary>
/// What a form page does with its product: nothing (a list or Details), Add, Update, or Unbound.
/// </summary>
public enum CrudOperation
{
    None,
    Add,
    Update,
    Unbound
}
