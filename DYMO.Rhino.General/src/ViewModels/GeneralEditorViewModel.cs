/*
 * Exposes the general editor's state and model to the WPF view, registered for the same layout
 * types as GeneralLabelType. Setters write through to the editor state or model and then raise
 * their own notification. Handlers on the model's and the state's PropertyChanged relay selected
 * changes, some under other names, so bindings refresh. Initialize loads the model and merges the
 * editor's XAML resources before the base initialization.
 */
using DYMO.Common;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.General.Models;
using System;
using System.ComponentModel;
using System.Windows;

namespace DYMO.Rhino.General.ViewModels
{
    [LabelEditorExport("GeneralEditor", ELabelLayoutType.CommonLabels | ELabelLayoutType.GenericLabels | ELabelLayoutType.ObjectLayout | ELabelLayoutType.WIFIQRCode)]
    public class GeneralEditorViewModel : ObjectLayoutEditorViewModel<GeneralEditorState, GeneralEditorModel>
    {
        #region properties

        public bool ShowOutline
        {
            get => EditorState.ShowOutline;
            set
            {
                EditorState.ShowOutline = value;
                OnPropertyChanged(nameof(ShowOutline));
            }
        }

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        public PaperOrientation DisplayOrientation
        {
            get => _model.DisplayOrientation;
            set
            {
                _model.DisplayOrientation = value;
                OnPropertyChanged(nameof(DisplayOrientation));
            }
        }

        /// <summary>
        /// For portrait-default cartridges the shown length is the cartridge width, whatever length
        /// is stored; otherwise it is the stored length including margins.
        /// </summary>
        public override double LabelLength
        {
            get
            {
                if (_model.ConsumableService.CurrentSKU.DefaultOrientation == PaperOrientation.Portrait)
                    return _model.ConsumableService.CurrentSKU.Dimensions.Width;
                else
                    return (double)EditorState.LabelLengthWithMargins;
            }
            // Always stores into the margin-inclusive length, whichever branch the getter takes.
            set
            {
                EditorState.LabelLengthWithMargins = value;
                OnPropertyChanged(nameof(this.LabelLength));
            }
        }

        /// <summary>
        /// Both read LabelHelper directly, so bindings to them refresh only when the model reports
        /// a CurrentLabel change.
        /// </summary>
        public bool CanChangeLength => LabelHelper.CanChangeLength;

        public bool CanHaveSymmetricLabel => LabelHelper.CanHaveSymmetericLabel;

        #endregion properties

        public override void Initialize()
        {
            InitializeModel();

            ResourceDictionary resource = new ResourceDictionary() { Source = new Uri("/DYMO.Rhino.General;component/Views/GeneralEditorView.xaml", UriKind.Relative) };
            Application.Current.Resources.MergedDictionaries.Add(resource);

            base.Initialize();
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            _model.PropertyChanged += _model_PropertyChanged;
            // Removing the handler before adding it keeps repeated subscription from attaching it
            // twice to the same state.
            EditorState.PropertyChanged -= EditorState_PropertyChanged;
            EditorState.PropertyChanged += EditorState_PropertyChanged;
        }

        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();

            // The null checks let this run when the model or state was never set.
            if (_model != null)
                _model.PropertyChanged -= _model_PropertyChanged;
            if (EditorState != null)
                EditorState.PropertyChanged -= EditorState_PropertyChanged;
        }

        /// <summary>
        /// Relays a ShowOutline change made on the state by any caller, not only by this view
        /// model's setter.
        /// </summary>
        private void EditorState_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == GeneralEditorState.SHOW_OUTLINE)
            {
                OnPropertyChanged(nameof(ShowOutline));
            }
        }

        private void _model_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(_model.CurrentDropType):
                    OnPropertyChanged("CurrentDropType");
                    break;

                // A new label can change what LabelHelper reports and the printable area, so every
                // dependent property is announced together.
                case nameof(_model.CurrentLabel):
                    OnPropertyChanged("CanChangeLength");
                    OnPropertyChanged("CanHaveSymmetricLabel");
                    OnPropertyChanged(nameof(_model.CurrentLabel));
                    OnPropertyChanged("PrintableArea");
                    break;

                case nameof(_model.DisplayOrientation):
                    OnPropertyChanged("DisplayOrientation");
                    break;
            }
        }
    }
}
