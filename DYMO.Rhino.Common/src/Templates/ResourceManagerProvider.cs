using System.Globalization;
using System.Resources;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// Translates template texts from a resource table, such as a template pack's TemplateStrings.
    /// </summary>
    public class ResourceManagerProvider : ITranslationProvider
    {
        private readonly ResourceManager _resourceManager;

        public ResourceManagerProvider(ResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        /// <summary>
        /// The text for the key in the culture, or null when the table has none.
        /// </summary>
        public string GetString(string key, string culture)
        {
            try
            {
                return _resourceManager.GetString(key, CultureInfo.GetCultureInfo(culture));
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
