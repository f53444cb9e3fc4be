/*
 * Holds one of three label layouts (an auto-layout flag, a die-cut label or a continuous label)
 * and reads and writes it as XML. Each setter records in LayoutType which kind was set last, and
 * that record alone drives Equals and WriteXml. Setting one member does not clear the others.
 * ReadXml expects a LabelLayout wrapper element with exactly one recognized child, which it
 * assigns through the matching setter, while WriteXml emits only the child for the active kind.
 */
using DYMO.Common;
using DYMO.DLS.Runtime;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace DYMO.Rhino.Common.Labels
{
    [Serializable]
    public class LabelLayout : IXmlSerializable
    {
        bool _autoLayout;
        DieCutLabel _diecutLabel;
        ContinuousLabel _continuousLabel;
        private enum ELayoutType { AutoLayout, Continuous, DieCut };
        const string LABELLAYOUT = "LabelLayout";
        const string AUTOLAYOUT = "AutoLayout";
        const string DIECUTLABEL = "DieCutLabel";
        const string CONTINUOUS = "ContinuousLabel";
        /// <summary>
        /// Defaults to AutoLayout, the enum's first member, so a new instance behaves as auto
        /// layout with the flag false.
        /// </summary>
        ELayoutType LayoutType { get; set; }

        public bool AutoLayout
        {
            get
            {
                return _autoLayout;
            }
            set
            {
                _autoLayout = value;
                LayoutType = ELayoutType.AutoLayout;
            }
        }
        public DieCutLabel DieCutLabel
        {
            get
            {
                return _diecutLabel;
                
            }
            set
            {
                _diecutLabel = value;
                LayoutType = ELayoutType.DieCut;
            }
        }

        public ContinuousLabel ContinuousLabel
        {
            get
            {
                return _continuousLabel;
            }
            set
            {
                _continuousLabel = value;
                LayoutType = ELayoutType.Continuous;
            }
        }

        /// <summary>
        /// Only the member selected by LayoutType is compared, so two layouts of different kinds
        /// are never equal, even when their other fields match.
        /// </summary>
        public override bool Equals(object obj)
        {
            LabelLayout layout = obj as LabelLayout;
            bool retVal = false;
            if (layout != null)
            {
                if (this.LayoutType == layout.LayoutType)
                {
                    switch (this.LayoutType)
                    {
                        case ELayoutType.AutoLayout:
                            if (this.AutoLayout == layout.AutoLayout)
                            {
                                retVal = true;
                            }
                            break;
                        case ELayoutType.Continuous:
                            if (this.ContinuousLabel.Equals(layout.ContinuousLabel))
                            {
                                retVal = true;
                            }
                            break;
                        case ELayoutType.DieCut:
                            if (this.DieCutLabel.Equals(layout.DieCutLabel))
                            {
                                retVal = true;
                            }
                            break;
                    }
                }
            }
            return retVal;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no schema is supplied.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The wrapper must be named LabelLayout, or the reader throws before any child is
            // examined.
            reader.ReadStartElement(LABELLAYOUT);
            if (reader.IsStartElement(LabelLayout.AUTOLAYOUT))
            {
                // This is read as an xs:boolean, which is why WriteXml lowercases the value.
                this.AutoLayout = reader.ReadElementContentAsBoolean();
            }
            else if (reader.IsStartElement(LabelLayout.DIECUTLABEL))
            {
                this.DieCutLabel = XMLSerializationHelpers.Deserialize<DieCutLabel>(reader);
            }
            else if (reader.IsStartElement(LabelLayout.CONTINUOUS))
            {
                this.ContinuousLabel = XMLSerializationHelpers.Deserialize<ContinuousLabel>(reader);
            }
            else
            {
                // Any child other than the three known elements is rejected.
                throw new NotSupportedException();
            }
            // The closing LabelLayout tag must follow the single child directly.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Only the child element is written; the wrapper element itself is not written here.
            switch (LayoutType)
            {
                case ELayoutType.AutoLayout:
                    // bool.ToString gives "True" or "False", and the lowercase form is what
                    // xs:boolean parsing on read accepts.
                    writer.WriteElementString(LabelLayout.AUTOLAYOUT, this.AutoLayout.ToString().ToLower());
                    break;
                case ELayoutType.Continuous:
                    XMLSerializationHelpers.Serialize<ContinuousLabel>(writer, this.ContinuousLabel);
                    break;
                case ELayoutType.DieCut:
                    XMLSerializationHelpers.Serialize<DieCutLabel>(writer, this.DieCutLabel);
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
