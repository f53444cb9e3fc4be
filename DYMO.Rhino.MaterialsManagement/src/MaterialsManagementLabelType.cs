/*
 * Defines the Materials Management label type and exports it as an ILabelType. The constructor
 * sets its metadata, file extensions, layout and factory, and excludes tape SKUs of three widths.
 * Create picks a label factory from the current SKU's die-cut flag before delegating to the base.
 * The left and right controls are built lazily and share one view model. That view model is built
 * from the template service and the related consumable, and building it also replaces the template
 * adapter.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.Common;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.MaterialsManagement.Resources.LocalizationResources;
using DYMO.Rhino.MaterialsManagement.Templates;
using DYMO.WPFCommon.DataSerialization;

namespace DYMO.Rhino.MaterialsManagement
{
    [DYMOExport(typeof(ILabelType), false)]
    public class MaterialsManagementLabelType : BaseLabelType<MaterialsManagementEditorState>
    {
        /// <summary>
        /// Shared DataContext of both controls, created on the first read of either one.
        /// </summary>
        private MaterialsManagementTemplateViewModel _vm;
        /// <summary>
        /// Created lazily by TemplateAdapter, but SetTemplateViewModel overwrites it with an
        /// adapter built from the available templates.
        /// </summary>
        private ITemplateAdapter _templateAdapterProperty;
        private UserControl _leftControlProperty;
        private UserControl _rightControlProperty;

        public MaterialsManagementLabelType()
        {
            MetadataName = "Materials Management";
            DisplayName = MaterialsManagementLoc.MaterialsManagement;
            LabelLayout = ELabelLayoutType.ObjectLayout;
            Editor = "MaterialsManagementEditor";
            FileExtension = ".MMJob";
            TemplateExtension = ".MMTemplate";
            LabelFactory = new ObjectLayoutLabelFactory();
            DefaultDataSerializationDirection = ESerializationDirection.Subset;
            TemplateType = ETemplateType.Layout;
            DataRecallType = DataRecallLauout.MMP;
            EditorIcon = new BitmapImage(new System.Uri("pack://application:,,,/DYMO.Rhino.MaterialsManagement;component/Resources/Images/materials-management.png"));
            GroupType = ELabelTypeGroup.Management;
            ToolBoxPosition.Add(44);
            ToolBoxPosition.Add(246);
            SetExcludedSkus();
       }

        /// <summary>
        /// Only tape-type SKUs that implement IDZConsumable are checked, because OfType drops the
        /// rest. The IDs of those that are 51, 54 or 59 mm wide are added to ExcludedSKUs.
        /// </summary>
        private void SetExcludedSkus()
        {
            foreach (var consumable in ConsumableService.AllSKUs.Where(p => p.ConsumableType == EConsumableType.Tape).OfType<IDZConsumable>())
            {
                if ((consumable.LabelWidth == ELabelWidth.Width51mm) ||
                                (consumable.LabelWidth == ELabelWidth.Width54mm) ||
                                consumable.LabelWidth == ELabelWidth.Width59mm)
                {
                    ExcludedSKUs.Add(consumable.LabelID);
                }
            }

        }

        /// <summary>
        /// Returns null when the template service has templates for this type, otherwise the
        /// localized no-templates message.
        /// </summary>
        public override string ErrorMessage
        {
            get
            {
                if (TemplateService.AreTemplatesAvailable(this))
                {
                    return null;
                }
                return MaterialsManagementLoc.NoTemplates;
                
            }
        }

        /// <summary>
        /// A die-cut SKU gets the fixed-length factory; any other gets the object-layout factory.
        /// </summary>
        public void SetCurrentLabelFactory(bool isDieCut)
        {
            LabelFactory = isDieCut ? new FixedLengthLabelFactory() as ILabelFactory : new ObjectLayoutLabelFactory() ;
        }

        /// <summary>
        /// The factory is reset on every call so it follows whichever SKU is current; CurrentSKU
        /// must be set before Create runs.
        /// </summary>
        public override DYMO.DLS.Runtime.Label Create()
        {
            SetCurrentLabelFactory(CurrentSKU.IsDieCut);
            
            return base.Create();
        }

        public override ITemplateAdapter TemplateAdapter
        {
            get
            {

                // If SetTemplateViewModel ran first, its adapter is returned here instead of a
                // default one.
                return _templateAdapterProperty ?? (_templateAdapterProperty = new MaterialsManagementTemplateAdapter());
            }
        }

        public override UserControl leftControl
        {
            get
            {
                // The left control is rebuilt while either control is null, so until rightControl
                // has been read, each read here creates a new FilterControl bound to the same _vm.
                if (_leftControlProperty == null || _rightControlProperty == null)
                {
                    if (_vm == null)
                        SetTemplateViewModel();
                    _leftControlProperty = new FilterControl {DataContext = _vm};
                }

                return _leftControlProperty;
            }
            set
            {
                _leftControlProperty = value;
            }
        }

        public override UserControl rightControl
        {
            get
            {
                // Created once and handed the editor icon, which it later attaches to drag data.
                if (_rightControlProperty == null)
                {
                    if(_vm == null)
                        SetTemplateViewModel();
                    _rightControlProperty = new DisplayTemplate(EditorIcon) {DataContext = _vm};
                }
                return _rightControlProperty;
            }
            set
            {
                _rightControlProperty = value;
            }
        }

        private void SetTemplateViewModel()
        {
            // Unlike the editor view model, this passes false as the adapter's third argument and
            // null where the editor passes its current TemplateID.
            _templateAdapterProperty = new MaterialsManagementTemplateAdapter(TemplateService.GetTemplates(this),
                ConsumableService.RelatedDZSKU, false);
            _vm = new MaterialsManagementTemplateViewModel(_templateAdapterProperty, ConsumableService.RelatedDZSKU, null, ConsumableService.RelatedDZSKU.HighlightBrush);
        }
    }
}
