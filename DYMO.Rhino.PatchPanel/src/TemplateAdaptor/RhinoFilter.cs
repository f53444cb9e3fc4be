using System.ComponentModel;
using DYMO.WPFCommon.Controls.FilterControl;

namespace DYMO.Rhino.PatchPanel.TemplateAdaptor
{
    /// <summary>
    /// One filter of the template picker: its header, the binding path of the template property
    /// it filters on, and the criteria offered for that property.
    /// </summary>
    public class RhinoFilter : IFilter
    {
        public RhinoFilter(string header, string propertyPath)
        {
            Header = header;
            PropertyPath = propertyPath;
        }

        public string Header { get; private set; }

        public string PropertyPath { get; private set; }

        public ICollectionView Criteria { get; set; }
    }

    /// <summary>
    /// One choice of a filter: the text shown and the property value it stands for ("*" for all
    /// values).
    /// </summary>
    public class RhinoFilterCriteria
    {
        public RhinoFilterCriteria(string displayName, string value)
        {
            DisplayName = displayName;
            Value = value;
        }

        public string DisplayName { get; private set; }

        public string Value { get; private set; }
    }
}
