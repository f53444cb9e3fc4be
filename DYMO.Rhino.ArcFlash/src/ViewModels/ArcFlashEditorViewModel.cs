/*
 * Connects the arc flash label editor view to its model and serializable editor state. Initialize
 * sets up the model, merges the editor and template XAML resource dictionaries into the
 * application resources, and runs base initialization last. Changes raised by the model and by the
 * editor state are relayed as this view model's own PropertyChanged notifications, so controls
 * bound here re-read the values. The template selector gets a fresh ArcFlashTemplateViewModel, and
 * its template-changed event feeds OnTemplateChanged.
 */
namespace DYMO.Rhino.ArcFlash.ViewModels
{
    using System.Windows;
    using System;
    using DYMO.Rhino.ArcFlash.Models;
    using DYMO.Rhino.ArcFlash.Templates;
    using DYMO.Rhino.Common.EditorBaseClasses;
    using DYMO.Rhino.Common.MetadataHelpers;
    using DYMO.Common;
    using System.ComponentModel;
    using DYMO.Rhino.Common.Templates;
 

    /// <summary>
    /// Arc Flash ViewModel - link between model and arc flash label editor view
    /// </summary>
    [LabelEditorExport("ArcFlashEditor", ELabelLayoutType.ObjectLayout)]
    public class ArcFlashEditorViewModel : TemplateObjectLayoutEditorViewModel<ArcFlashEditorState, ArcFlashEditorModel>
    {
        #region Constructor(s)

        /// <summary>
        /// Initialize a new instance of ArcFlashEditorViewModel
        /// </summary>
        public ArcFlashEditorViewModel()
        {
        }

        #endregion
        #region IEditorViewModel Implementation

        /// <summary>
        /// Initialize editor - called after its creation
        /// </summary>
        public override void Initialize()
        {
           
            InitializeModel();
                    // initialize templates for this label control

            ResourceDictionary ArcFlashEditorView = new ResourceDictionary();
            ArcFlashEditorView.Source =
               new Uri("/DYMO.Rhino.ArcFlash;component/Views/ArcFlashEditorView.xaml",
              UriKind.Relative);
            // The dictionary is merged into application-wide resources, so the styles and
            // templates it defines resolve from any element. Each call to Initialize adds another
            // instance.
            Application.Current.Resources.MergedDictionaries.Add(ArcFlashEditorView);

            ResourceDictionary ArcFlashTemplateView = new ResourceDictionary();
            ArcFlashTemplateView.Source =
               new Uri("/DYMO.Rhino.ArcFlash;component/Templates/ArcFlashTemplateView.xaml",
              UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Add(ArcFlashTemplateView);
            
            // Base initialization runs only after the model and both resource dictionaries are in
            // place.
            base.Initialize();
        }

        /// <summary>
        /// Subscribes to events.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            // Unlike UnsubscribeToEvents, this step does not check for null, so _model and
            // EditorState must already exist when subscribing.
            _model.PropertyChanged += new PropertyChangedEventHandler(_model_PropertyChanged);
            this.EditorState.PropertyChanged += new PropertyChangedEventHandler(EditorState_PropertyChanged);
        }

        /// <summary>
        /// Unsubscribes to events.
        /// </summary>
        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();
            if (_model != null)
            {
                // Removing a newly created delegate still detaches the earlier handler, because
                // delegates compare equal by target and method.
                _model.PropertyChanged -= new PropertyChangedEventHandler(_model_PropertyChanged);
            }

            if (this.EditorState != null)
            {
                this.EditorState.PropertyChanged -= EditorState_PropertyChanged;
            }
        }

        void EditorState_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // Only ShowOutline is relayed; other editor state changes are not forwarded from
                // here.
                case("ShowOutline"):
                    OnPropertyChanged("ShowOutline");
                    break;
            }

        }

        void _model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // A new current label can change whether its length is editable, whether a
                // symmetric layout applies, and the printable area. All four bindings are
                // therefore raised again.
                case "CurrentLabel":
                    OnPropertyChanged("CanChangeLength");
                    OnPropertyChanged("CanHaveSymmetericLabel");
                    OnPropertyChanged("CurrentLabel");
                    OnPropertyChanged("PrintableArea");
                    break;
                // The drop type is passed through under the same name so bindings on this view
                // model refresh.
                case "CurrentDropType":
                    OnPropertyChanged("CurrentDropType");
                    break;
            }
        }



        #endregion

        #region Bindable Properties
        /// <summary>
        /// Show Outline property.
        /// </summary>
        public bool ShowOutline
        {
            get
            {
                // The value lives in the editor state rather than in the view model, so it travels
                // with the state when that state is copied or cloned.
                return EditorState.ShowOutline;
            }
            set
            {
                EditorState.ShowOutline = value;
                OnPropertyChanged("ShowOutline");
            }
        }

        /// <summary>
        /// Keeps the length of the label constant
        /// </summary>
        public bool CanChangeLength
        {
            get
            {
                // The value is computed by LabelHelper, and views are told to re-read it through
                // the CurrentLabel relay above.
                return LabelHelper.CanChangeLength;
            }
        }

        /// <summary>
        /// Can apply symmetric alignment
        /// </summary>
        public bool CanHaveSymmetericLabel
        {
            get
            {
                // Also re-read by views whenever the model reports a new CurrentLabel.
                return LabelHelper.CanHaveSymmetericLabel;
            }
        }



        #endregion


        protected override object GetTemplateSelectorContent()
        {

            // The adapter is built with compatibility checking left on, so the selector lists only
            // templates compatible with the model's related cassette. The saved TemplateID from
            // the editor state is passed in alongside.
            ArcFlashTemplateViewModel viewModel = new ArcFlashTemplateViewModel(
                new ArcFlashTemplateAdapter(AvailableTemplates, _model.ConsumableService.RelatedDZSKU)
                , EditorState.TemplateID, HighlightBrush, false)
            {
            };

            // Each call creates a new selector view model and subscribes to it, so every returned
            // selector reports its choice back here.
            viewModel.SelectedArcFlashTrackingTemplateChanged += new SelectedArcFlashTemplateChangedHandler(vm_SelectedArcFlashTrackingTemplateChanged);

            return viewModel;
        }

        void vm_SelectedArcFlashTrackingTemplateChanged(ArcFlashTemplate newTemplate)
        {
            // The chosen template is handed to the base editor's template change handling.
            OnTemplateChanged(newTemplate);
        }
    }
}
