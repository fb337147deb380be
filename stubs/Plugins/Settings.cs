// Stand-in for Xam.Plugins.Settings (not served here): the phone's key-value store, kept as JSON in
// a file under the user's local application data folder so that values last across launches.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue);
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, bool value);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        private static ISettings _current;

        public static string DefaultPath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ZALRIRIA.KeywordFinder", "settings.json");

        /// <summary>The store in DefaultPath, unless another was set first (tests keep their own file).</summary>
        public static ISettings Current
        {
            get => _current ?? (_current = new FileSettings(DefaultPath));
            // The setter lets another store take this one's place. The plugin's own Current has
            // only a getter.
            set => _current = value;
        }
    }

    public class FileSettings : ISettings
    {
        private readonly string _path;
        private readonly Dictionary<string, string> _values;

        public FileSettings(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        public bool GetValueOrDefault(string key, bool defaultValue)
            => _values.TryGetValue(key, out var value) ? bool.Parse(value) : defaultValue;

        public string GetValueOrDefault(string key, string defaultValue)
            => _values.TryGetValue(key, out var value) ? value : defaultValue;

        public bool AddOrUpdateValue(string key, bool value) => AddOrUpdateValue(key, value.ToString());

        public bool AddOrUpdateValue(string key, string value)
        {
            _values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonConvert.SerializeObject(_values, Formatting.Indented));
            return true;
        }
    }
}
