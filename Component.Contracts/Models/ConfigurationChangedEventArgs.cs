/*
 * Carries a changed setting's id and its new value to ConfigurationChanged handlers; the
 * constructor is private, so CreateWith is the only way to build one.
 */
namespace Component.Contracts.Models
{
    using System;

    /// <summary>
    /// Tells which setting changed and its new value.
    /// </summary>
    public class ConfigurationChangedEventArgs : EventArgs
    {
        private ConfigurationChangedEventArgs(string id, object value)
        {
            Id = id;
            Value = value;
        }

        public string Id { get; }

        public object Value { get; }

        /// <summary>
        /// T ties the value's type to the key's, though Value then holds it boxed as object.
        /// </summary>
        public static ConfigurationChangedEventArgs CreateWith<T>(ConfigurationKey<T> key, T value)
        {
            return new ConfigurationChangedEventArgs(key.Id, value);
        }
    }
}
