/*
 * View model for the asset tracking editor, exported under the editor name that the label type
 * declares. Initialization builds the model, merges the editor and template resource dictionaries
 * into the application resources and then runs the base setup. Change events from the model and
 * the editor state are relayed as this view model's own notifications. The template picker gets an
 * adapter over the available templates, and its selection is forwarded to OnTemplateChanged.
 */
using DYMO.DLS.Runtime;
using DYMO.Rhino.AssetTracking.Models;
using DYMO.Rhino.AssetTracking.Templates;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.MVVM;
using System;
using System.ComponentModel;
using System.Windows;

namespace DYMO.Rhino.AssetTracking.ViewModels
{
    /// <summary>
    /// Asset Tracking editors ViewModel
    /// </summary>
    [LabelEditorExportAttribute("AssetTrackingEditor", DYMO.Common.ELabelLayoutType.Rhino | DYMO.Common.ELabelLayoutType.LabelFlowDocument)]
    public class AssetTrackingEditorViewModel : TemplateObjectLayoutEditorViewModel<AssetTrackingEditorState, AssetTrackingEditorModel>
    {
        #region Methods

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            //First create model with appropriate editor state, and set it's label serializer
            InitializeModel();

            //available templates per vendor
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            resourceDictionary.Source = new Uri("/DYMO.Rhino.AssetTracking;component/Views/AssetTrackingEditorView.xaml", UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);

            //template view and converters 
            ResourceDictionary templateResourceDictionary = new ResourceDictionary();
            templateResourceDictionary.Source = new Uri("/DYMO.Rhino.AssetTracking;component/Templates/AssetTemplateView.xaml", UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Add(templateResourceDictionary);

            // This runs after both dictionaries are merged, so their resources are already in
            // application scope during base initialization.
            base.Initialize();
        }

        /// <summary>
        /// Subscribe to events
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            // Each handler attached here has a matching removal in UnsubscribeToEvents.
            _model.PropertyChanged += new PropertyChangedEventHandler(_model_PropertyChanged);
            EditorState.PropertyChanged += new PropertyChangedEventHandler(EditorState_PropertyChanged);
        }

        /// <summary>
        /// Unsubscribe to events
        /// </summary>
        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();

            // The null checks let unsubscribing run when the model or state was never set.
            // Removing a newly created delegate works because delegates compare by target and
            // method.
            if (_model != null)
            {
                _model.PropertyChanged -= new PropertyChangedEventHandler(_model_PropertyChanged);
            }
            
            if (EditorState != null)
            {
                EditorState.PropertyChanged -= new PropertyChangedEventHandler(EditorState_PropertyChanged);
            }
        }

        private void EditorState_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // Only ShowOutline is relayed; other state changes are ignored here.
                case "ShowOutline":
                    OnPropertyChanged("ShowOutline");
                    break;
            }
        }

        /// <summary>
        /// Happens when model has been changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void _model_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "CurrentLabel":
                    {
                        // A label change re-raises these four properties so that bindings read
                        // them again.
                        OnPropertyChanged("CanChangeLength");
                        OnPropertyChanged("CanHaveSymmetericLabel");
                        OnPropertyChanged("CurrentLabel");
                        OnPropertyChanged("PrintableArea");
                    }
                    break;

                case "CurrentDropType":
                    OnPropertyChanged("CurrentDropType");
                    break;
            }
        }

        #endregion

        #region Properties

        public bool ShowOutline
        {
            get 
            {
                return this.EditorState.ShowOutline; 
            }
            set 
            {
                // The value is stored on the editor state, so it is kept with the serializable
                // state.
                this.EditorState.ShowOutline = value;
                OnPropertyChanged("ShowOutline");
            }
        }

        public bool CanChangeLength
        {
            // The value is read from LabelHelper on every get and is announced again when
            // CurrentLabel changes.
            get { return LabelHelper.CanChangeLength; }
        }
                
        public bool CanHaveSymmetericLabel
        {
            get { return LabelHelper.CanHaveSymmetericLabel; }
        }

        #endregion

        #region Templates
        protected override object GetTemplateSelectorContent()
        {
            // Unlike the adapter the label type builds, this one keeps compatibility checking on
            // by default. The current template id goes to the view model along with the highlight
            // brush.
            AssetTemplateViewModel vm = new AssetTemplateViewModel(new AssetTemplateAdapter(AvailableTemplates, _model.ConsumableService.RelatedDZSKU),
                _model.ConsumableService.RelatedDZSKU, EditorState.TemplateID, HighlightBrush);
            // Each call creates a new view model and attaches a handler to it.
            vm.SelectedAssetTrackingTemplateChanged += new SelectedAssetTemplateChangedHandler(vm_SelectedAssetTrackingTemplateChanged);
            return vm;
        }

        private void vm_SelectedAssetTrackingTemplateChanged(AssetTemplate newTemplate)
        {
            // Forwards the picked template to the base editor's template change handling.
            OnTemplateChanged(newTemplate);
        }
        #endregion
    }
}
