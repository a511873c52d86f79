namespace Component.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Creates the view model for the view registered at a view path.
    /// </summary>
    public interface IViewModelFactory
    {
        Task<object> CreateViewModel(string viewPath);
    }
}
