/*
 * Reads and writes the rows of a label data table as XML. The collection writes its columns first
 * and then each row as a sequence of Value elements. On reading, it rebuilds the columns first and
 * hands them to every row it makes, so each value is converted back to its column's type by
 * position. Rows compare by their values, and the collection compares by its columns and rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DYMO.Rhino.Common.Data
{
    /// <summary>
    /// A row of a LabelDataTable: one value for each column of the collection it was made with.
    /// </summary>
    [Serializable]
    public class LabelDataTableRow
    {
        private const string ROW = "LabelDataTableRow";
        private const string VALUE = "Value";
        private const string NULL = "Null";

        public LabelDataTableRow(LabelDataTableColumnCollection columns)
        {
            Columns = columns;
            // There is one slot per column, each null until set. ReadXml replaces the array with
            // as many values as it read, and that number need not match the column count.
            ObjectValues = new object[columns.Count];
        }

        public LabelDataTableColumnCollection Columns { get; private set; }

        /// <summary>
        /// The values in column order.
        /// </summary>
        public object[] ObjectValues { get; set; }

        public override bool Equals(object obj)
        {
            LabelDataTableRow row = obj as LabelDataTableRow;
            // Values are compared pairwise and in order with each value's Equals; the rows'
            // columns are not compared.
            return row != null && ObjectValues.SequenceEqual(row.ObjectValues);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Writes each value as text in the invariant culture; a missing value is marked null.
        /// </summary>
        internal void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(ROW);
            foreach (object value in ObjectValues)
            {
                writer.WriteStartElement(VALUE);
                // Null and DBNull are both written as Null="true" with no text, so ReadXml returns
                // DBNull for both.
                if (value == null || value is DBNull)
                {
                    writer.WriteAttributeString(NULL, "true");
                }
                else
                {
                    // The invariant culture keeps a value such as 1.5 as "1.5" on any machine,
                    // which matches the conversion in ReadXml.
                    writer.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the values back, each converted to the type of its column.
        /// </summary>
        internal void ReadXml(XmlReader reader)
        {
            var values = new List<object>();
            // This has to be read before ReadStartElement moves past the start tag, because an
            // empty row element has no end tag to read.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement(ROW);
            if (!isEmpty)
            {
                while (reader.IsStartElement(VALUE))
                {
                    // The value's position picks its column: the third Value read takes the type
                    // of column 2. When no column or type is found, the value stays a string.
                    Type type = Columns.GetColumn(values.Count)?.ColumnValueType ?? typeof(string);
                    if (reader.GetAttribute(NULL) == "true")
                    {
                        values.Add(DBNull.Value);
                        // Skip moves past the whole Value element, including its attributes.
                        reader.Skip();
                    }
                    else
                    {
                        // ChangeType throws on text that the column's type can't parse, for
                        // example "abc" in an Int32 column.
                        values.Add(Convert.ChangeType(reader.ReadElementContentAsString(), type, CultureInfo.InvariantCulture));
                    }
                }
                reader.ReadEndElement();
            }
            ObjectValues = values.ToArray();
        }
    }

    /// <summary>
    /// The rows of a LabelDataTable, together with the columns they share. Written as the column
    /// collection followed by the rows.
    /// </summary>
    [Serializable]
    public class LabelDataTableRowCollection : List<LabelDataTableRow>, IXmlSerializable
    {
        private const string COLUMNS = "LabelDataTableColumnCollection";

        public LabelDataTableRowCollection()
        {
            Columns = new LabelDataTableColumnCollection();
        }

        public LabelDataTableColumnCollection Columns { get; set; }

        public override bool Equals(object obj)
        {
            LabelDataTableRowCollection rows = obj as LabelDataTableRowCollection;
            return rows != null && Columns.Equals(rows.Columns) && this.SequenceEqual(rows);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Reading replaces any rows and columns that were held before.
            Clear();
            Columns = new LabelDataTableColumnCollection();
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }
            reader.MoveToContent();
            // The columns must come before the rows, since each row uses this collection to type
            // its values.
            if (reader.IsStartElement(COLUMNS))
            {
                Columns.ReadXml(reader);
            }
            // Every following element is read as a row; an element with another name makes the
            // row's ReadStartElement throw.
            while (reader.IsStartElement())
            {
                LabelDataTableRow row = new LabelDataTableRow(Columns);
                row.ReadXml(reader);
                Add(row);
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // No wrapper element is written here, because the caller has already opened the
            // collection's element.
            writer.WriteStartElement(COLUMNS);
            Columns.WriteXml(writer);
            // This writes an explicit end tag even when the columns wrote nothing.
            writer.WriteFullEndElement();
            foreach (LabelDataTableRow row in this)
            {
                row.WriteXml(writer);
            }
        }

        #endregion
    }
}
