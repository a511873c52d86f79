namespace Component.Contracts
{
    using System.Threading.Tasks;
    using Component.Contracts.Models;

    /// <summary>
    /// Page navigation by view path on the application's main page.
    /// </summary>
    public interface INavigationService
    {
        Task NavigateAsync(string viewPath, INavigationParameters parameters = null);

        Task GoBackAsync();

        Task SetRootView(string viewPath, INavigationParameters parameters = null, bool withNavigation = true);

        Task PopToRootAsync();
    }
}
