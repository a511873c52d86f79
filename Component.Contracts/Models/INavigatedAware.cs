namespace Component.Contracts.Models
{
    /// <summary>
    /// A view model told when navigation brings its page up, with the caller's parameters.
    /// </summary>
    public interface INavigatedAware
    {
        void OnNavigatedTo(INavigationParameters parameters);
    }
}
