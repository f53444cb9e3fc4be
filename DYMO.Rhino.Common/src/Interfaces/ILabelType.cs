/*
 * Describes one kind of label: its names, file and template extensions, layout, toolbox, printable
 * area, grouping, exclusions and side controls. Callers use it to create and update runtime labels
 * and to list all labels derived from one. They also use it to convert editor state and to
 * validate data tables against an editor state.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using DYMO.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Misc;
using System.Windows.Media;
using DYMO.WPFCommon.Controls.FilterControl;
using DYMO.Rhino.Common.Templates;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.DataSerialization;
using System.Windows.Controls;
using Label = DYMO.DLS.Runtime.Label;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface ILabelType
    {
        #region Public Methods

        /// <summary>
        /// Returns the editor state that this label type works with for the given source state, and
        /// callers use the returned value.
        /// </summary>
        EditorState StateConverter(EditorState source);

        #endregion Public Methods

        #region Properties
        string MetadataName { get; set; }
        string DisplayName { get; set; }

        ELabelLayoutType LabelLayout { get; set; }
        string Editor { get; set; }

        string FileExtension { get; }

        bool IsAutoLayout { get; }

        bool SupportsAutomapping { get; }

        int DefaultNumberOfColumns { get; }

        string DefaultColumnName { get; }

        List<double> ToolBoxPosition { get; }

        ETemplateType TemplateType { get; }

        string TemplateExtension { get; }

        /// <summary>
        /// Both validators take the editor state, so a table is judged against the label being
        /// edited; one is for the plain data table and the other for a job's data table.
        /// </summary>
        DataValidationResult ValidateDataTable(DataTable dataTable, EditorState editorState);
        DataValidationResult ValidateJobDataTable(DataTable dataTable, EditorState editorState);
        ESerializationDirection DefaultDataSerializationDirection { get; }

        ToolBoxItems ToolBoxItemList { get; }

        Rect PrintableArea { get; }

        /// <summary>
        /// Create builds a new runtime label, and Update applies this type's settings to an
        /// existing one.
        /// </summary>
        Label Create();

        ILabelFactory LabelFactory { get; }

        void Update(Label label);

        /// <summary>
        /// Returns the list of labels that the given label stands for, which can hold more than one
        /// entry when SupportsMultiLabel is true.
        /// </summary>
        List<Label> AllLabels(Label label);

        bool SupportsDataGrid { get;}


        bool SupportsMultiLabel { get; }

        DataRecallLauout DataRecallType { get; }

        ImageSource EditorIcon { get; }

        ELabelTypeGroup GroupType { get; }

        int GroupID { get; }

        /// <summary>
        /// The exclusions are plain string lists of SKUs and printers that this type does not work
        /// with.
        /// </summary>
        List<string> ExcludedSKUs { get; }

        string ErrorMessage { get; }

        List<string> ExcludedPrinters { get; }

        IFilterData PatchPanelTemplateAdapter { get; }

        ITemplateAdapter TemplateAdapter { get; set; }

        /// <summary>
        /// leftControl and rightControl are WPF UserControls that can be set and replaced from
        /// outside.
        /// </summary>
        UserControl leftControl { get; set; }

        UserControl rightControl { get; set; }
        #endregion Properties
    }
}
