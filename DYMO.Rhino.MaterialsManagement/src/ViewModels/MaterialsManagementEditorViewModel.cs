/*
 * Editor view model registered under the same editor name the label type and editor state use.
 * Initialize merges the editor view and template view resource dictionaries into the application
 * resources before base initialization runs. Property changes from the model and the editor state
 * are re-raised as this view model's own notifications, so its bindings refresh. The template
 * selector gets a fresh template view model, and its selection is routed to OnTemplateChanged.
 */
using System;
using System.ComponentModel;
using DYMO.Rhino.Common.Templates;
using System.Windows;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.MaterialsManagement.Models;
using DYMO.Rhino.MaterialsManagement.Templates;

namespace DYMO.Rhino.MaterialsManagement.ViewModels
{
    [LabelEditorExport("MaterialsManagementEditor", ELabelLayoutType.ObjectLayout)]
    public class MaterialsManagementEditorViewModel : TemplateObjectLayoutEditorViewModel<MaterialsManagementEditorState, MaterialsManagementEditorModel>
    {

        public override void Initialize()
        {
            // The model is initialized first, and the resources are merged before base.Initialize
            // runs.
            InitializeModel();
            ResourceDictionary dictionary = new ResourceDictionary();
            ResourceDictionary dictionary1 = new ResourceDictionary();
            dictionary.Source = new Uri("/DYMO.Rhino.MaterialsManagement;component/Views/MaterialsManagementEditorView.xaml", UriKind.Relative);
            dictionary1.Source = new Uri("/DYMO.Rhino.MaterialsManagement;component/Templates/MaterialsManagementTemplateView.xaml", UriKind.Relative);
            // Each call to Initialize appends two more dictionaries to the application's merged
            // dictionaries.
            Application.Current.Resources.MergedDictionaries.Add(dictionary);
            Application.Current.Resources.MergedDictionaries.Add(dictionary1);
            base.Initialize();
        }

        protected override void SubscribeToEvents()
        {
            // This assumes _model and EditorState are already set, while UnsubscribeToEvents
            // checks both for null.
            base.SubscribeToEvents();
            _model.PropertyChanged += _model_PropertyChanged;
            EditorState.PropertyChanged += EditorState_PropertyChanged;
        }

        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();
            if (_model != null)
            {
                _model.PropertyChanged -= _model_PropertyChanged;
            }
            if (EditorState != null)
            {
                EditorState.PropertyChanged -= EditorState_PropertyChanged;
            }

        }

        private void EditorState_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only ShowOutline is forwarded, so changes made to the state elsewhere reach bindings
            // on this view model.
            if (args.PropertyName == "ShowOutline")
                OnPropertyChanged("ShowOutline");
        }

        private void _model_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // A new current label changes what LabelHelper reports, so the properties that
                // depend on it are raised along with the label and printable area.
                case "CurrentLabel":
                    OnPropertyChanged("CanChangeLength");
                    OnPropertyChanged("CanHaveSymmetericLabel");
                    OnPropertyChanged("CurrentLabel");
                    OnPropertyChanged("PrintableArea");
                    break;

                case "CurrentDropType":
                    OnPropertyChanged("CurrentDropType");
                    break;
            }
        }

        public bool ShowOutline
        {
            get
            {
                return EditorState.ShowOutline;
            }
            set
            {
                // If the state also raises ShowOutline, EditorState_PropertyChanged re-raises it,
                // so listeners may see the notification twice.
                EditorState.ShowOutline = value;
                OnPropertyChanged("ShowOutline");
            }
        }

        public bool CanChangeLength
        {
            get
            {
                return LabelHelper.CanChangeLength;
            }
        }

        public bool CanHaveSymmetericLabel
        {
            get
            {
                return LabelHelper.CanHaveSymmetericLabel;
            }
        }

        protected override object GetTemplateSelectorContent()
        {
            // Builds a new view model on each call. It passes true as the adapter's third argument
            // and EditorState.TemplateID as the template to select.
            MaterialsManagementTemplateViewModel result = new MaterialsManagementTemplateViewModel(new MaterialsManagementTemplateAdapter(AvailableTemplates, _model.ConsumableService.RelatedDZSKU, true), _model.ConsumableService.RelatedDZSKU, EditorState.TemplateID, HighlightBrush);
            result.SelectedAssetTrackingTemplateChanged += vm_SelectedMaterialsManagementTrackingTemplateChanged;
            return result;
        }

        void vm_SelectedMaterialsManagementTrackingTemplateChanged(MaterialsManagementTemplate newTemplate)
        {
            // Hands the chosen template to the base class's template change handling.
            OnTemplateChanged(newTemplate);
        }
    }
}
