/*
 * View model for the Right to Know editor, exported under the same editor name that the label type
 * and editor state use. Initialize builds the model, merges the editor and template view resource
 * dictionaries into the application, then runs the base initialization. Model and editor-state
 * changes are re-raised as notifications for the bound properties. The template selector is an RTK
 * template view model whose selection changes go to OnTemplateChanged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.RightToKnow.Models;
using DYMO.Rhino.RightToKnow.Templates;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.RightToKnow.ViewModels
{
    [LabelEditorExport("RightToKnowEditor", ELabelLayoutType.LabelLayoutTypeObjectLayout)]
    public class RightToKnowEditorViewModel : TemplateObjectLayoutEditorViewModel<RightToKnowEditorState, RightToKnowEditorModel>
    {
        public override void Initialize() {
            InitializeModel();
            ResourceDictionary resourceDict = new ResourceDictionary()
            {
                Source = new Uri(
                    "/DYMO.Rhino.RightToKnow;component/Views/RightToKnowEditorView.xaml",
                    UriKind.Relative)
            };
            // Merged into application-wide resources, so the keys they define are visible outside
            // this editor too.
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(resourceDict);

            ResourceDictionary resourceDict2 = new ResourceDictionary()
            {
                Source = new Uri(
                    "/DYMO.Rhino.RightToKnow;component/Templates/RTKTemplateView.xaml",
                    UriKind.Relative)
            };
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(resourceDict2);

            base.Initialize();
        }

        protected override void SubscribeToEvents() {
            base.SubscribeToEvents();
            _model.PropertyChanged += _model_PropertyChanged;
            EditorState.PropertyChanged += EditorState_PropertyChanged;
        }

        protected override void UnsubscribeToEvents() {
            base.UnsubscribeToEvents();

            // The null checks allow unsubscribing before the model or state exist;
            // SubscribeToEvents assumes both are present.
            if (_model != null)
                _model.PropertyChanged -= _model_PropertyChanged;

            if (EditorState != null)
                EditorState.PropertyChanged -= EditorState_PropertyChanged;
        }

        private void EditorState_PropertyChanged(object sender, PropertyChangedEventArgs args) {
            if (args.PropertyName == "ShowOutline") {
                OnPropertyChanged("ShowOutline");
            }
        }

        private void _model_PropertyChanged(object sender, PropertyChangedEventArgs args) {

            switch (args.PropertyName)
            {
                case "CurrentLabel":
                    // A label change re-announces the length and symmetry flags and the printable
                    // area along with the label, so bindings read them again.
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

        /// <summary>
        /// Stored on the editor state; if the state raises its own change,
        /// EditorState_PropertyChanged announces ShowOutline a second time.
        /// </summary>
        public bool ShowOutline {
            get {
                return EditorState.ShowOutline;
            }
            set {
                EditorState.ShowOutline = value;
                OnPropertyChanged("ShowOutline");
            }
        }

        /// <summary>
        /// Both read LabelHelper rather than the model and have no setters, so bindings refresh
        /// them only through the CurrentLabel notification.
        /// </summary>
        public bool CanChangeLength => LabelHelper.CanChangeLength;

        public bool CanHaveSymmetericLabel => LabelHelper.CanHaveSymmetericLabel;

        protected override object GetTemplateSelectorContent() {
            // Unlike the label type's panel, this adapter checks compatibility with the related
            // cassette, and the view model receives the current template ID and the editor's
            // highlight brush.
            RTKTemplateViewModel item = new RTKTemplateViewModel(new RTKTemplateAdapter(this.AvailableTemplates, this._model.ConsumableService.RelatedDZSKU, true), this._model.ConsumableService.RelatedDZSKU, this.EditorState.TemplateID, this.HighlightBrush, false);
            // A template picked in the selector reaches the editor through OnTemplateChanged.
            item.SelectedRTKTrackingTemplateChanged += new SelectedRTKTemplateChangedHandler(this.vm_SelectedRTKTrackingTemplateChanged);
            return (object)item;
        }

        private void vm_SelectedRTKTrackingTemplateChanged(RTKTemplate newTemplate) {
            this.OnTemplateChanged((ITemplate)newTemplate);
        }
    }
}
