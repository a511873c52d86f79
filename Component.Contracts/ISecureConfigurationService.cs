namespace Component.Contracts
{
    using System.Threading.Tasks;
    using Component.Contracts.Models;

    /// <summary>
    /// Typed settings kept by key in the device's secure storage.
    /// </summary>
    public interface ISecureConfigurationService
    {
        Task<T> GetConfiguration<T>(ConfigurationKey<T> key);

        Task SetConfiguration<T>(ConfigurationKey<T> key, T value);

        Task<bool> RemoveConfiguration<T>(ConfigurationKey<T> key);

        Task RemoveAllConfigurations();
    }
}
