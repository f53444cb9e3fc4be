/*
 * Exported as an ILabelType, this class sets the Right to Know label type's metadata, file
 * extensions, editor name, toolbox position and excluded printer. Each Create picks a label
 * factory from whether the current SKU is die-cut. The right-hand template panel is built lazily:
 * its first read creates a populated template adapter and a view model from the template service
 * and the related consumable, then binds a DisplayTemplate to that view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.RightToKnow.Resources.LocalizationResources;
using DYMO.Rhino.RightToKnow.Templates;

namespace DYMO.Rhino.RightToKnow
{
    [DYMOExport(typeof(ILabelType), false)]
    public class RightToKnowLabelType : BaseLabelType<RightToKnowEditorState>
    {
        private RTKTemplateViewModel _vm;
        private ITemplateAdapter _templateAdapterProperty = null;
        private UserControl _rightControlProperty = null;

        public RightToKnowLabelType() {
            MetadataName = "Safety";
            DisplayName = RTKLoc.RTK;
            LabelLayout = DYMO.Common.ELabelLayoutType.LabelLayoutTypeObjectLayout;
            Editor = "RightToKnowEditor";
            FileExtension = ".RTKJob";
            TemplateExtension = ".RTKTemplate";
            LabelFactory = new FixedLengthLabelFactory();
            DefaultDataSerializationDirection = DYMO.WPFCommon.DataSerialization.ESerializationDirection.ObjectToLabel;
            TemplateType = ETemplateType.Layout;
            DataRecallType = DYMO.Common.DataRecallLauout.ObjectLayout;
            EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.RightToKnow;component/Resources/Images/RTK.png"));
            GroupType = ELabelTypeGroup.Safety;
            ToolBoxPosition.Add(44.0);
            ToolBoxPosition.Add(246.0);
            ExcludedPrinters.Add("DYMO XTL 300");
        }

        /// <summary>
        /// Null means no error; when the template service reports no templates for this type, the
        /// localized no-templates text is returned.
        /// </summary>
        public override string ErrorMessage => TemplateService.AreTemplatesAvailable(this) ? null : RTKLoc.NoTemplates;

        /// <summary>
        /// Die-cut consumables get the fixed-length factory and all others the object-layout
        /// factory; the constructor starts with the fixed-length one.
        /// </summary>
        public void SetCurrentLabelFactory(bool isDieCut) => LabelFactory = isDieCut ? new FixedLengthLabelFactory() : new ObjectLayoutLabelFactory();

        public override DYMO.DLS.Runtime.Label Create() {
            // The factory is chosen again on every Create, so it follows the SKU selected at that
            // moment rather than the one present at construction.
            SetCurrentLabelFactory(CurrentSKU.IsDieCut);
            return base.Create();
        }

        /// <summary>
        /// Falls back to the parameterless adapter, which builds no template view;
        /// SetTemplateViewModel overwrites this backing field with a populated adapter.
        /// </summary>
        public override ITemplateAdapter TemplateAdapter => _templateAdapterProperty ?? (_templateAdapterProperty = new RTKTemplateAdapter());

        public override UserControl leftControl { get; set; }

        public override UserControl rightControl {
            get {
                if (_rightControlProperty == null) {
                    // The view model is built only once; building it also replaces the template
                    // adapter, so the panel and TemplateAdapter share that populated adapter.
                    if (_vm == null)
                        SetTemplateViewModel();

                    _rightControlProperty = new DisplayTemplate(EditorIcon);
                    _rightControlProperty.DataContext = _vm;
                }
                return _rightControlProperty;
            }
            set => _rightControlProperty = value;
        }

        private void SetTemplateViewModel() {
            _templateAdapterProperty = new RTKTemplateAdapter(TemplateService.GetTemplates(this), ConsumableService.RelatedDZSKU, false);
            _vm = new RTKTemplateViewModel(this.TemplateAdapter, ConsumableService.RelatedDZSKU, null, ConsumableService.RelatedDZSKU.HighlightBrush, true);
        }

    }
}
