/*
 * Editor view model exported under "QuickLabelEditor" for auto layout with auto length, matching
 * the editor name set in QuickLabelType. Initialize builds the model first. It then loads the
 * editor's XAML resource dictionary and merges it into the application-wide resources, which needs
 * Application.Current to exist.
 */
using DYMO.Common;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.WPFCommon.DataSourceClasses;
using System.Linq;
using Application = System.Windows.Application;
using System;
using System.Windows;

namespace DYMO.Rhino.QuickLabel.ViewModels
{
    [LabelEditorExport("QuickLabelEditor", ELabelLayoutType.AutoLayoutWithAutoLength)]
    public class QuickLabelEditorViewModel : BaseLabelEditorViewModel<QuickLabelEditorState, Models.QuickLabelEditorModel>, ILabelEditor
    {
        public void Initialize()
        {
            InitializeModel();
            var resourceDictionary = new ResourceDictionary { Source = new Uri("/DYMO.Rhino.QuickLabel;component/Views/QuickLabelEditorView.xaml", UriKind.Relative) };//We can work with resources from here now
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
        }
    }
}
