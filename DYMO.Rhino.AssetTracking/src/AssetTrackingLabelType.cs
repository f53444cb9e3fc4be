/*
 * Describes the asset tracking label type to the host: file extensions, editor name, icon, layout
 * and label factory. Each Create call picks a die-cut or continuous factory from the current SKU
 * before it builds the label. The left filter panel and the right template list are created lazily
 * and share one template view model. That view model's adapter is filled from the template service
 * and the related consumable.
 */
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.AssetTracking.Resources.LocalizationResources;
using DYMO.Rhino.AssetTracking.Templates;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.Common.Templates;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DYMO.Rhino.AssetTracking
{
    [DYMOExport(typeof(ILabelType), false)]
    public class AssetTrackingLabelType : BaseLabelType<AssetTrackingEditorState>
    {
        private AssetTemplateViewModel _vm;
        private ITemplateAdapter _templateAdapterProperty;
        private UserControl _leftControlProperty;
        private UserControl _rightControlProperty;

        public AssetTrackingLabelType()
        {
            MetadataName = "Asset Tracking";
            DisplayName = AssetTrackingLoc.AssetTracking;
            LabelLayout = DYMO.Common.ELabelLayoutType.Rhino | DYMO.Common.ELabelLayoutType.LabelFlowDocument;
            Editor = "AssetTrackingEditor";
            FileExtension = ".ATJob";
            TemplateExtension = ".ATTemplate";
            LabelFactory = new ObjectLayoutLabelFactory();
            DefaultDataSerializationDirection = DYMO.WPFCommon.DataSerialization.ESerializationDirection.ManyLabelToSingleSeries;
            TemplateType = ETemplateType.Layout;
            DataRecallType = DYMO.Common.DataRecallLauout.MultiSeries;
            EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.AssetTracking;component/Resources/Images/asset-tracking.png"));
            GroupType = ELabelTypeGroup.Management;
            ToolBoxPosition.Add(44);
            ToolBoxPosition.Add(246);
            ExcludedSKUs.Add("DieCut12x12mm");
        }

        public override string ErrorMessage
        {
            get
            {
                // A message is returned only when the template service reports no templates for
                // this label type; otherwise the result is null.
                if (TemplateService.AreTemplatesAvailable(this) == false)
                {
                    return AssetTrackingLoc.NoTemplates;
                }
                return null;
            }
        }
        /// <summary>
        /// Die-cut SKUs get a fixed length factory and any other SKU gets the object layout
        /// factory; the choice replaces LabelFactory for later creates.
        /// </summary>
        public void SetCurrentLabelFactory(bool isDieCut)
        {
              ILabelFactory m_labelFactory;
            if (isDieCut == false)
            {
                m_labelFactory = new ObjectLayoutLabelFactory();
            }
            else
            {
                m_labelFactory = new FixedLengthLabelFactory();
            }
            LabelFactory = m_labelFactory;
        }
        public override DYMO.DLS.Runtime.Label Create()
        {
            // The factory is chosen on every call, so a SKU change since the last label is
            // honoured.
            SetCurrentLabelFactory(CurrentSKU.IsDieCut);
            return base.Create();
        }

        public override ITemplateAdapter TemplateAdapter
        {
            get
            {
                // This adapter is built without a template pack; SetTemplateViewModel later
                // replaces the field with a populated one.
                if (_templateAdapterProperty == null)
                {
                    _templateAdapterProperty = new AssetTemplateAdapter();
                }
                return _templateAdapterProperty;
            }
        }

        public override UserControl leftControl
        {
            get
            {
                // The control is rebuilt on every get while either control is still missing; once
                // both exist, the cached one is returned.
                if (_leftControlProperty == null || _rightControlProperty == null)
                {
                    if (_vm == null)
                        SetTemplateViewModel();

                    _leftControlProperty = new FilterControl() { DataContext = _vm };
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
                if (_rightControlProperty == null)
                {
                    if (_vm == null)
                        SetTemplateViewModel();

                    _rightControlProperty = new DisplayTemplate(EditorIcon);
                    // Turning the more filter on clears every width flag and the die-cut flag on
                    // the adapter. As a result, only templates that support continuous media pass
                    // until the user picks otherwise.
                    _vm.TemplateData.IscheckMoreFilter = true;
                    _rightControlProperty.DataContext = _vm;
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
            // Compatibility checking is switched off here, so the adapter's filter drops
            // durable-only templates instead of testing each template against the current
            // cassette.
            _templateAdapterProperty = new AssetTemplateAdapter(TemplateService.GetTemplates(this), ConsumableService.RelatedDZSKU, false);
            _vm = new AssetTemplateViewModel(TemplateAdapter, ConsumableService.RelatedDZSKU, null, ConsumableService.RelatedDZSKU.HighlightBrush);
        }
    }
}
