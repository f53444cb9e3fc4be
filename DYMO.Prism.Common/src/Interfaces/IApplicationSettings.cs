using System.Collections.Generic;
using DYMO.CrossPlatform.Common.Interfaces;

namespace DYMO.Prism.Common.Interfaces
{
    /// <summary>
    /// Settings store keyed by property name. Callers share these names as plain strings, so a typo
    /// reads or writes a different setting.
    /// </summary>
    public interface IApplicationSettings : IDYMOService
    {
        /// <summary>
        /// Returns the raw stored object. Callers must cast it or use the typed getters.
        /// </summary>
        object GetValue(string property);

        //
        // Summary:
        //     Return string value property
        string GetStringValue(string property);

        //
        // Summary:
        //     Return boolean value property
        bool GetBoolValue(string property);

        /// <summary>
        /// Return long value property
        /// </summary>
        long GetLongValue(string property);

        //
        // Summary:
        //     Set value property
        void SetValue(string property, object value);

        //
        // Summary:
        //     Set string property
        void SetStringValue(string property, string value);

        //
        // Summary:
        //     Set bool value
        void SetBoolValue(string property, bool value);

        /// <summary>
        /// Enumerates the names of the known settings, for example to list or dump them.
        /// </summary>
        IEnumerable<string> GetListOfSettings();

        //
        // Summary:
        //     Return Type<T> value property
        T GetValue<T>(string property);
    }
}
