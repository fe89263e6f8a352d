// Stands in for Xam.Plugins.Settings (Plugin.Settings): app settings kept as a JSON file, so they last
// between runs. The file is $PRIDERIO_SETTINGS when set, else PrideRio/settings.json under the user's
// local application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only string values are offered here; the plugin's ISettings also has overloads for other
    /// value types, plus Remove, Clear and Contains.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new JsonFileSettings();
    }

    internal class JsonFileSettings : ISettings
    {
        private static readonly object gate = new object();

        private static string FilePath()
        {
            var path = Environment.GetEnvironmentVariable("PRIDERIO_SETTINGS");
            return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideRio", "settings.json") : path;
        }

        private static Dictionary<string, string> Load(string path) =>
            File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>() : new Dictionary<string, string>();

        public string GetValueOrDefault(string key, string defaultValue)
        {
            lock (gate)
                return Load(FilePath()).TryGetValue(key, out var value) && value != null ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            lock (gate)
            {
                var path = FilePath();
                var values = Load(path);
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllText(path, JsonConvert.SerializeObject(values));
                return true;
            }
        }
    }
}
