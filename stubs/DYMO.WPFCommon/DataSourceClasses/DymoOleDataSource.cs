// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): a data file linked to a label job.
// The maker reads such files through OLE DB, which is Windows-only: this stand-in reads delimited
// text (CSV, tab or semicolon separated) itself and gives an empty table for other formats.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace DYMO.WPFCommon.DataSourceClasses
{
    /// <summary>
    /// A data source file. Two sources are equal when they name the same file.
    /// </summary>
    public class DymoOleDataSource : ICloneable
    {
        public DymoOleDataSource()
        {
        }

        public DymoOleDataSource(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; set; }

        /// <summary>
        /// Reads the file into a table whose columns are named by the first line. Text files
        /// (.csv, .txt, .tab, .tsv, .prn) are split on the delimiter found in the first line (tab,
        /// semicolon or comma, quotes honoured); spreadsheet and database files need OLE DB, so
        /// they give an empty table.
        /// </summary>
        public DataTable GetDataTable()
        {
            DataTable table = new DataTable(Path.GetFileNameWithoutExtension(FileName ?? string.Empty));
            string ext = (Path.GetExtension(FileName ?? string.Empty) ?? string.Empty).ToLowerInvariant();
            if (ext != ".csv" && ext != ".txt" && ext != ".tab" && ext != ".tsv" && ext != ".prn")
            {
                return table;
            }

            string[] lines = File.ReadAllLines(FileName);
            if (lines.Length == 0)
            {
                return table;
            }
            char delimiter = lines[0].IndexOf('\t') >= 0 ? '\t' : lines[0].IndexOf(';') >= 0 && lines[0].IndexOf(',') < 0 ? ';' : ',';

            List<string> headers = SplitLine(lines[0], delimiter);
            foreach (string header in headers)
            {
                string name = string.IsNullOrEmpty(header) ? "Column" + (table.Columns.Count + 1) : header;
                while (table.Columns.Contains(name))
                {
                    name += "_";
                }
                table.Columns.Add(name, typeof(string));
            }
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                {
                    continue;
                }
                List<string> fields = SplitLine(lines[i], delimiter);
                DataRow row = table.NewRow();
                for (int c = 0; c < table.Columns.Count && c < fields.Count; c++)
                {
                    row[c] = fields[c];
                }
                table.Rows.Add(row);
            }
            return table;
        }

        public object Clone()
        {
            return new DymoOleDataSource(FileName);
        }

        public override bool Equals(object obj)
        {
            DymoOleDataSource other = obj as DymoOleDataSource;
            return other != null && string.Equals(FileName, other.FileName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (FileName ?? string.Empty).ToLowerInvariant().GetHashCode();
        }

        private static List<string> SplitLine(string line, char delimiter)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == delimiter)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            return fields;
        }
    }
}
