namespace Component.Contracts
{
    using System;
    using System.Threading.Tasks;
    using Component.Contracts.Models;

    /// <summary>
    /// Typed settings kept by key; ConfigurationChanged is raised when a stored value changes.
    /// </summary>
    public interface IConfigurationService
    {
        event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

        Task<T> GetConfiguration<T>(ConfigurationKey<T> key);

        Task SetConfiguration<T>(ConfigurationKey<T> key, T value);

        Task<bool> ContainsConfiguration<T>(ConfigurationKey<T> key);

        Task<bool> DeleteConfiguration<T>(ConfigurationKey<T> key);
    }
}
