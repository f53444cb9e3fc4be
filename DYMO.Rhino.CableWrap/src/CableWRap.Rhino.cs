/*
 * Describes the cable wrap label kind to the host. The constructor sets its names, editor, layout
 * and mapping flags, file extension, icon, group, template and data recall options, and hands
 * label building to a CableWrapLabelFactory. Both validation entry points share one check that
 * accepts data with at most one column.
 */
using System;
using System.Data;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.Common.Misc;
using DYMO.Rhino.CableWrap.Resources.LocalizationResources;
using DYMO.WPFCommon.DataSerialization;

namespace DYMO.Rhino.CableWrap
{
   /// <summary>
   /// Cable Wrap label object
   /// </summary>
   [DYMOExport(typeof(ILabelType))]
   public class CableWrapLabelType : BaseLabelType<CableWrapEditorState>
   {
      #region Constructor
      /// <summary>
      /// Initializes a new instance of the <see cref="CableWrapLabelType"/> class.
      /// </summary>
      public CableWrapLabelType()
      {
         MetadataName = "Cable Wrap";
         DisplayName = CableWrapResources.LabelType;
         LabelLayout = ELabelLayoutType.CableWrap;
         Editor = "CableWrapEditor";

         IsAutoLayout = true;
         SupportsAutomapping = true;

         FileExtension = ".WrapJob";

         LabelFactory = new CableWrapLabelFactory();  //previously UpdateCableWrapLabel
         ToolBoxItemList = ToolBoxItems.None;   //no ToolBox Items supported

         EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.CableWrap;component/Resources/Images/cable-wrap.png"));
         GroupType = ELabelTypeGroup.Wraps;

         TemplateType = ETemplateType.EditorState;
         // The flags combine, so recalled data may be laid out either as a list or as single-line
         // text.
         DataRecallType = DataRecallLauout.List | DataRecallLauout.SingleLineText;

         DefaultDataSerializationDirection = ESerializationDirection.Horizontally;
      }
      #endregion

      #region Methods
      
      /// <summary>
      /// Check if data table is valid against the label type must have properties
      /// </summary>
      /// <param name="dataTable"></param>
      /// <param name="editorState"></param>
      /// <returns></returns>
      public override DataValidationResult ValidateDataTable(DataTable dataTable, EditorState editorState)
      {
         // Non-job data passes false, so too many columns gets the too-many-columns message.
         return ValidateDataInternal(dataTable, false);
      }

      public override DataValidationResult ValidateJobDataTable(DataTable dataTable, EditorState editorState)
      {
         // Job data passes true, so extra columns get the non-matching-columns wording instead.
         return ValidateDataInternal(dataTable, true);
      }

      /// <summary>
      /// Only the column count is checked. Zero or one column returns DataValidationResult.Default.
      /// Two or more build a result with false as its first argument, the warning title and the
      /// details chosen by isJobData. For example, a three-column job table gets the
      /// NonMatchingColumns_JobData text.
      /// </summary>
      private static DataValidationResult ValidateDataInternal(DataTable dataTable, bool isJobData)
      {
         string warningTitle = null;
         string warningDetails = null;

         if (dataTable.Columns.Count > 1)
         {
            warningTitle = CableWrapResources.Warning;
            warningDetails = isJobData ?
               CableWrapResources.NonMatchingColumns_JobData :
               CableWrapResources.TooManyColumns_Message;
         }

         // A title is set only when the column check fails, so an empty title means the data
         // passed.
         return string.IsNullOrEmpty(warningTitle) ? DataValidationResult.Default :
            new DataValidationResult(false, warningTitle, warningDetails, false, false);
      }
      #endregion

   }
}
