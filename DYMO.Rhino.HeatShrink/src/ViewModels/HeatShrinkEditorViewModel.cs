/*
 * Connects the heat-shrink editor view to its model and editor state. Initialize builds the model,
 * merges the view's XAML resources into the application, runs base initialization and then relays
 * model property changes. Named handlers attached in SubscribeToEvents translate model and state
 * change names into this view model's property names so bindings refresh. Most properties read
 * straight through to the model, state or SKU, while the slider margins are computed from SKU size
 * and printer margin.
 */
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.CrossPlatform.Services;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.WPFCommon.MVVM;
using DYMO.WPFCommon.Services;
using System.ComponentModel;
using System.Windows;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.HeatShrink.Models;

namespace DYMO.Rhino.HeatShrink.ViewModels
{

    [LabelEditorExport("HeatShrinkEditor", ELabelLayoutType.Cable)]
    public class HeatShrinkEditorViewModel : ObjectLayoutEditorViewModel<HeatShrinkEditorState, HeatShrinkEditorModel>
    {
        public override void Initialize()
        {
            // Must come before the lambda below, which dereferences _model.
            InitializeModel();
            
            ResourceDictionary viewResources = new ResourceDictionary()
            {
                Source = new System.Uri("/DYMO.Rhino.HeatShrink;component/Views/HeatShrinkEditorView.xaml", System.UriKind.Relative)
            };
            Application.Current.Resources.MergedDictionaries.Add(viewResources);

            base.Initialize();

            // Attached after base.Initialize. A CurrentLabel change also refreshes PrintableArea,
            // because the printable area depends on the label.
            _model.PropertyChanged += (sender, args) =>
            {
                switch ( args.PropertyName )
                {
                    case "CableSize":
                        OnPropertyChanged( "CableSize" );
                        break;
                    case "CableName":
                        OnPropertyChanged( "CableName" );
                        break;
                    case "PrintableArea":
                        OnPropertyChanged( "PrintableArea" );
                        break;
                    case "CurrentLabel":
                        OnPropertyChanged( "CurrentLabel" );
                        OnPropertyChanged( "PrintableArea" );
                        break;
                    default:
                        break;
                }
            };
        }

        /// <summary>
        /// Adds these handlers on top of the base subscriptions and must be balanced by
        /// UnsubscribeToEvents.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            _model.PropertyChanged += _model_PropertyChanged;
            EditorState.PropertyChanged += EditorState_PropertyChanged;
        }

        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();
            // Null checks let unsubscription run even when the model or state was never created.
            if( _model != null )
            {
                _model.PropertyChanged -= _model_PropertyChanged;
            }

            if( EditorState != null )
            {
                EditorState.PropertyChanged -= EditorState_PropertyChanged;
            }
        }

        private void EditorState_PropertyChanged( object sender, PropertyChangedEventArgs args )
        {
            switch( args.PropertyName )
            {
                case "ShowOutline":
                    OnPropertyChanged( "ShowOutline" );
                    break;
                // The state's Orientation surfaces to the view as DisplayOrientation.
                case "Orientation":
                    OnPropertyChanged( "DisplayOrientation" );
                    break;
                // Toggling symmetric labels changes the printable area, so only that binding is
                // refreshed.
                case "SymmetricLabel":
                    OnPropertyChanged( "PrintableArea" );
                    break;
            }
        }

        private void _model_PropertyChanged( object sender, PropertyChangedEventArgs args )
        {
            switch( args.PropertyName )
            {
                // CanChangeLength and CanHaveSymmetericLabel read LabelHelper, so they are
                // re-raised whenever the label changes.
                case "CurrentLabel":
                    OnPropertyChanged( "CanChangeLength" );
                    OnPropertyChanged( "CanHaveSymmetericLabel" );
                    OnPropertyChanged( "CurrentLabel" );
                    break;
                case "CurrentDropType":
                case "DisplayOrientation":
                case "IsDieCut":
                    OnPropertyChanged( args.PropertyName );
                    break;
                case "CurrentPrinterLeader":
                    OnPropertyChanged( "CurrentPrinterLeader" );
                    break;
            }
        }

        #region Public Properties

        public bool ShowOutline
        {
            get { return EditorState.ShowOutline; }
            set
            {
                EditorState.ShowOutline = value;
                OnPropertyChanged( "ShowOutline" );
            }
        }

        public string CableSize
        {
            get { return _model.CableSize; }
        }

        public bool IsDieCut
        {
            get { return _model.IsDieCut; }
        }

        public string CableName
        {
            get { return _model.CableName; }
        }

        public override double LabelLength
        {
            get
            {
                // Fixed-length cable SKUs report the SKU width and ignore the state. The setter
                // still writes the state, so a set value appears only on other layouts.
                if (_model.ConsumableService.CurrentSKU.LabelLayoutType != ELabelLayoutType.FixedLengthCable)
                {
                    return EditorState.LabelLengthWithMargins;
                }
                return _model.ConsumableService.CurrentSKU.Dimensions.Width;
            }
            set
            { 
                EditorState.LabelLengthWithMargins = value; 
                OnPropertyChanged( "LabelLength" );
            }
        }

        public PaperOrientation DisplayOrientation
        {
            get
            {
                return _model.DisplayOrientation;
            }
            set
            {
                _model.DisplayOrientation = value;
                OnPropertyChanged( "DisplayOrientation" );
            }
        }

        public override Thickness DimensionSliderHorizontalMargin
        {
            get { 
                // Offsets by the printer's left margin, so a margin of 50 gives 300. Die-cut SKUs
                // ignore the margin and use 350.
                double left = -_model.CurrentPrinterMargin.Left + 350;
                if( _model.ConsumableService.CurrentSKU.IsDieCut )
                {
                    left = 350;
                }
                // Die-cut SKUs use the label height converted from twips, and others use the tape
                // width in pixels. For example, 200 pixels gives a top of 280.
                double top = _model.ConsumableService.CurrentSKU.IsDieCut ? DYMO.Common.LengthConverters.TwipsToDips( _model.ConsumableService.CurrentSKU.Dimensions.Height ) + 80 : _model.ConsumableService.RelatedDZSKU.TapeWidthPixels + 80;
                return new Thickness( left, top, 0, 0 ); 
            }
        }
        
        public override Thickness DimensionSliderVerticalMargin
        {
            get {
                double left = -_model.CurrentPrinterMargin.Left + 200;
                if (_model.ConsumableService.CurrentSKU.IsDieCut)
                {
                    left = 200;
                }
                // The first Thickness value is 0.75 of the height plus 190, so a 200-pixel tape
                // gives 340. The computed left goes into the top slot.
                return new Thickness( _model.ConsumableService.CurrentSKU.IsDieCut ? DYMO.Common.LengthConverters.TwipsToDips( _model.ConsumableService.CurrentSKU.Dimensions.Height ) * 0.75 + 190: _model.ConsumableService.RelatedDZSKU.TapeWidthPixels * 0.75 + 190, left, 0, 0 );
            }
        }

        public Thickness LEFMargin
        {
            get
            {
                // Shifted by the printer leader, so a leader of 20 gives 321.
                return new Thickness( 301 + CurrentPrinterLeader , 0, 0, 0 );
            }
        }

        public bool CanChangeLength
        {
            get { return LabelHelper.CanChangeLength; }
        }

        public bool CanHaveSymmetericLabel
        {
            get { return LabelHelper.CanHaveSymmetericLabel; }
        }

        #endregion Public Properties

        #region Event Handlers

        protected override void JobFileLoadingHandler( bool loading )
        {
            base.JobFileLoadingHandler( loading );

            // Raised after the base handles loading so the orientation binding re-reads the value
            // for the loaded job.
            OnPropertyChanged( "DisplayOrientation" );
        }

        #endregion Event Handlers
    }
}
