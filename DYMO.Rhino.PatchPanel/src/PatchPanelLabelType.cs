/*
 * Registers the patch-panel label type through DYMOExport and configures its auto-layout multi-row
 * layout, editor name, job and template extensions, label factory, icon and template adapter. The
 * column count expected of imported data equals the port count, taken from a saved default when
 * the template service has one and otherwise from a fresh editor state. Both validation entry
 * points compare a data table's column count with the editor's port count and differ only in which
 * message text they choose. AllLabels returns the base labels when SingleLabel is set; otherwise
 * it hands the label to PatchPanelLabelSplitter, giving one label per group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Misc;
using DYMO.Rhino.PatchPanel.Resources.LocalizationResources;
using DYMO.Rhino.PatchPanel.TemplateAdaptor;
using DYMO.WPFCommon.Controls.FilterControl;
using DYMO.WPFCommon.DataSerialization;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using LLType = DYMO.Common.ELabelLayoutType;
using Label = DYMO.DLS.Runtime.Label;

namespace DYMO.Rhino.PatchPanel
{
    [DYMOExport(typeof(ILabelType))]
    public class PatchPanelLabelType : BaseLabelType<PatchPanelEditorState>
    {
        public PatchPanelLabelType()
        {
            MetadataName = "Patch Panel";
            DisplayName     = PatchPanelResources.LabelType;
            // Layout flags combined with bitwise OR.
            LabelLayout     = LLType.AutoLayout | LLType.MultiRow;
            Editor              = "PatchPanelEditor";
            IsAutoLayout    = true;

            SupportsAutomapping  = true;
            FileExtension       = ".PPJob";
            TemplateExtension   = ".PPTemplate";
            LabelFactory        = new PatchPanelLabelFactory();

            ToolBoxItemList     = ToolBoxItems.None;
            DataRecallType      = DataRecallLauout.Background;

            DefaultDataSerializationDirection   = ESerializationDirection.topToBottom;

            this.EditorIcon = new BitmapImage(new Uri(@"pack://application:,,,/DYMO.Rhino.PatchPanel;component/Resources/Images/patch-panel.png"));
            this.GroupType = ELabelTypeGroup.Panels;
            this.TemplateType = ETemplateType.EditorState;
            this.PatchPanelTemplateAdapter = new PatchPanelTemplateAdapter();
            this.SupportsMultiLabel = true;
        }

        public override string DefaultColumnName
        {
            get
            {
                return PatchPanelResources.DefaultColumnName;
            }
        }

        public override int DefaultNumberOfColumns
        {
            get
            {
                // Starts from a fresh state's port count of 24, so a failed lookup leaves that
                // value.
                var defaultState = new PatchPanelEditorState();
                int defaultPorts = defaultState.NumberOfPorts;
                try
                {
                    // An ArgumentException from this lookup falls back to the fresh default; any
                    // other exception propagates to the caller.
                    defaultPorts = TemplateService.SaveAsDefaultItem.GetValue<int>("NumberOfPorts");
                }
                catch (ArgumentException) { /* Ignore this error, default value is 24 */ }
                return defaultPorts;
            }
        }

        public override DataValidationResult ValidateDataTable(DataTable dataTable, EditorState editorState)
        {
            return ValidateDataInternal(dataTable, false, (PatchPanelEditorState)editorState);
        }

        public override DataValidationResult ValidateJobDataTable(DataTable dataTable, EditorState editorState)
        {
            return ValidateDataInternal(dataTable, true, (PatchPanelEditorState)editorState);
        }

        /// <summary>
        /// Only the column count is checked. Fewer or more columns than ports give a failed result,
        /// and an exact match returns DataValidationResult.Default. Job data uses one non-matching
        /// message for both cases.
        /// </summary>
        private DataValidationResult ValidateDataInternal(DataTable dataTable, bool isJobData, PatchPanelEditorState editorState)
        {
            string messageCaption = null;
            string messageText = null;
            
            if (dataTable.Columns.Count < editorState.NumberOfPorts)
            {
                messageCaption = PatchPanelResources.TooFewColumns_Caption;
                messageText = isJobData ? PatchPanelResources.NonMatchingColumns_JobData : PatchPanelResources.TooFewColumns_Message;
            }

            if (dataTable.Columns.Count > editorState.NumberOfPorts)
            {
                messageCaption = PatchPanelResources.TooFewColumns_Caption;
                messageText = isJobData ? PatchPanelResources.NonMatchingColumns_JobData : PatchPanelResources.TooManyColumns_Message;
            }

            return string.IsNullOrEmpty(messageCaption) ? DataValidationResult.Default : new DataValidationResult(false, messageCaption, messageText);
        }
        /// <summary>
        /// With SingleLabel off, each group becomes its own label, and the list is empty when the
        /// splitter finds no markers.
        /// </summary>
        public override System.Collections.Generic.List<Label> AllLabels(Label label)
        {
            if (EditorState.SingleLabel)
                return base.AllLabels(label);
            else
                return PatchPanelLabelSplitter.Split(label as DieCutLabel).ToList();

        }

        /// <summary>
        /// Created on first read and reused afterwards. The setter replaces the control, and
        /// setting null makes the next read build a new one from EditorIcon.
        /// </summary>
        UserControl _rightControlProperty=null;
        public override UserControl rightControl
        {
            get { return _rightControlProperty != null ? _rightControlProperty : _rightControlProperty = new DisplayTemplate(this.EditorIcon); }
            set { _rightControlProperty = value; }
        }
    }
}
