using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Prism.Common.Interfaces;
using DYMO.Prism.Common.Properties;

namespace DYMO.Prism.Common.Services
{
    /// <summary>
    /// The application's settings, kept per user in the application's user.config. A setting is
    /// known by its name; the first use of a name adds it, and each change is saved at once. Values
    /// are stored as invariant text and converted to the type asked for; an unknown setting reads
    /// as the type's default.
    /// </summary>
    [DYMOServiceExport(typeof(IApplicationSettings))]
    public class ApplicationSettings : IApplicationSettings
    {
        private static readonly object _sync = new object();

        private static Settings Store
        {
            get { return Settings.Default; }
        }

        public object GetValue(string property)
        {
            lock (_sync)
            {
                EnsureProperty(property);
                return Store[property];
            }
        }

        public string GetStringValue(string property)
        {
            return GetValue<string>(property);
        }

        public bool GetBoolValue(string property)
        {
            return GetValue<bool>(property);
        }

        public long GetLongValue(string property)
        {
            return GetValue<long>(property);
        }

        public T GetValue<T>(string property)
        {
            string text = GetValue(property) as string;
            if (string.IsNullOrEmpty(text))
            {
                return default(T);
            }
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
        }

        public void SetValue(string property, object value)
        {
            lock (_sync)
            {
                EnsureProperty(property);
                Store[property] = value == null ? null : TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
                Store.Save();
            }
        }

        public void SetStringValue(string property, string value)
        {
            SetValue(property, value);
        }

        public void SetBoolValue(string property, bool value)
        {
            SetValue(property, value);
        }

        public IEnumerable<string> GetListOfSettings()
        {
            lock (_sync)
            {
                return Store.Properties.Cast<SettingsProperty>().Select(p => p.Name).ToList();
            }
        }

        /// <summary>
        /// Adds a user-scoped text setting of that name, then reloads so that a value saved by an
        /// earlier run is read.
        /// </summary>
        private static void EnsureProperty(string name)
        {
            if (Store.Properties[name] != null)
            {
                return;
            }
            var attributes = new SettingsAttributeDictionary();
            attributes.Add(typeof(UserScopedSettingAttribute), new UserScopedSettingAttribute());
            var provider = Store.Providers.Cast<SettingsProvider>().FirstOrDefault();
            if (provider == null)
            {
                provider = new LocalFileSettingsProvider();
                provider.Initialize(null, null);
                Store.Providers.Add(provider);
            }
            Store.Properties.Add(new SettingsProperty(name, typeof(string), provider, false, null,
                SettingsSerializeAs.String, attributes, false, false));
            Store.Reload();
        }
    }
}
