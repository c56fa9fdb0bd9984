/*
 * A Message's level: Info after a plain save, Confirm when a return URL waits.
 */
namespace EntityFwkApi.Domain;

public enum MessageLevelType
{
    Info,
    Warning,
    Confirm
}
