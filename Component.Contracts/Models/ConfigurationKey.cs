namespace Component.Contracts.Models
{
    /// <summary>
    /// Names a setting and the value it has while none is stored.
    /// </summary>
    public class ConfigurationKey<T>
    {
        public ConfigurationKey(string id, T defaultValue = default(T))
        {
            Id = id;
            DefaultValue = defaultValue;
        }

        public string Id { get; }

        public T DefaultValue { get; }
    }
}
