using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Settings;
using Microsoft.Practices.ServiceLocation;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;  
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// Represents a Label Template.
    /// </summary>
    [Serializable]
    public class LabelTemplate : IEquatable<LabelTemplate>, IXmlSerializable
    {
        private Dictionary<string, string> _properties; // holds the properties for this template
        private List<Label> _labels; // the label definition for this tempalte
        private TemplateResources _resources = new TemplateResources();

        /// <summary>
        /// Gets or sets the Template ID GUID
        /// </summary>
        public Guid GUID { get; set; }

        /// <summary>
        /// Gets or sets the Label type supported by this template.
        /// </summary>
        public string LabelType { get; set; }

        /// <summary>
        /// Gets or sets the template type.
        /// </summary>
        public ETemplateType TemplateType { get; set; }

        /// <summary>
        /// Gets or sets the Template version.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the properties for the template editors.
        /// </summary>
        public EditorState EditorState { get; set; }

        /// <summary>
        /// Indicates that the app culture is metric
        /// </summary>
        public bool IsMetric
        {
            get
            {
                IApplicationSettings appSettings = ServiceLocator.Current.GetInstance<IApplicationSettings>();

                return appSettings.GetValue<MeasureUnits>(SettingsKeys.MEASURE_UNIT) == MeasureUnits.Metric;
            }
        }

        /// <summary>
        /// Gets the collection properties for this template.
        /// </summary>
        public Dictionary<string, string> Properties
        {
            get
            {
                // Created lazily, so Properties is never null, even after deserialization of a
                // template that has no TemplateProperties.
                if (_properties == null)
                {
                    _properties = new Dictionary<string, string>();
                }
                return _properties;
            }
        }

        /// <summary>
        /// Gets the collection of labels for this template.
        /// </summary>
        public List<Label> Labels
        {
            get
            {
                if (_labels == null)
                {
                    _labels = new List<Label>();
                }
                return _labels;
            }
        }

        /// <summary>
        /// The resources for this template.
        /// </summary>
        public TemplateResources Resources
        {
            get
            {
                if (_resources == null)
                {
                    _resources = new TemplateResources();
                }
                return _resources;
            }
            private set
            {
                _resources = value;
            }
        }

        /// <summary>
        /// The list of properties needing translation.
        /// This must be implemented by any classes deriving from this one.
        /// </summary>
        [XmlIgnore]
        public virtual List<string> PropertiesNeedingTranslation
        {
            get 
            { 
                // The base list holds only "Description". That is neither a CLR property nor
                // something kept apart from the Properties dictionary, so
                // TranslateTemplateProperties looks it up in Properties.
                return new List<string>() {"Description" }; 
            }
        }

        #region IEquatable<LabelTemplate> Members

        /// <summary>
        /// Determines whether this instance is the default one for its type.
        /// </summary>
        public bool IsDefault
        {
            // False when the key is missing. Any value other than "True" or "False" makes
            // Boolean.Parse throw.
            get { return Properties.ContainsKey("IsDefault") && Boolean.Parse(Properties["IsDefault"]); }
        }

        /// <summary>
        /// Equals method comparing two templates, checking their GUIDs.
        /// </summary>
        /// <param name="other">Other template for comparison.</param>
        /// <returns>True if two templates are the same.</returns>
        public bool Equals(LabelTemplate other)
        {
            // Only the GUID is compared; other fields are ignored. A null argument throws.
            // Equals(object) and GetHashCode are not overridden, so hash based collections do not
            // use this equality.
            var equal = false;

            // if GUIDs are the same, that means the templates are the same.
            if (this.GUID.Equals(other.GUID))
            {
                equal = true;
            }

            return equal;
        }

        #endregion

        /// <summary>
        /// Returns the value of the specified property for this label.
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <returns>Value of the specified property if it exists, null otherwise</returns>
        public string GetProperty(string propertyName)
        {
            if (!Properties.ContainsKey(propertyName))
                return null;

            return Properties[propertyName];
        }

        /// <summary>
        /// Sets the specified value to property with the specified name.
        /// If property with that name exists already, it will be overwritten.
        /// If not, a new property will be created.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="propertyValue">Property value.</param>
        public void SetProperty(string propertyName, string propertyValue)
        {
            if (Properties.ContainsKey(propertyName))
            {
                Properties[propertyName] = propertyValue;
            }
            else
            {
                Properties.Add(propertyName, propertyValue);
            }
        }

        /// <summary>
        ///  Determines whether this template supports the specified continuous label width.
        /// </summary>
        /// <param name="width"><see cref="ELabelWidth"/></param>
        /// <returns><c>true</c> if supports continuous width; otherwise, <c>false</c>.</returns>
        public bool SupportsContinuousWidth(ELabelWidth width)
        {
            // GetProperty returns null for a missing key, so missing and empty both mean no width
            // is supported.
            if (string.IsNullOrEmpty(GetProperty("SupportedContinuousWidths")))
            {
                return false;
            }

            List<ELabelWidth> supportedWidths = new List<ELabelWidth>();
            // The list is parsed again on every call; an unknown width name throws from
            // Enum.Parse.
            foreach (string labelWidth in Properties["SupportedContinuousWidths"].Split(','))
            {
                if(!String.IsNullOrEmpty(labelWidth))
                    supportedWidths.Add((ELabelWidth)Enum.Parse(typeof(ELabelWidth), labelWidth));
            }

            return supportedWidths.Contains(width);
        }

        /// <summary>
        /// Determines whether this template supports the specified die cut cassette.
        /// </summary>
        /// <param name="cassetteName">Name of the cassette.</param>
        /// <returns><c>true</c> if this instance supports die cut cassette; otherwise, <c>false</c>.</returns>
        public bool SupportsDieCutCassette(string cassetteName)
        {
            if (string.IsNullOrEmpty(GetProperty("SupportedDieCutCassettes")))
            {
                return false;
            }

            List<string> supportedCassettes = new List<string>();
            foreach (string cassette in Properties["SupportedDieCutCassettes"].Split(','))
            {
                if (!String.IsNullOrEmpty(cassette))
                    supportedCassettes.Add(cassette);
            }

            // Exact, case sensitive match against the comma separated entries; entries are not
            // trimmed.
            return supportedCassettes.Contains(cassetteName);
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
        /// Custom deserialization for this template.
        /// </summary>
        /// <param name="reader">An XmlReader that is used for deserialization.</param>
        public void ReadXml(XmlReader reader)
        {            
            // Steps past the LabelTemplate start tag. The loop ends at the LabelTemplate end tag.
            // Each branch must advance the reader, or the loop never ends.
            reader.Read(); // this assumes that we are currently pointing at LabelTemplate element
            while (reader.Name != "LabelTemplate")
            {
                if (reader.Name == "GUID")
                {
                    // Guid.Parse throws on malformed content, which aborts the whole read.
                    GUID = Guid.Parse(reader.ReadElementContentAsString());
                }
                else if (reader.Name == "LabelType")
                {
                    LabelType = reader.ReadElementContentAsString();
                }
                else if (reader.Name == "TemplateType")
                {
                    TemplateType = (ETemplateType)Enum.Parse(typeof(ETemplateType), reader.ReadElementContentAsString());
                }
                else if (reader.Name == "Version")
                {
                    Version = reader.ReadElementContentAsString();
                }
                else if (reader.Name == "TemplateProperties")
                {
                    ParseTemplateProperties(reader);
                }
                else if (reader.Name == "EditorState")
                {
                    EditorState = XMLSerializationHelpers.Deserialize<EditorState>(reader);
                }
                else if (reader.Name == "TemplateLabels")
                {
                    reader.Read(); // move over to wrapping element
                    // DieCutLabel and ContinuousLabel elements are read back, as WriteXml can
                    // write both.
                    while (reader.Name == "DieCutLabel" || reader.Name == "ContinuousLabel")
                    {
                        if (reader.Name == "DieCutLabel")
                            Labels.Add(XMLSerializationHelpers.Deserialize<DieCutLabel>(reader));
                        else
                            Labels.Add(XMLSerializationHelpers.Deserialize<ContinuousLabel>(reader));
                    }
                    // Skips the TemplateLabels end tag so the outer loop sees the next sibling.
                    reader.Read(); // get out of this element.
                }
                else if (reader.Name == "Resources")
                {
                    Resources = XMLSerializationHelpers.Deserialize<TemplateResources>(reader);
                }
            }
        }

        /// <summary>
        /// Custom serialization for this template.
        /// </summary>
        /// <param name="writer">An XmlWriter that is used for the serialization.</param>
        public void WriteXml(XmlWriter writer)
        {
            // GUID
            writer.WriteStartElement("GUID");
            writer.WriteValue(GUID.ToString());
            writer.WriteEndElement();

            // LabelType
            writer.WriteStartElement("LabelType");
            writer.WriteValue(LabelType);
            writer.WriteEndElement();

            // TemplateType
            writer.WriteStartElement("TemplateType");
            writer.WriteValue(TemplateType.ToString());
            writer.WriteEndElement();

            // Version
            writer.WriteStartElement("Version");
            writer.WriteValue(Version);
            writer.WriteEndElement();

            // Resources
            if (Resources.LanguageCount > 0)
            {
                XMLSerializationHelpers.Serialize<TemplateResources>(writer, Resources);
            }
            
            // Properties (TemplateProperties)
            writer.WriteStartElement("TemplateProperties");
            // The dictionary enumeration order decides the order of the written properties.
            foreach(string propName in Properties.Keys)
            {
                writer.WriteStartElement("TemplateProperty");
                writer.WriteAttributeString("Name", propName);
                writer.WriteAttributeString("Value", Properties[propName]);
                writer.WriteEndElement();
            }            
            writer.WriteEndElement();

            // EditorState or Labels (TemplateLabels)
            if (EditorState != null)
            {
                XMLSerializationHelpers.Serialize<EditorState>(writer, EditorState);
            }
            else
            {
                if (Labels.Count > 0)
                {
                    writer.WriteStartElement("TemplateLabels");
                    foreach (Label lbl in Labels)
                    {
                        if (lbl is DieCutLabel)
                        {
                            XMLSerializationHelpers.Serialize<DieCutLabel>(writer, (lbl as DieCutLabel));
                        }
                        else
                        {
                            // Any label that is not a DieCutLabel is passed with an "as" cast; a
                            // type that is not a ContinuousLabel either is passed as null.
                            XMLSerializationHelpers.Serialize<ContinuousLabel>(writer, (lbl as ContinuousLabel));
                        }
                    }
                    writer.WriteEndElement();
                }
            }
        }

        private void ParseTemplateProperties(XmlReader reader)
        {
            if (reader.IsEmptyElement)
            {
                reader.Read(); // move past the empty TemplateProperties element
                return;
            }
            reader.Read(); // get inside TemplateProperties element
            // Expects TemplateProperty elements with no whitespace nodes between them, since only
            // a single Read separates one from the next.
            while (reader.Name == "TemplateProperty")
            {
                ParseTemplateProperty(reader);
                reader.Read();
            }
            reader.Read(); // get outside of TemplateProperties element
        }

        private void ParseTemplateProperty(XmlReader reader)
        {
            string name = reader.GetAttribute("Name");
            string val = reader.GetAttribute("Value");

            // Dictionary.Add throws on a duplicate Name, so a file that repeats a property fails
            // to load.
            Properties.Add(name, val);
        }
        #endregion

    }
}
