using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Resources;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using DYMO.Common;

using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// Represents a collection of Templates.
    /// </summary>
    [Serializable]
    public class TemplatePack : ITemplatePack, IXmlSerializable
    {
        #region IXmlSerializable Members

        #region Properties
        /// <summary>
        /// Version of this template pack.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Type of Label supported by this template.
        /// </summary>
        public string LabelType { get; set; }

        /// <summary>
        /// Template Type
        /// </summary>
        public ETemplateType TemplateType { get; set; }

        /// <summary>
        /// Display type for this template pack.
        /// </summary>
        public EDisplayType DisplayType { get; set; }

        /// <summary>
        /// Collection of templates in this file.
        /// </summary>
        public ObservableCollection<LabelTemplate> Templates { get; set; }

        /// <summary>
        /// Resource manager for the template pack.
        /// </summary>
        public ResourceManager ResourceManager { get; set; }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TemplatePack()
        {
            Templates = new ObservableCollection<LabelTemplate>();
        }

        /// <summary>
        /// Adds a template to this collection.
        /// </summary>
        /// <param name="template">Template to add.</param>
        public void Add(LabelTemplate template)
        {
            // first check whether a template like this exists already
            // and if it does, remove it
            try
            {
                // First throws InvalidOperationException when nothing matches; that is the case
                // ignored below. Matching uses the GUID, so an existing template is replaced and
                // not duplicated.
                LabelTemplate t = Templates.First<LabelTemplate>(t1 => t1.Equals(template));
                Templates.Remove(t);
            }
            catch (InvalidOperationException) { /* ignore if not found */ }

            // A replacing template is appended at the end rather than kept at the old position.
            Templates.Add(template);
        }

        /// <summary>
        /// Gets the default template.
        /// </summary>
        /// <returns></returns>
        public LabelTemplate GetDefaultTemplate()
        {
            // Returns the first template flagged IsDefault, or null when there is none.
            return Templates.Cast<LabelTemplate>().Where(lt => lt.IsDefault).FirstOrDefault();
        }

        /// <summary>
        /// GetSchema method that should return null per IXmlSerializable interface implementation spec.
        /// </summary>
        /// <returns>Returns null.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Custom deserialization for this template pack.
        /// </summary>
        /// <param name="reader">An XmlReader that is used for deserialization.</param>
        public void ReadXml(XmlReader reader)
        {
            // Version element
            reader.Read();// points to Version element
            // Reads the elements by position in the order Version, LabelType, TemplateType,
            // DisplayType. Their names are not checked, so a different order parses into the wrong
            // fields.
            Version = reader.ReadElementContentAsString();

            LabelType = reader.ReadElementContentAsString();
            TemplateType = (ETemplateType)Enum.Parse(typeof(ETemplateType), reader.ReadElementContentAsString());
            DisplayType = (EDisplayType)Enum.Parse(typeof(EDisplayType), reader.ReadElementContentAsString());

            // Templates element
            if (reader.Name == "Templates")
            {
                // Deserialize is expected to leave the reader on the LabelTemplate end tag; Read
                // then moves to the next sibling.
                while (reader.Read() && reader.Name == "LabelTemplate")
                {
                    Templates.Add(XMLSerializationHelpers.Deserialize<LabelTemplate>(reader));
                }
            }
        }
        /// <summary>
        /// Custom serialization for this template pack.
        /// </summary>
        /// <param name="writer">An XmlWriter that is used for the serialization.</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Version");
            writer.WriteValue(Version);
            writer.WriteEndElement();

            writer.WriteStartElement("LabelType");
            writer.WriteValue(LabelType);
            writer.WriteEndElement();

            writer.WriteStartElement("TemplateType");
            writer.WriteValue(TemplateType.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DisplayType");
            writer.WriteValue(DisplayType.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Templates");
            foreach(LabelTemplate lt in Templates)
            {
                // Each template is written through its own WriteXml, which writes Resources before
                // TemplateProperties.
                XMLSerializationHelpers.Serialize(writer, lt);
            }
            writer.WriteEndElement();
        }
        #endregion
    }
}
