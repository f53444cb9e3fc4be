// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): fills label objects from a data row.
using System;
using System.Data;
using System.Linq;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.WPFCommon.HelperClasses
{
    public static class DataMappingHelper
    {
        /// <summary>
        /// Sets every mapped object of label to the concatenation of its mapping's items: a field
        /// item gives the row's value of its column (empty when the row has no such column or the
        /// value is null) in the field style, a text item gives its fixed styled text. Text objects
        /// get the styled text, barcode objects the plain text. Objects without a mapping, and
        /// mappings without items, are left as they are. isImportedData is accepted for the
        /// callers; it does not change the result here.
        /// </summary>
        public static void MapData(Label label, DataRow row, DataMappingListCollection mappings, bool isImportedData)
        {
            if (label == null || label.LabelObjects == null || mappings == null)
            {
                return;
            }
            foreach (DataMapping mapping in mappings)
            {
                if (mapping.Items.Count == 0)
                {
                    continue;
                }
                foreach (LabelObject target in label.LabelObjects.Where(o => o.Name == mapping.TargetFieldName).ToList())
                {
                    TextObject textObject = target as TextObject;
                    StyledTextBuilder builder = new StyledTextBuilder(textObject != null && textObject.StyledText != null ? textObject.StyledText.Culture : null);
                    foreach (DataMappingItem item in mapping.Items)
                    {
                        DataMappingFieldItem field = item as DataMappingFieldItem;
                        DataMappingTextItem text = item as DataMappingTextItem;
                        if (field != null)
                        {
                            TextStyle style = field.FieldStyle ?? (textObject != null ? textObject.DefaultTextStyle : null);
                            builder.Append(FieldValue(row, field.FieldName), style);
                        }
                        else if (text != null && text.Text != null && text.Text.StyledText != null)
                        {
                            foreach (StyledTextElement run in text.Text.StyledText.Elements)
                            {
                                builder.Append(run.String, run.Attributes);
                            }
                        }
                    }
                    StyledText result = builder.CreateStyledText();
                    if (textObject != null)
                    {
                        textObject.StyledText = result;
                    }
                    BarcodeObject barcode = target as BarcodeObject;
                    if (barcode != null)
                    {
                        barcode.BarcodeText = result.String;
                    }
                }
            }
        }

        private static string FieldValue(DataRow row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName) || !row.Table.Columns.Contains(fieldName))
            {
                return string.Empty;
            }
            object value = row[fieldName];
            return value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
