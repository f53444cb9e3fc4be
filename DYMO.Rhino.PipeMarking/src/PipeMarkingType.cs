/*
 * Defines the pipe marking label type and registers it as an ILabelType export. The constructor
 * sets the type's metadata, such as editor key, file extension, layout, label factory, icon and
 * safety grouping, and enables multi-label support. AllLabels reads EditorState on every call, so
 * the configuration current at that moment picks the label order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DLSRuntime = DYMO.DLS.Runtime;
using DYMO.Rhino.PipeMarking.Resources.LocalizationResources;

namespace DYMO.Rhino.PipeMarking
{
    /// <summary>
    /// Pipe marking label type; it is not offered on the two printers excluded below.
    /// </summary>
    [DYMOExport(typeof(ILabelType), false)]
    public class PipeMarkingType : BaseLabelType<PipeMarkingEditorState>
    {
        public PipeMarkingType():base()
        {
            MetadataName = "Pipe Marking";
            DisplayName = PipMarkingLoc.LabelType;
            LabelLayout = ELabelLayoutType.HazmatLabels;
            // This key matches the LabelEditorExport name on PipeMarkingViewModel, which ties this
            // type to that editor.
            Editor = "PipeMarkingEditor";
            FileExtension = ".PMJob";
            ToolBoxItemList = ToolBoxItems.None;
            IsAutoLayout = true;
            TemplateType = ETemplateType.None;
            LabelFactory = new PipeMarkingLabelFactory();
            SupportsDataGrid = false;
            EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/pipe-marking.png"));
            GroupType = ELabelTypeGroup.Safety;
            DataRecallType = DataRecallLauout.Single;
            // Auto-mapping is off here and PipeMarkingViewModel.Initialize turns it off again.
            SupportsAutomapping = false;
            // With this enabled, the AllLabels override below chooses the order whenever a
            // configuration reports IsMultiLabel.
            SupportsMultiLabel = true;
            ExcludedPrinters.Add("RHINO 6000");
            ExcludedPrinters.Add("DYMO XTL 300");            
        }

        /// <summary>
        /// Multi-label configurations decide the label order themselves; others use the default
        /// list.
        /// </summary>
        public override List<DLSRuntime.Label> AllLabels(DLSRuntime.Label label)
        {
            return !EditorState.CurrentLabelConfiguration.IsMultiLabel ? 
                base.AllLabels(label) : EditorState.CurrentLabelConfiguration.AllLabelsInOrder(label);
        }
    }
}
