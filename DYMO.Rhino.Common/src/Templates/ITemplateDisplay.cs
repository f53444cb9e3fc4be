using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// A template plug-in's gallery control: its list, the templates selected in it, and a way to
    /// clear that selection.
    /// </summary>
    public interface ITemplateDisplay
    {
        ListView _TemplateListView { get; }

        ObservableCollection<LabelTemplate> SelectedTemplates { get; }

        void CleanSelections();
    }
}
