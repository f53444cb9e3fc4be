using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// Used to store resources for a template.
    /// </summary>
    [Serializable]
    [XmlRoot("Resources")]
    public class TemplateResources : IXmlSerializable
    {
        /// <summary>
        /// Keyed by locale and then by resource id. Both levels use the default case sensitive
        /// string comparison.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _resources;  // The first string is the locale, the second is the resource name.

        /// <summary>
        /// Provides initialization.
        /// </summary>
        public TemplateResources()
        {
            _resources = new Dictionary<string, Dictionary<string, string>>();
        }

        /// <summary>
        /// Gets the number of languages held by this object.
        /// </summary>
        public int LanguageCount
        {
            get
            {
                return _resources.Keys.Count;
            }
        }

        /// <summary>
        /// Adds the specified resource to the collection, unless it exists already.
        /// </summary>
        /// <param name="lang">The language ID.</param>
        /// <param name="key">The resource key.</param>
        /// <param name="value">The resource value.</param>
        public void AddResource(string lang, string key, string value)
        {
            if (!_resources.ContainsKey(lang))
            {
                _resources.Add(lang, new Dictionary<string, string>());
            }
            // The first value wins; a later value for the same language and key is ignored.
            if (!_resources[lang].ContainsKey(key))
            {
                _resources[lang].Add(key, value);
            }
        }

        /// <summary>
        /// Gets the specified resource.
        /// </summary>
        /// <param name="lang">The language ID.</param>
        /// <param name="key">The resource key.</param>
        /// <returns>The value of the resource if it can be found, otherwise null.</returns>
        public string GetResource(string lang, string key)
        {
            string resource = null;
            if(_resources.ContainsKey(lang) && _resources[lang].ContainsKey(key))
            {
                resource = _resources[lang][key];
            }

            return resource;
        }
       
        #region IXmlSerializable Members

        /// <summary>
        /// GetSchema method that should return null per IXmlSerializable interface implementation spec.
        /// </summary>
        /// <returns>Returns null.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Custom deserialization for these resources.
        /// </summary>
        /// <param name="reader">An XmlReader that is used for deserialization.</param>
        public void ReadXml(XmlReader reader)
        {
            // Resources element
            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement("Resources");
                return;
            }
            reader.ReadStartElement("Resources");
            // Language elements
            while (reader.Name == "Language")
            {
                // Dictionary.Add throws on a language that repeats here, even though AddResource
                // tolerates it.
                string langID = reader.GetAttribute("id");
                _resources.Add(langID, new Dictionary<string, string>());
                // Assumes each Language element has child Resource elements. An empty Language
                // element would be skipped into the next sibling.
                reader.Read();
                while (reader.Name == "Resource")
                {
                    string id = reader.GetAttribute("id");
                    string val = reader.GetAttribute("value");
                    // A duplicate Resource id within one language throws.
                    _resources[langID].Add(id, val);
                    reader.Read();
                }
                // Steps past the Language end tag.
                reader.Read();
            }
            // </Resources>
            reader.ReadEndElement();
        }

        /// <summary>
        /// Custom serialization for these resources.
        /// </summary>
        /// <param name="writer">An XmlWriter that is used for the serialization.</param>
        public void WriteXml(XmlWriter writer)
        {            
            // Language elements
            if (_resources.Count > 0)
            {
                foreach (var lang in _resources.Keys)
                {
                    writer.WriteStartElement("Language");
                    writer.WriteAttributeString("id", lang);
                    foreach (var key in _resources[lang])
                    {
                        writer.WriteStartElement("Resource");
                        writer.WriteAttributeString("id", key.Key);
                        writer.WriteAttributeString("value", key.Value);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }           
        }
        #endregion
    }
}
