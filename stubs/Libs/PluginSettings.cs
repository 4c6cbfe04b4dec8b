// Stand-in for Plugin.Settings (Xam.Plugins.Settings), which no registry serves here: the
// settings store that Myapp.Helpers.Settings reads and writes, kept in memory for the process.
using System;
using System.Collections.Generic;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);
        bool AddOrUpdateValue<T>(string key, T value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static readonly Lazy<ISettings> settings = new Lazy<ISettings>(() => new MemorySettings());

        public static ISettings Current
        {
            get { return settings.Value; }
        }

        class MemorySettings : ISettings
        {
            readonly Dictionary<string, object> values = new Dictionary<string, object>();

            public T GetValueOrDefault<T>(string key, T defaultValue)
            {
                lock (values)
                    return values.TryGetValue(key, out var value) ? (T)value : defaultValue;
            }

            public bool AddOrUpdateValue<T>(string key, T value)
            {
                lock (values)
                    values[key] = value;
                return true;
            }
        }
    }
}
