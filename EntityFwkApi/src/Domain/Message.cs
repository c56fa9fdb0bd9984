namespace EntityFwkApi.Domain;

/// <summary>
/// A message the controller leaves in TempData for the layout to show on the next page; a
/// Confirm message carries the links to accept and to decline.
/// </summary>
public class Message
{
    public string Title { get; set; }

    public string Description { get; set; }

    public MessageLevelType MessageLevel { get; set; }

    public bool ShowAnimated { get; set; }

    public string UrlAccept { get; set; }

    public string UrlDecline { get; set; }
}
