/*
 * Supplies the shared base for label types: the constructor sets default capabilities, and derived
 * types change them through protected setters. The SKU and editor-state services are looked up
 * through the service locator on first use and then cached. The current editor state is exposed as
 * the type's own state class T. Label creation, updates and the printable area are all passed to
 * the assigned LabelFactory.
 */
namespace DYMO.Rhino.Common
{
    using Microsoft.Practices.ServiceLocation;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using DYMO.Common;
    using DYMO.DLS.Runtime;
    using Label = DYMO.DLS.Runtime.Label;
    using DYMO.Rhino.Common.EditorBaseClasses;
    using DYMO.Rhino.Common.Enums;
    using DYMO.Rhino.Common.Interfaces;
    using DYMO.Rhino.Common.Interfaces.Services;
    using DYMO.Rhino.Common.Misc;
    using DYMO.Rhino.Common.Templates;
    using DYMO.WPFCommon.Controls.FilterControl;
    using DYMO.WPFCommon.DataSerialization;
    using DYMO.Rhino.Common.Resources.Localization;

    /// <summary>
    /// T needs a public parameterless constructor so StateConverter can build a fresh state of this
    /// label type's own kind.
    /// </summary>
    public abstract class BaseLabelType<T> : ILabelType
    where T : EditorState, new()
    {
        #region Fields

        /// <summary>
        /// Both service fields start null and are filled by the SKUService and EditorStateService
        /// getters on first read.
        /// </summary>
        private ISKUService _skuService;
        private IEditorStateService _stateService;
        private bool _supportsAutomapping;
        private List<string> _excludedSKUs;
        private List<string> _excludedPrinters;

        #endregion

        /// <summary>
        /// Derived constructors run after this one, so any value they assign overrides these
        /// defaults.
        /// </summary>
        public BaseLabelType()
        {
            // Default values
            TemplateType = ETemplateType.None;
            // The four object kinds are combined into one value; a derived type can override the
            // property or assign a different combination.
            ToolBoxItemList = ToolBoxItems.TextObject | ToolBoxItems.ImageObject | ToolBoxItems.BarcodeObject | ToolBoxItems.DateTimeObject;
            IsAutoLayout = false;
            SupportsAutomapping = false;
            SupportsMultiLabel = false;
            DefaultDataSerializationDirection = ESerializationDirection.TopToBottom_LeftToRight;
            SupportsDataGrid = true;
            DataRecallType = DataRecallLauout.SerialPrintCount;
            // Starts as an empty list rather than null.
            ToolBoxPosition = new List<double>();
            TemplateExtension = "";
        }
        #region Properties

        protected ISKUService SKUService
        {
            get
            {
                // The locator is queried only while the field is null; later reads return the
                // cached instance.
                if (_skuService == null)
                {
                    _skuService = ServiceLocator.Current.GetInstance<ISKUService>();
                }
                return _skuService;
            }
        }
        /// <summary>
        /// The SKU service, under the name the label types read it by.
        /// </summary>
        protected ISKUService ConsumableService
        {
            get { return SKUService; }
        }

        protected IEditorStateService EditorStateService
        {
            get
            {
                if (_stateService == null)
                {
                    _stateService = ServiceLocator.Current.GetInstance<IEditorStateService>();
                }
                return _stateService;
            }
        }

        /// <summary>
        /// Filled by composition through the Import attribute; until then it is null.
        /// </summary>
        [Import]
        protected ITemplateService TemplateService { get; set; }

        /// <summary>
        /// Builds a new T and copies the source's properties onto it, turning any EditorState into
        /// this label type's state class.
        /// </summary>
        public EditorState StateConverter(EditorState source)
        {
            var new_editorState = new T();
            source.CopyPropertiesToOther(new_editorState);
            return new_editorState;
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the service's current state is of a
        /// different type than T.
        /// </summary>
        protected T EditorState { get { return (T)EditorStateService.CurrentEditorState; } }

        protected IConsumable CurrentSKU { get { return SKUService.CurrentSKU; } }

        #endregion

        #region ILabelType implementation

        public string MetadataName { get; set; }

        public string DisplayName { get; set; }
        public ELabelLayoutType LabelLayout { get; set; }

        public string Editor { get; set; }

        public string FileExtension { get; protected set; }

        public bool IsAutoLayout { get; protected set; }

        public bool SupportsAutomapping
        {
            get { return _supportsAutomapping; }
            protected set { _supportsAutomapping = value; }
        }

        /// <summary>
        /// Default of one column; derived types override the getter.
        /// </summary>
        public virtual int DefaultNumberOfColumns
        {
            get { return 1; }
        }

        public virtual string DefaultColumnName
        {
            get { return Loc.DefaultColumnName; }
        }
        public virtual ETemplateType TemplateType { get; protected set; }

        public string TemplateExtension { get; protected set; }

        public virtual ToolBoxItems ToolBoxItemList { get; protected set; }

        public List<double> ToolBoxPosition { get; protected set; }

        public bool SupportsDataGrid { get; protected set; }

        public DataRecallLauout DataRecallType { get; protected set; }

        public ImageSource EditorIcon { get; protected set; }

        public bool SupportsMultiLabel { get; protected set; }

        public List<string> ExcludedSKUs
        {
            get
            {
                // Created on first read, so the getter never returns null and callers can add
                // entries directly.
                if (_excludedSKUs == null)
                {
                    _excludedSKUs = new List<string>();
                }
                return _excludedSKUs;
            }
        }

        public ELabelTypeGroup GroupType { get; protected set; }

        /// <summary>
        /// Exposes the group enum as its underlying integer.
        /// </summary>
        public int GroupID { get { return (int)GroupType; } }

        /// <summary>
        /// Null means there is no error message unless a derived type supplies one.
        /// </summary>
        public virtual string ErrorMessage { get { return null; } }

        public List<string> ExcludedPrinters
        {
            get
            {
                if (_excludedPrinters == null)
                {
                    _excludedPrinters = new List<string>();
                }
                return _excludedPrinters;
            }
        }


        /// <summary>
        /// Both validators accept any table by default; override them to add checks.
        /// </summary>
        public virtual DataValidationResult ValidateDataTable(DataTable dataTable, EditorState editorState)
        {
            // By default we don't do any data validation. 
            return DataValidationResult.Default;
        }

        public virtual DataValidationResult ValidateJobDataTable(DataTable table, EditorState editorState)
        {
            return DataValidationResult.Default;
        }

        public ESerializationDirection DefaultDataSerializationDirection { get; protected set; }

        public ILabelFactory LabelFactory { get; set; }

        /// <summary>
        /// Create, Update and PrintableArea all go through LabelFactory, so it must be assigned
        /// before any of them is used.
        /// </summary>
        public virtual Label Create()
        {
            return LabelFactory.Create();
        }

        public virtual void Update(Label label)
        {
            LabelFactory.Update(label);
        }

        public Rect PrintableArea { get { return LabelFactory.PrintableArea; } }

        /// <summary>
        /// By default a label type holds one label, so the result is a one-item list containing the
        /// given label.
        /// </summary>
        public virtual List<Label> AllLabels(Label label)
        {
            return new List<Label> { label };
        }

        public IFilterData PatchPanelTemplateAdapter { get; protected set; }

        public virtual ITemplateAdapter TemplateAdapter { get; set; }

        public virtual UserControl leftControl { get; set; }

        public virtual UserControl rightControl { get; set; }
        #endregion
    }
}
