/*
 * Registers the vertical breaker label type as an ILabelType export and sets its editor name,
 * label factory, file extension, icon and data handling in the constructor. The default column
 * count comes from the breaker list saved in the default template. Both data-table validation
 * entry points share one check that the column count equals the number of breaker entries. They
 * differ only in whether the job-data message is used.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Media.Imaging;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Misc;
using DYMO.Rhino.VerticalBreaker.Resources.LocalizationResources;
using DYMO.Rhino.VerticalBreaker.ViewModels;
using DYMO.WPFCommon.DataSerialization;

namespace DYMO.Rhino.VerticalBreaker
{
    [DYMOExportAttribute(typeof(ILabelType), false)]
    public class VerticalBreakerLabelType : BaseLabelType<VerticalBreakerEditorState>
    {
        public override string DefaultColumnName
        {
            get
            {
                return VBreakerLoc.DefaultColumnName;
            }
        }

        public override int DefaultNumberOfColumns
        {
            get
            {
                // This fallback of 5 is kept when the template lookup throws ArgumentException;
                // other exceptions propagate.
                int defaultNumberOfBreakers = 5;
                try
                {
                    // Counts the '|'-separated pieces, so "a|b|c" gives 3 columns.
                    defaultNumberOfBreakers = TemplateService.SaveAsDefaultItem.GetValue<string>("BreakerListString")
                        .Split('|')
                        .Count();
                }
                catch (ArgumentException)
                {
                }
                return defaultNumberOfBreakers;
            }
        }

        public VerticalBreakerLabelType()
        {
            MetadataName = "Vertical Breaker";
            DisplayName = VBreakerLoc.LabelType;

            LabelLayout = ELabelLayoutType.Vertical;
            Editor = "VerticalBreakerEditor";
            IsAutoLayout = true;
            SupportsAutomapping = true;
            FileExtension = ".VBreakerJob";
            LabelFactory = new VerticalBreakerLabelFactory();
            TemplateType = ETemplateType.EditorState;
            ToolBoxItemList = ToolBoxItems.None;
            DataRecallType = DataRecallLauout.ByFields;
            DefaultDataSerializationDirection = ESerializationDirection.RowByRow;
            EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.VerticalBreaker;component/Resources/Images/vbreaker.png"));
            GroupType = ELabelTypeGroup.Breakers;
        }

        public override DataValidationResult ValidateDataTable(DataTable dataTable, EditorState editorState)
        {
            return ValidateDataInternal(dataTable, false, (VerticalBreakerEditorState)editorState);
        }

        public override DataValidationResult ValidateJobDataTable(DataTable dataTable, EditorState editorState)
        {
            return ValidateDataInternal(dataTable, true, (VerticalBreakerEditorState)editorState);
        }

        /// <summary>
        /// With 5 breakers, 4 columns gives the too-few caption, 6 gives the too-many caption and 5
        /// returns DataValidationResult.Default. For job data both mismatches share one message but
        /// keep their own captions.
        /// </summary>
        DataValidationResult ValidateDataInternal(DataTable dataTable, bool isJobData, VerticalBreakerEditorState editorState)
        {
            string caption = null;
            string message = null;
            
            // Compares against the number of breaker entries, not the pole-weighted count that the
            // factory uses for length.
            if (dataTable.Columns.Count < editorState.BreakerList.Count)
            {
                caption = VBreakerLoc.TooFewColumns_Caption;
                message = isJobData ? VBreakerLoc.NonMatchingColumns_JobData : VBreakerLoc.TooFewColumns_Message;
            }
            else if (dataTable.Columns.Count > editorState.BreakerList.Count)
            {
                caption = VBreakerLoc.TooManyColumns_Caption;
                message = isJobData ? VBreakerLoc.NonMatchingColumns_JobData : VBreakerLoc.TooManyColumns_Message;
            }

            return !string.IsNullOrEmpty(caption)
              ? new DataValidationResult(false, caption, message, false, false)
              : DataValidationResult.Default;
        }
    }
}
