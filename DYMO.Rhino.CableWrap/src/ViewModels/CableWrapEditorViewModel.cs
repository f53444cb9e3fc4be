/*
 * Exposes the cable-wrap editor state to a WPF view as bindable properties. Setters write through
 * to EditorState and raise change notifications. Changes to the editor state that arrive from the
 * shared event aggregator re-raise notifications for the cable and repeat properties, and a
 * CurrentLabel change on the model is surfaced as PrintableArea. Initialize sets up the base and
 * the model, sets the repeat caption, and merges the view's XAML resource dictionary into the
 * application resources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.CableWrap.Models;
using DYMO.WPFCommon.HelperClasses;
using DYMO.Rhino.CableWrap.Resources.LocalizationResources;

namespace DYMO.Rhino.CableWrap.ViewModels
{
    [LabelEditorExport("CableWrapEditor", ELabelLayoutType.VerticalStrip)]
    public class CableWrapEditorViewModel : AutoLayoutEditorViewModel<CableWrapEditorState, CableWrapEditorModel>
    {
        /// <summary>
        /// Caption shown in place of the repeat number while repeats are automatic.
        /// </summary>
        private static readonly string AutoText = CableWrapResources.Auto;
        /// <summary>
        /// Choices offered when the current printer requires locking; PredefinedTextRepeats picks
        /// between this list and the next one.
        /// </summary>
        private static readonly int[] PredefinedTextRepeatsForRhino = { 1, 2, 3, 4 };
        private static readonly int[] PredefinedTextRepeatsForOthers = { 1, 2, 4, 6, 8, 12, 16, 20 };

        /// <summary>
        /// Ticket for the editor-state subscription; UnsubscribeToEvents only uses it when it is
        /// non-null.
        /// </summary>
        private object _editorStatePropertyChangedEventTicket;
        /// <summary>
        /// Holds AutoText while repeats are automatic and null otherwise.
        /// </summary>
        private string _repeatNumberForceText;

        #region Ctor

        /// <summary>
        /// The caption is set after the base and the model are initialized, so it reflects the auto
        /// flag in the loaded editor state.
        /// </summary>
        public override void Initialize()
        {
            // label and editor initialization
            base.Initialize();
            InitializeModel();

            // update repeat number values
            UpdateRepeatNumberForceText();

            // add cablewrap editor local resources
            ResourceDictionary loc = new ResourceDictionary();
            // Relative pack URI naming a XAML file inside this assembly's component resources.
            loc.Source = new Uri("/DYMO.Rhino.CableWrap;component/Views/CableWrapEditorView.xaml", UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Add(loc);
        }
        #endregion

        #region EditorState event

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            _model.PropertyChanged += _model_PropertyChanged;

            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(this.HandleEditorStatePropertyChanged);
        }

        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();

            if (_model != null)
            {
                _model.PropertyChanged -= _model_PropertyChanged;
            }

            if (_editorStatePropertyChangedEventTicket != null)
            {
                EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// When the model replaces or refreshes CurrentLabel, the view is told to re-read
        /// PrintableArea.
        /// </summary>
        private void _model_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "CurrentLabel")
            {
                OnPropertyChanged("PrintableArea");
            }
        }

        /// <summary>
        /// CableDiameter, CableType and TextRepeats match property names on this class, so
        /// re-raising the same name refreshes their bindings. A change to the auto flag also
        /// refreshes the caption. Every other property is ignored.
        /// </summary>
        private void HandleEditorStatePropertyChanged(EditorStateChanges changes)
        {
            if (changes.ChangedProperties.Count == 0)
            {
                return;
            }

            foreach (var property in changes.ChangedProperties)
            {
                switch (property)
                {
                    case "CableDiameter":
                    case "CableType":
                    case "TextRepeats":
                        OnPropertyChanged(property);
                        break;
                    case "IsTextRepeatsAutoValue":
                        OnIsTextRepeatsAutoValueChanged();
                        break;
                }
            }
        }
        #endregion

        #region bindable properties

        public double CableDiameter
        {
            get { return EditorState.CableDiameter; }
            // Clears skipComparison and raises PrintableArea as well as CableDiameter.
            set
            {
                EditorState.CableDiameter = value;
                EditorState.skipComparison = false;

                OnPropertyChanged("CableDiameter");
                OnPropertyChanged("PrintableArea");
            }
        }

        /// <summary>
        /// The diameter is editable only when the cable type is Custom.
        /// </summary>
        public bool CanChangeDiameter => CableType.Equals(ECableSize.Custom);

        public ECableSize CableType
        {
            get { return EditorState.CableType; }
            // skipComparison is set to true only on a direct switch between Small and
            // LargeUpToOneInch. For example, Small to LargeUpToOneInch sets it, while Small to
            // Custom leaves it unchanged. CanChangeDiameter is re-raised because it depends on the
            // type.
            set
            {
                if ((value == ECableSize.Small && CableType == ECableSize.LargeUpToOneInch) ||
                    (value == ECableSize.LargeUpToOneInch && CableType == ECableSize.Small))
                {
                    EditorState.skipComparison = true;
                }

                EditorState.CableType = value;
                OnPropertyChanged("CableType");
                OnPropertyChanged("CanChangeDiameter");
            }
        }

        public List<CableTypeWrapper> CableTypes => _model.CableTypes;

        public bool IsTextRepeatsAutoValue
        {
            get { return EditorState.IsTextRepeatsAutoValue; }
            set
            {
                EditorState.IsTextRepeatsAutoValue = value;
                OnIsTextRepeatsAutoValueChanged();
            }
        }

        private void OnIsTextRepeatsAutoValueChanged()
        {
            OnPropertyChanged(() => IsTextRepeatsAutoValue);
            UpdateRepeatNumberForceText();
        }

        public int TextRepeats
        {
            get { return EditorState.TextRepeats; }
            set
            {
                // Auto mode is turned off before the value is stored, so a picked repeat count
                // counts as manual and the Auto caption is cleared.
                IsTextRepeatsAutoValue = false;
                EditorState.TextRepeats = value;
                OnPropertyChanged("TextRepeats");
            }
        }

        /// <summary>
        /// Repeat editing is always enabled.
        /// </summary>
        public bool CanChangeTextRepeats => true;

        public string RepeatNumberForceText
        {
            get
            {
                return _repeatNumberForceText;
            }
            set
            {
                _repeatNumberForceText = value;

                OnPropertyChanged("RepeatNumberForceText");
            }
        }

        /// <summary>
        /// Example: with the auto flag true the caption becomes AutoText; with it false the caption
        /// becomes null.
        /// </summary>
        private void UpdateRepeatNumberForceText()
        {
            RepeatNumberForceText = IsTextRepeatsAutoValue ? AutoText : null;
        }

        public IEnumerable<int> PredefinedTextRepeats
        {
            get
            {
                // Printers that implement IPrinterCommunication and require locking get the short
                // list 1 to 4. Any other printer, including a null current printer, gets the
                // longer list.
                if (EditorState.PrinterService.CurrentPrinter is IPrinterCommunication printerCommunication && printerCommunication.IsRequiredToLock)
                {
                    return PredefinedTextRepeatsForRhino;
                }
                else
                {
                    return PredefinedTextRepeatsForOthers;
                }
            }
        }

        /// <summary>
        /// Diameter bounds are constants on CableWrapEditorState, while the repeat bounds below are
        /// read from the current editor state instance.
        /// </summary>
        public double MinimumCableDiameter => CableWrapEditorState.MIN_CABLE_DIAMETER;
        public double MaximumCableDiameter => CableWrapEditorState.MAX_CABLE_DIAMETER;
        public int MinimumTextRepeats => EditorState.MinTextRepeatNumber;
        public int MaximumTextRepeats => EditorState.MaxTextRepeatNumber;

        #endregion
    }
}
