/*
 * Defines the distribution panel label type and exports it as an ILabelType. The constructor fills
 * in its fixed settings. DefaultNumberOfColumns prefers a saved template default and falls back to
 * a fresh editor state's connector count. Both validation entry points route to one check that
 * requires the data table's column count to equal the editor state's connector count, and the
 * job-data flag only changes which message is reported.
 */
using System;
using System.Windows.Media.Imaging;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Enums;
using DYMO.WPFCommon.DataSerialization;
using DYMO.CrossPlatform.Services;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Misc;
using DYMO.Rhino.Common.EditorBaseClasses;
using System.Data;
using DYMO.Rhino.DistributionPanel.Resources.LocalizationResources;

namespace DYMO.Rhino.DistributionPanel
{
    [DYMOExport(typeof(ILabelType))]
    public class DistPanelLabelType : BaseLabelType<DistPanelEditorState>
    {
        /// <summary>
        /// Every property set here is fixed per instance, so all instances describe the same label
        /// type.
        /// </summary>
        public DistPanelLabelType() : base()
        {
            MetadataName = "Distribution Panel";
            DisplayName = DistPanelLoc.DistPanel;
            LabelLayout = ELabelLayoutType.DistributionPanel;
            Editor = "DistributionPanelEditor";
            FileExtension = ".DistJob";
            LabelFactory = new DistPanelLabelFactory();
            DefaultDataSerializationDirection = ESerializationDirection.SourceAndTargetToSave;
            this.TemplateType = ETemplateType.EditorState;
            this.DataRecallType = DataRecallLauout.Grid;
            this.EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.DistributionPanel;component/Resources/Images/distribution-panel.png"));
            this.GroupType = ELabelTypeGroup.Panels;
            this.ToolBoxItemList = ToolBoxItems.None;
            this.IsAutoLayout = true;
            this.SupportsAutomapping = true;
        }

        public override string DefaultColumnName
        {
            get
            {
                return DistPanelLoc.DefaultColumnName;
            }
        }

        public override int DefaultNumberOfColumns
        {
            get
            {
                // Falls back to the built-in default count of 24 when no saved default exists.
                var defaultEditorState = new DistPanelEditorState();
                // The fresh state's connector count is the value returned whenever the
                // saved-default lookup below throws ArgumentException.
                int returnValue = defaultEditorState.NumberOfConnectors;

                try
                {
                    // Only ArgumentException is caught, so the default count is used when no saved
                    // "NumberOfConnectors" value can be read, and any other exception from this
                    // lookup propagates to the caller.
                    returnValue = TemplateService.SaveAsDefaultItem.GetValue<int>("NumberOfConnectors");
                }
                catch (ArgumentException)
                {
                }

                return returnValue;
            }
        }

        public override DataValidationResult ValidateDataTable(DataTable dataTable, EditorState editorState)
        {
            // The explicit cast throws InvalidCastException if the state passed in is not a
            // DistPanelEditorState.
            return ValidateDataInternal(dataTable, false, (DistPanelEditorState)editorState);
        }

        public override DataValidationResult ValidateJobDataTable(DataTable dataTable, EditorState editorState)
        {
            // Passing true makes both mismatch cases report the shared job-data message instead of
            // the separate too-few and too-many messages.
            return ValidateDataInternal(dataTable, true, (DistPanelEditorState)editorState);
        }

        private DataValidationResult ValidateDataInternal(DataTable dataTable, bool isJobData, DistPanelEditorState editorState)
        {
            // The caption doubles as the failure flag, since it stays null only when the counts
            // match.
            string tooFewColumns_Caption = null;
            string tooFewColumns_Message = null;

            // The column count must equal the connector count exactly; both fewer and more columns
            // are reported.
            if (dataTable.Columns.Count < editorState.NumberOfConnectors)
            {
                tooFewColumns_Caption = DistPanelLoc.TooFewColumns_Caption;
                // Job data gets one shared mismatch message whichever way the count differs.
                tooFewColumns_Message = isJobData ? DistPanelLoc.NonMatchingColumns_JobData : DistPanelLoc.TooFewColumns_Message;
            }
            else if (dataTable.Columns.Count > editorState.NumberOfConnectors)
            {
                tooFewColumns_Caption = DistPanelLoc.TooFewColumns_Caption;
                tooFewColumns_Message = isJobData ? DistPanelLoc.NonMatchingColumns_JobData : DistPanelLoc.TooManyColumns_Message;
            }

            // With no caption set the counts match and the default result is returned.
            if (String.IsNullOrEmpty(tooFewColumns_Caption))
            {
                return DataValidationResult.Default;
            }

            // For example, 10 columns against 12 connectors gives a failed result with the too-few
            // message, or the shared mismatch message for job data.
            return new DataValidationResult(false, tooFewColumns_Caption, tooFewColumns_Message, false, false);
        }
    }
}
