/*
 * Stand-in for Plugin.Settings (Xam.Plugins.Settings), which is not served here: string settings
 * kept in memory, one store per file name, behind CrossSettings.Current. A phone keeps them in
 * its preferences across runs; this keeps them for the life of the process.
 */
namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);

        bool AddOrUpdateValue(string key, string value, string fileName = null);

        bool Contains(string key, string fileName = null);

        void Remove(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    using System.Collections.Generic;
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        public static ISettings Current { get; } = new InMemorySettings();
    }

    public class InMemorySettings : ISettings
    {
        private readonly Dictionary<string, Dictionary<string, string>> _files =
            new Dictionary<string, Dictionary<string, string>>();

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null)
        {
            return File(fileName).TryGetValue(key, out var value) ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value, string fileName = null)
        {
            File(fileName)[key] = value;
            return true;
        }

        public bool Contains(string key, string fileName = null)
        {
            return File(fileName).ContainsKey(key);
        }

        public void Remove(string key, string fileName = null)
        {
            File(fileName).Remove(key);
        }

        private Dictionary<string, string> File(string fileName)
        {
            var name = fileName ?? string.Empty;
            if (!_files.TryGetValue(name, out var file))
            {
                file = _files[name] = new Dictionary<string, string>();
            }

            return file;
        }
    }
}
