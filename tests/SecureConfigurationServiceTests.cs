/*
 * Tests SecureConfigurationService over a dictionary that implements ISecureStorageWrapper, so
 * stored values can be read back without a device's secure storage. A string setting and an int
 * setting go through the same string store.
 */
namespace Component.Core.Forms.Tests
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Component.Contracts.Models;
    using Component.Core.Forms.Services;
    using Component.Core.Forms.Wrappers.SecureStorageWrapper;
    using Xunit;

    public class SecureConfigurationServiceTests
    {
        [Fact]
        public async Task SetGetRemoveAndRemoveAll()
        {
            var storage = new DictionaryStorage();
            var configuration = new SecureConfigurationService(storage);
            var token = new ConfigurationKey<string>("token", "none");
            // No default is given, so the default of pin is 0.
            var pin = new ConfigurationKey<int>("pin");

            await configuration.SetConfiguration(token, "abc");
            await configuration.SetConfiguration(pin, 1234);
            Assert.Equal("abc", await configuration.GetConfiguration(token));

            // Removal reports true while a value is there and false the second time.
            Assert.True(await configuration.RemoveConfiguration(token));
            Assert.False(await configuration.RemoveConfiguration(token));
            // After removal the key's default, "none", comes back.
            Assert.Equal("none", await configuration.GetConfiguration(token));

            await configuration.RemoveAllConfigurations();
            // RemoveAllConfigurations clears every entry, the int setting too.
            Assert.Empty(storage);
        }

        /// <summary>
        /// Holds in memory what SecureStorage keeps on a phone.
        /// </summary>
        private class DictionaryStorage : Dictionary<string, string>, ISecureStorageWrapper
        {
            /// <summary>
            /// A missing key gives null rather than throwing.
            /// </summary>
            public Task<string> GetAsync(string key) => Task.FromResult(TryGetValue(key, out var value) ? value : null);

            public Task SetAsync(string key, string value)
            {
                this[key] = value;
                return Task.CompletedTask;
            }

            public void RemoveAll() => Clear();
        }
    }
}
