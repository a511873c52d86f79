namespace Component.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Maps view paths to view types, and builds a registered view with its binding context.
    /// </summary>
    public interface IViewRepository
    {
        Task Register<TView>(string viewPath);

        Task Register<TView, TViewModelFactory>(string viewPath)
            where TViewModelFactory : IViewModelFactory;

        Task<TView> Retrieve<TView>(string viewPath, object bindingContext = null);
    }
}
