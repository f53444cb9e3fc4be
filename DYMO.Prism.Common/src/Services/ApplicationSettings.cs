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
    /// The application's settings, kept per user in the application's user.config: the typed
    /// settings of Properties.Settings with their defaults, and any other name as text, added on
    /// its first use. Each change is saved at once and announced through PropertyChanged with the
    /// setting's name. A value is converted to the type asked for; an unknown setting reads as the
    /// type's default.
    /// </summary>
    [DYMOServiceExport(typeof(IApplicationSettings))]
    public class ApplicationSettings : IApplicationSettings, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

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
            object value = GetValue(property);
            if (value is T typed)
            {
                return typed;
            }
            string text = value as string;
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
                Type type = Store.Properties[property].PropertyType;
                if (value != null && !type.IsInstanceOfType(value))
                {
                    value = type == typeof(string)
                        ? TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value)
                        : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value.ToString());
                }
                Store[property] = value;
                Store.Save();
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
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
        /// Adds a user-scoped text setting of a name that Properties.Settings doesn't declare, then
        /// reloads so that a value saved by an earlier run is read.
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
