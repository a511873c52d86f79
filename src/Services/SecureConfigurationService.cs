/*
 * Stores typed configuration values as JSON in the platform secure storage through an injectable
 * wrapper, much like the plain configuration service but without its lock or change event. Reads
 * fall back to the key's default when nothing is stored, and every write stores the value even
 * when it is unchanged.
 */
namespace Component.Core.Forms.Services
{
    using System;
    using System.Threading.Tasks;
    using Component.Contracts;
    using Component.Contracts.Models;
    using Component.Core.Forms.Wrappers.SecureStorageWrapper;
    using Newtonsoft.Json;

    /// <inheritdoc cref="ISecureConfigurationService" />
    public class SecureConfigurationService : ISecureConfigurationService
    {
        private readonly ISecureStorageWrapper _secureStorageWrapper;

        public SecureConfigurationService(ISecureStorageWrapper secureStorageWrapper)
        {
            _secureStorageWrapper = secureStorageWrapper;
        }

        /// <inheritdoc cref="ISecureConfigurationService" />
        public async Task<T> GetConfiguration<T>(ConfigurationKey<T> key)
        {
            var jsonValue = await _secureStorageWrapper.GetAsync(key.Id);
            return string.IsNullOrEmpty(jsonValue) ? key.DefaultValue : JsonConvert.DeserializeObject<T>(jsonValue);
        }

        /// <inheritdoc cref="ISecureConfigurationService" />
        public async Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
        {
            var data = JsonConvert.SerializeObject(value);
            await _secureStorageWrapper.SetAsync(key.Id, data);
        }

        public Task<bool> RemoveConfiguration<T>(ConfigurationKey<T> key)
        {
            // Returns the wrapper's result, which reports whether an entry was removed.
            return Task.FromResult(_secureStorageWrapper.Remove(key.Id));
        }

		public Task RemoveAllConfigurations()
		{
			// Clears the whole secure store through the wrapper, not only the entries written by
			// this service.
			_secureStorageWrapper.RemoveAll();
			return Task.CompletedTask;
		}
    }
}
