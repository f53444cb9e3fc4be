using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using DYMO.Common;

namespace DYMO.Rhino.Common.Data
{
    /// <summary>
    /// A serializable data structure that represents a System.Data.DataTable
    /// 
    /// Each column keeps its datatype, so that a System.Data.DataTable
    /// can be rebuilt from the serialized rows and columns.
    /// </summary>
    [Serializable]
    public class LabelDataTable
    {
        public LabelDataTable()
        {
            Rows = new LabelDataTableRowCollection();
        }

        /// <summary>
        /// The columns belong to the row collection, so they are not serialized again here.
        /// </summary>
        [XmlIgnore]
        public LabelDataTableColumnCollection Columns
        {
            get
            {
                return this.Rows.Columns;
            }
            set
            {
                this.Rows.Columns = value;
            }
        }

        [XmlElement("LabelDataTableRowCollection", typeof(LabelDataTableRowCollection))]
        public LabelDataTableRowCollection Rows
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            LabelDataTable dataTable = obj as LabelDataTable;
            if (dataTable == null)
            {
                return false;
            }
            bool result = false;
            // Equality is decided by the rows alone; the columns are reached through the row
            // collection.
            if (this.Rows.Equals(dataTable.Rows))
            {
                result = true;
            }
            return result;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [XmlIgnore]
        public DataTable DataTable
        {
            // Builds a new DataTable on each read, so changes to the returned table never reach
            // this object.
            get
            {
                DataTable dataTable = new DataTable();
                foreach (LabelDataTableColumn column in this.Columns)
                {
                    DataColumn dataColumn = new DataColumn(column.Name, column.ColumnValueType);
                    dataTable.Columns.Add(dataColumn);
                }
                foreach (LabelDataTableRow row in this.Rows)
                {
                    // ObjectValues are added in column order, so each value must match the type of
                    // its column.
                    dataTable.Rows.Add(row.ObjectValues);
                }
                return dataTable;
            }
            set
            {
                LabelDataTable result = this;
                // The setter rebuilds this instance from the given table. Columns are replaced
                // first so the new rows are bound to them.
                result.Columns.Clear();
                foreach (DataColumn column in value.Columns)
                {
                    LabelDataTableColumn addColumn = new LabelDataTableColumn(column.ColumnName, column.DataType);
                    result.Columns.AddToEnd(addColumn);
                }
                result.Rows.Clear();
                foreach(DataRow row in value.Rows)
                {
                    // Each row is built on the shared column collection.
                    LabelDataTableRow newRow = new LabelDataTableRow(result.Columns);
                    newRow.ObjectValues = row.ItemArray;
                    result.Rows.Add(newRow);
                }

            }
        }
    }

    /// <summary>
    /// A column of a LabelDataTable.  Besides its name and index, it holds
    /// the runtime datatype of the column in ColumnValueType, which is written
    /// as a universal type string and restored after serialization.
    /// </summary>
    public class LabelDataTableColumn : IXmlSerializable
    {
        private const string COLUMN = "LabelDataTableColumn";
        private const string NAME = "Name";
        private const string TYPE = "Type";
        private const string INDEX = "ColumnIndex";

        public LabelDataTableColumn(string name, Type valueType)
        {
            Name = name;
            ColumnValueType = valueType;
        }

        /// <summary>
        /// Private no-argument constructor.  Required for XML serialization
        /// </summary>
        private LabelDataTableColumn()
        {

        }

        public string Name { get; set; }

        public int ColumnIndex { get; set; }

        [XmlIgnore]
        public Type ColumnValueType { get; set; }

        public override bool Equals(object obj)
        {
            LabelDataTableColumn column = obj as LabelDataTableColumn;
            if (column == null)
            {
                return false;
            }
            bool result = false;
            // Columns match only when name, index and CLR type are all equal; a null Name or
            // ColumnValueType throws here.
            if (this.Name.Equals(column.Name))
            {
                if(this.ColumnIndex.Equals(column.ColumnIndex) && this.ColumnValueType.Equals(column.ColumnValueType))
                {
                    result = true;
                }
            }
            return result;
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

        /// <summary>
        /// Reads in the XML that defines this object into its members
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Reads the attributes in any order by name, then consumes the element. ColumnIndex
            // must parse as an int or reading fails.
            reader.MoveToAttribute(NAME);
            Name = reader.Value;
            reader.MoveToAttribute(INDEX);
            ColumnIndex = int.Parse(reader.Value);
            reader.MoveToAttribute(TYPE);
            string tempValue = reader.Value;
            ColumnValueType = UniversalType.ToWinType(tempValue);
            reader.ReadElementString(COLUMN);
        }

        /// <summary>
        /// Writes out this object as XML.
        /// Type information is converted from the .NET CLR to universal data type strings
        /// for platform independent compatibility
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(COLUMN);
            writer.WriteAttributeString(NAME, Name);
            writer.WriteAttributeString(INDEX, ColumnIndex.ToString());
            // The type is written as a universal type string built from the CLR short name and
            // mapped back on read.
            writer.WriteAttributeString(TYPE, UniversalType.ToUniversal(ColumnValueType.Name));
            writer.WriteEndElement();
        }
        #endregion
    }

    /// <summary>
    /// A generic list of data columns forming a table.
    /// 
    /// Using a List is not as performant as a Dictionary;  however, its 
    /// insertion order is preserved, and the number of entries within a table
    /// is usually small enough not to be a concern.
    /// 
    /// Unfortunately, System.Data.DataColumnCollection does not have a public
    /// constructor, so it is recreated using a List.
    /// </summary>
    [Serializable]
    public class LabelDataTableColumnCollection : List<LabelDataTableColumn>, IXmlSerializable
    {
        private const string NAME = "LabelDataTableColumnCollection";

        /// <summary>
        /// Adds a LabelDataTableColumn to the end of the collection.
        /// </summary>
        public void AddToEnd(LabelDataTableColumn column)
        {
            // The index equals the position at the time of adding, so indexes run 0, 1, 2 only
            // while columns are appended and never removed.
            column.ColumnIndex = this.Count;
            this.Add(column);
        }

        /// <summary>
        /// Adds a named column of the specified type to the end of the collection.
        /// </summary>
        public void AddToEnd(string columnName, Type columnValueType)
        {
            this.AddToEnd(new LabelDataTableColumn(columnName, columnValueType));
        }

        /// <summary>
        /// Adds a new LabelDataTableColumn with specified name to the end, using the type of T
        /// This is a shorthand method that wraps the AddToEnd method that takes column type
        /// as argument.
        /// </summary>
        public void AddToEnd<T>(string columnName)
        {
            AddToEnd(columnName, typeof(T));
        }

        /// <summary>
        /// Gets the named column
        /// </summary>
        /// <returns>The LabelDataTableColumn instance, or if no match is 
        /// found, null.</returns>
        public LabelDataTableColumn GetColumn(string columnName)
        {
            // Name matching is case-sensitive, and the first match wins when names repeat.
            return this.Find(
                delegate(LabelDataTableColumn c) { return c.Name.Equals(columnName); }
            );
        }

        /// <summary>
        /// Gets the column by index
        /// This method uses ColumnIndex not the position in the list
        /// </summary>
        /// <returns>The LabelDataTableColumn instance, or if no match is 
        /// found, null.</returns>
        public LabelDataTableColumn GetColumn(int columnIndex)
        {
            return this.Find(
                delegate(LabelDataTableColumn c) { return c.ColumnIndex == columnIndex; }
            );
        }

        /// <summary>
        /// Compares the contents of the collection to another collection
        /// </summary>
        /// <returns>True if both collections have the same columns, otherwise false.</returns>
        public override bool Equals(object obj)
        {
            LabelDataTableColumnCollection collection = obj as LabelDataTableColumnCollection;
            if (collection == null)
            {
                return false;
            }
            bool result = false;
            // Columns are matched by name, not by position; duplicate names can make collections
            // with different columns compare equal.
            if (this.Count == collection.Count)
            {
                result = true;
                try
                {
                    foreach (LabelDataTableColumn column in this)
                    {
                        if (!column.Equals(collection.GetColumn(column.Name)))
                        {
                            result = false;
                            break;
                        }
                    }
                }
                catch (ArgumentNullException)
                {
                    result = false;
                }
            }
            return result;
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
            // Reading appends through AddToEnd, so ColumnIndex is taken from the stored position,
            // overwriting the value read from the attribute.
            reader.ReadStartElement(NAME);
            while (reader.IsStartElement())
            {
                XmlSerializer valueSerializer = new XmlSerializer(typeof(LabelDataTableColumn));
                LabelDataTableColumn column = (LabelDataTableColumn)valueSerializer.Deserialize(reader);
                this.AddToEnd(column);
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes only the child elements; the enclosing element is written by the serializer.
            foreach (LabelDataTableColumn column in this)
            {
                column.WriteXml(writer);
            }
        }
        #endregion
    }

}
