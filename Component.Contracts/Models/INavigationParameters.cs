namespace Component.Contracts.Models
{
    /// <summary>
    /// The values a caller hands to the next page's view model, read by key.
    /// </summary>
    public interface INavigationParameters
    {
        object this[string key] { get; }
    }
}
