namespace DYMO.Rhino.ArcFlash
{
    using DYMO.CrossPlatform.Common.ServiceLocator;
    using DYMO.Rhino.ArcFlash.Resources.LocalizationResources;
    using DYMO.Rhino.ArcFlash.Templates;
    using DYMO.Common;
    using DYMO.Rhino.Common;
    using DYMO.Rhino.Common.Interfaces;
    using DYMO.Rhino.Common.Labels;
    using DYMO.Rhino.Common.Templates;
    using DYMO.Rhino.Common.Enums;
    using DYMO.WPFCommon.DataSerialization;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Describes Arc Flash label type
    /// </summary>
    [DYMOExport(typeof(ILabelType), false)]
    public class ArcFlashLabelType : BaseLabelType<ArcFlashEditorState>
    {


        /// <summary>
        /// Creates a new instance of <see cref="ArcFlashLabelType"/>
        /// </summary>
        public ArcFlashLabelType()
        {
            MetadataName = "Arc Flash";                                                                  // name of label type
            DisplayName = ArcFlashLoc.ArcFlash;
            LabelLayout = ELabelLayoutType.ObjectLayout;                                            // label file layout type
            Editor = "ArcFlashEditor";
            FileExtension = ".AFJob";
            TemplateExtension = ".AFTemplate";

            // Fixed-length is only the starting factory; Create replaces it on every call
            // according to the current cassette.
            LabelFactory = new FixedLengthLabelFactory();

            DefaultDataSerializationDirection = ESerializationDirection.Download;                  // default serialize direction if none is specified
            TemplateType = ETemplateType.Layout;                                                     // templates carry their labels
            DataRecallType = DataRecallLauout.Tab;                                                  // main label layout is in tab control

            EditorIcon = new BitmapImage(new System.Uri("pack://application:,,,/DYMO.Rhino.ArcFlash;component/Resources/Images/arc-flash.png"));
            GroupType = ELabelTypeGroup.Safety;
            // These SKUs and the printer below are excluded for this label type.
            this.ExcludedSKUs.Add("RTKCaution");
            this.ExcludedSKUs.Add("RTKNotice");
            // Two toolbox positions are registered, 44 and 246.
            ToolBoxPosition.Add((double)(44.0));                                                             // tab index in toolbox panel
            ToolBoxPosition.Add((double)(246.0));
            this.ExcludedPrinters.Add("DYMO XTL 300");
        }

        /// <summary>
        /// Returns error message  if label templates are not available
        /// </summary>
        public override string ErrorMessage
        {
            get
            {
                // A null message means templates exist; a non-null message is shown in place of
                // the label type.
                return TemplateService.AreTemplatesAvailable(this) ? null : ArcFlashLoc.NoTemplates;
            }
        }

        /// <summary>
        /// Set the current label layout factory based on incoming label
        /// </summary>
        /// <param name="isDieCut"></param>
        public void SetCurrentLabelFactory(bool isDieCut)
        {
            // Die-cut cassettes have a fixed length, so they get the fixed-length factory; any
            // other cassette gets the free object layout.
            if (isDieCut)
                LabelFactory = new FixedLengthLabelFactory();
            else
                LabelFactory = new ObjectLayoutLabelFactory();

        }

        #region ILabelType Implementation

        /// <summary>
        /// Creates a new Arc Flash label
        /// </summary>
        public override DYMO.DLS.Runtime.Label Create()
        {

            // The factory has to match the cassette loaded at the moment of creation, so it is
            // chosen here before the base class builds the label.
            SetCurrentLabelFactory(CurrentSKU.IsDieCut);
            return base.Create();
        }

        /// <summary>
        /// Get the template adapter for display.
        /// </summary>
        /// <returns>template pack that will be bound to the Arc Flash view.</returns>
        public override ITemplateAdapter TemplateAdapter
        {
            // Built lazily with no templates; SetTemplateViewModel replaces this field with a
            // populated adapter when the preview is first requested.
            get { return _templateAdapterProperty ?? (_templateAdapterProperty = new ArcFlashTemplateAdapter()); }
        }

        private System.Windows.Controls.UserControl _leftControlProperty;
        /// <summary>
        /// Returns the left control - the template control.
        /// </summary>
        public override System.Windows.Controls.UserControl leftControl
        {
            get { return _leftControlProperty; }
            set { _leftControlProperty = value; }
        }

        private System.Windows.Controls.UserControl _rightControlProperty;

        /// <summary>
        /// Returns the right control - the label preview.
        /// </summary>
        public override System.Windows.Controls.UserControl rightControl
        {
            get
            {
                // The preview control is built once and cached; later reads return the same
                // instance until the setter replaces it.
                if (_rightControlProperty != null)
                    return _rightControlProperty;

                // The view model is created on first use so template loading waits until the
                // preview is actually needed.
                if (_vm == null)
                    SetTemplateViewModel();

                _rightControlProperty = new DYMO.Rhino.ArcFlash.Templates.DisplayTemplate(EditorIcon)
                                            {
                                                DataContext = _vm
                                            };

                return _rightControlProperty;
            }
            set { _rightControlProperty = value; }
        }


        #endregion
        #region members
        ArcFlashTemplateViewModel _vm;
        ITemplateAdapter _templateAdapterProperty;

        private void SetTemplateViewModel()
        {

            // Compatibility checking is off, so the preview lists every arc-flash template
            // whatever cassette is loaded.
            _templateAdapterProperty = new ArcFlashTemplateAdapter(
                TemplateService.GetTemplates(this),
                ConsumableService.RelatedDZSKU
              , false); // don't check for compatibility

            // The last argument is true here, while the editor's template selector passes false.
            _vm = new ArcFlashTemplateViewModel( TemplateAdapter, null, ConsumableService.RelatedDZSKU.HighlightBrush,true)
                              {                               
                              };
            

        }
        #endregion
    }
}
