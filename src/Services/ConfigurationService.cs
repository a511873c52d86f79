/*
 * Stores typed configuration values as JSON strings in the platform settings store, one entry per
 * key id, and raises a change event when a written value differs from what was stored. Reads
 * deserialize the stored JSON or fall back to the key's default; writes serialize the value and
 * compare the text before storing it. A single lock serializes every read, write, lookup and
 * delete on one instance, and each result is returned as an already completed task.
 */
namespace Component.Core.Forms.Services
{
    using System;
    using System.Threading.Tasks;
    using Component.Contracts;
    using Component.Contracts.Models;
    using Newtonsoft.Json;
    using Plugin.Settings;
    using Plugin.Settings.Abstractions;

    /// <inheritdoc cref="IConfigurationService" />
    public class ConfigurationService : IConfigurationService
    {
        private readonly object _lock = new object();
        private readonly ISettings _settings;

        /// <inheritdoc cref="IConfigurationService.ConfigurationChanged" />
        public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

        public ConfigurationService() : this(CrossSettings.Current)
        {
        }

        public ConfigurationService(ISettings settings)
        {
            _settings = settings;
        }

        /// <inheritdoc cref="IConfigurationService.GetConfiguration" />
        public Task<T> GetConfiguration<T>(ConfigurationKey<T> key)
        {
            lock (_lock)
            {
                var jsonValue = GetJsonSettingOrEmpty(key);

                // A missing key and an empty stored string both yield key.DefaultValue without
                // calling the deserializer.
                return string.IsNullOrEmpty(jsonValue)
                    ? Task.FromResult(key.DefaultValue)
                    : Task.FromResult(JsonConvert.DeserializeObject<T>(jsonValue));
            }
        }

        private string GetJsonSettingOrEmpty<T>(ConfigurationKey<T> key)
        {
            // The null last argument passes no file name, so the plugin's default settings store
            // is used.
            return _settings.GetValueOrDefault(key.Id, string.Empty, null);
        }

        /// <inheritdoc cref="IConfigurationService.SetConfiguration{T}(ConfigurationKey{T},T)" />
        public Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
        {
            lock (_lock)
            {
                var oldValue = GetJsonSettingOrEmpty(key);
                var newValue = JsonConvert.SerializeObject(value);

                // Change detection compares JSON text, so storing 5 when "5" is already saved
                // writes nothing and raises no event; a missing key reads as empty, which no
                // serialized value equals, so the first write always stores and notifies.
                if (!oldValue.Equals(newValue))
                {
                    _settings.AddOrUpdateValue(key.Id, newValue, null);

                    var configurationChangedEventArgs = ConfigurationChangedEventArgs.CreateWith(key, value);
                    // Handlers run synchronously on the calling thread while the lock is still
                    // held.
                    ConfigurationChanged?.Invoke(this, configurationChangedEventArgs);
                }

                return Task.CompletedTask;
            }
        }

        /// <inheritdoc cref="IConfigurationService.ContainsConfiguration{T}(ConfigurationKey{T})" />
        public Task<bool> ContainsConfiguration<T>(ConfigurationKey<T> key)
        {
            lock (_lock)
            {
                return Task.FromResult(CheckIfSettingsContainKey(key));
            }
        }

        /// <inheritdoc cref="IConfigurationService.DeleteConfiguration{T}(ConfigurationKey{T})" />
        public Task<bool> DeleteConfiguration<T>(ConfigurationKey<T> key)
        {
            // Returns true only when an entry existed and was removed; deleting an absent key does
            // nothing, returns false and raises no change event.
            var deleted = false;

            lock (_lock)
            {
                if (CheckIfSettingsContainKey(key))
                {
                    _settings.Remove(key.Id, null);
                    deleted = true;
                }
            }

            return Task.FromResult(deleted);
        }

        private bool CheckIfSettingsContainKey<T>(ConfigurationKey<T> key)
        {
            return _settings.Contains(key.Id, null);
        }
    }
}
