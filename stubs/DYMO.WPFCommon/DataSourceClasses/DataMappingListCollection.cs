// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): the data mappings of a label.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DYMO.WPFCommon.DataSourceClasses
{
    /// <summary>
    /// What changed between two mapping collections.
    /// </summary>
    public class MappingChanges
    {
        public MappingChanges()
        {
            Changes = new List<DataMapping>();
        }

        /// <summary>Mappings added, removed or altered.</summary>
        public List<DataMapping> Changes { get; private set; }

        public bool AutoMappingChanged { get; set; }

        /// <summary>True when only the automapping flag changed.</summary>
        public bool AutoMappingChangesOnly
        {
            get { return AutoMappingChanged && Changes.Count == 0; }
        }
    }

    /// <summary>
    /// The mappings of the current label, one per target object, plus the automapping flag. Saved
    /// in job files as XML:
    /// &lt;DataMappings AutoMapping="True"&gt;&lt;DataMapping TargetFieldName="TEXT_1"&gt;
    /// &lt;FieldItem FieldName="Name"&gt;style&lt;/FieldItem&gt;&lt;TextItem&gt;text&lt;/TextItem&gt;
    /// &lt;/DataMapping&gt;&lt;/DataMappings&gt;; with IgnoreRootNode the DataMappings element is
    /// left out and the mappings go straight into the element the serializer opened.
    /// </summary>
    [XmlRoot("DataMappings")]
    public class DataMappingListCollection : ObservableCollection<DataMapping>, ICloneable, IXmlSerializable
    {
        private const string RootElement = "DataMappings";
        private const string AutoMappingAttribute = "AutoMapping";
        private const string MappingElement = "DataMapping";
        private const string TargetAttribute = "TargetFieldName";

        public bool AutoMappingOn { get; set; }

        /// <summary>When true, WriteXml writes no DataMappings element of its own.</summary>
        public bool IgnoreRootNode { get; set; }

        /// <summary>Set by the owner while a bulk change runs; change handlers skip their work then.</summary>
        public bool IsBeginInvok { get; set; }

        /// <summary>The mappings themselves.</summary>
        public IList<DataMapping> Mappings
        {
            get { return this; }
        }

        /// <summary>The mapping of the given target object, or null.</summary>
        public DataMapping Mapping(string targetFieldName)
        {
            return this.FirstOrDefault(m => m.TargetFieldName == targetFieldName);
        }

        /// <summary>Removes every data field item, keeping fixed texts and the mappings themselves.</summary>
        public void RemoveAllFieldItems()
        {
            foreach (DataMapping mapping in this)
            {
                foreach (DataMappingFieldItem item in mapping.Items.OfType<DataMappingFieldItem>().ToList())
                {
                    mapping.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// Gives every item the tape's text colour: field styles and fixed texts keep their font and
        /// take the foreground colour. The background needs no change in a text style.
        /// </summary>
        public void UpDateColors(Color foreground, Color background)
        {
            foreach (DataMapping mapping in this)
            {
                foreach (DataMappingItem item in mapping.Items)
                {
                    item.UpdateColor(foreground);
                }
            }
        }

        /// <summary>
        /// Compares with other; changes lists the mappings that are only here, only there, or differ
        /// (this collection's version), and whether the automapping flag differs.
        /// </summary>
        public bool EqualWithDetails(DataMappingListCollection other, out MappingChanges changes)
        {
            changes = new MappingChanges();
            if (other == null)
            {
                changes.Changes.AddRange(this);
                return false;
            }
            changes.AutoMappingChanged = AutoMappingOn != other.AutoMappingOn;
            foreach (DataMapping mapping in this)
            {
                DataMapping counterpart = other.Mapping(mapping.TargetFieldName);
                if (counterpart == null || !counterpart.Equals(mapping))
                {
                    changes.Changes.Add(mapping);
                }
            }
            foreach (DataMapping mapping in other)
            {
                if (Mapping(mapping.TargetFieldName) == null)
                {
                    changes.Changes.Add(mapping);
                }
            }
            return !changes.AutoMappingChanged && changes.Changes.Count == 0;
        }

        public object Clone()
        {
            DataMappingListCollection copy = new DataMappingListCollection();
            copy.AutoMappingOn = AutoMappingOn;
            copy.IgnoreRootNode = IgnoreRootNode;
            foreach (DataMapping mapping in this)
            {
                copy.Add((DataMapping)mapping.Clone());
            }
            return copy;
        }

        public override bool Equals(object obj)
        {
            MappingChanges changes;
            return ReferenceEquals(this, obj) || (obj is DataMappingListCollection && EqualWithDetails((DataMappingListCollection)obj, out changes));
        }

        public override int GetHashCode()
        {
            return Count;
        }

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the element the reader is on; a nested DataMappings element (written without
        /// IgnoreRootNode) is read into this collection too.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            Clear();
            ReadContent(reader);
        }

        private void ReadContent(XmlReader reader)
        {
            reader.MoveToContent();
            AutoMappingOn = ReadBool(reader.GetAttribute(AutoMappingAttribute));
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.LocalName == MappingElement)
                {
                    Add(ReadMapping(reader));
                }
                else if (reader.LocalName == RootElement)
                {
                    ReadContent(reader);
                }
                else
                {
                    reader.Skip();
                }
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            if (!IgnoreRootNode)
            {
                writer.WriteStartElement(RootElement);
            }
            writer.WriteAttributeString(AutoMappingAttribute, AutoMappingOn ? "True" : "False");
            foreach (DataMapping mapping in this)
            {
                writer.WriteStartElement(MappingElement);
                writer.WriteAttributeString(TargetAttribute, mapping.TargetFieldName ?? string.Empty);
                foreach (DataMappingItem item in mapping.Items)
                {
                    item.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
            if (!IgnoreRootNode)
            {
                writer.WriteEndElement();
            }
        }

        private static DataMapping ReadMapping(XmlReader reader)
        {
            DataMapping mapping = new DataMapping(reader.GetAttribute(TargetAttribute));
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return mapping;
            }
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.LocalName == DataMappingFieldItem.ElementName)
                {
                    mapping.Items.Add(DataMappingFieldItem.ReadXml(reader));
                }
                else if (reader.LocalName == DataMappingTextItem.ElementName)
                {
                    mapping.Items.Add(DataMappingTextItem.ReadXml(reader));
                }
                else
                {
                    reader.Skip();
                }
                reader.MoveToContent();
            }
            reader.ReadEndElement();
            return mapping;
        }

        private static bool ReadBool(string value)
        {
            return string.Equals(value, "True", StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
