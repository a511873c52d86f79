namespace Component.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Shows views registered by view path as popups, and removes them.
    /// </summary>
    public interface IPopupNavigationService
    {
        Task ShowPopupAsync(string viewPath, object viewModel = null, bool animate = true);

        Task RemovePopupAsync(bool animate = true);

        Task RemoveAllPopupAsync(bool animate = true);
    }
}
