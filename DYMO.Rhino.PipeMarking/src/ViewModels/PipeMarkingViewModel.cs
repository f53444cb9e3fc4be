/*
 * Drives the pipe-marking label editor: it exposes the editor state's configuration, flow
 * direction and diameter for binding, offers three flow-direction choices, and manages advisory
 * balloons for recommended tape width, font size and large pipes. Initialize turns data
 * auto-mapping off, sets up the model and the flow-direction list, and merges the editor's XAML
 * resources into the application. Two handlers attached in SubscribeToEvents carry changes: model
 * changes to the current label or its length refresh the tape message and pulse
 * BringSliderIntoView when the minimum length moves, while editor-state changes to diameter,
 * configuration, flow direction or font size re-evaluate the balloons and are relayed to the view.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.HelperClasses;
using DYMO.Rhino.Common.Settings;
using DYMO.WPFCommon.MVVM;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.PipeMarking.Configurations;
using DYMO.Rhino.PipeMarking.Models;
using DYMO.Prism.Common.Interfaces;

namespace DYMO.Rhino.PipeMarking.ViewModels
{
	// ReSharper disable once UnusedMember.Global
	[LabelEditorExport("PipeMarkingEditor", ELabelLayoutType.HazmatLabels)]
	public class PipeMarkingViewModel : BaseLabelEditorViewModel<PipeMarkingEditorState, PipeMarkingEditorModel>, ILabelEditor
	{
		/// <summary>
		/// Both services are resolved lazily on first use through the SettingsService and
		/// DataMappingService properties.
		/// </summary>
		private readonly Lazy<IApplicationSettings> _applicationSettings =
			ServiceLocator.Instance.CreateServiceFromInterface<IApplicationSettings>();

		private readonly Lazy<IDataMappingService> _dataMappingService =
			ServiceLocator.Instance.CreateServiceFromInterface<IDataMappingService>();
		
		/// <summary>
		/// Diameter in TWIPS from the previous PipeDiameter change; starting at 0 means the first
		/// change to a value over 150 mm counts as crossing the threshold.
		/// </summary>
		private double _previousPipeDiameter;
		/// <summary>
		/// Minimum length of the label from the previous model update; 0 means none recorded yet,
		/// which suppresses the slider pulse.
		/// </summary>
		private double _previousMinLength;
        private ObservableCollection<FlowDirectionWrapper> _flowDirections;
        private bool _showLargePipeBalloon;
        private bool _bringSliderIntoView;
        private string _recTapeMessage;
        private string _fontSizeMessage;
        private bool _showFontSizeBalloon;
        private bool _showRecTapeWidthBalloon;

        private IApplicationSettings SettingsService { get { return _applicationSettings.Value; } }
        private IDataMappingService DataMappingService { get { return _dataMappingService.Value; } }

        public void Initialize()
        {
            DataMappingService.AutoMappingOn = false;
            InitializeModel();
            InitFlowDirections();
            var resources = new System.Windows.ResourceDictionary()
            {
                Source = new Uri("/DYMO.Rhino.PipeMarking;component/Views/PipeMarkingView.xaml", UriKind.Relative)
            };

            // The view's resources are merged into the application's resources, making them
            // available application-wide.
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(resources);
        }

        #region Properties
        /// <summary>
        /// These three properties forward to EditorState and raise a notification under the view
        /// model's property name.
        /// </summary>
        public IPipeMarkingConfiguration LabelConfiguration { get { return EditorState.CurrentLabelConfiguration; } set { EditorState.CurrentLabelConfiguration = value; OnPropertyChanged("LabelConfiguration"); } }

		public EFlowDirection FlowDirection { get { return EditorState.FlowDirection; } set { EditorState.FlowDirection = value; OnPropertyChanged("FlowDirection"); } }

        public double PipeDiameter { get { return EditorState.PipeDiameter; } set { EditorState.PipeDiameter = value;  OnPropertyChanged("PipeDiameter");} }
         
        public ObservableCollection<FlowDirectionWrapper> FlowDirections
        {
            get { return _flowDirections ?? (_flowDirections = new ObservableCollection<FlowDirectionWrapper>()); }
        }

        /// <summary>
        /// Set by the diameter handler; while true, UpdateRecTapeMessage keeps the tape balloon
        /// hidden.
        /// </summary>
        public bool ShowLargePipeBalloon
        {
            get { return _showLargePipeBalloon; }
            set { _showLargePipeBalloon = value; OnPropertyChanged("ShowLargePipeBalloon");}
        }

        public bool BringSliderIntoView
        {
            get { return _bringSliderIntoView; }
            set { _bringSliderIntoView = value; OnPropertyChanged("BringSliderIntoView"); }
        }

        public string RecTapeMessage
        {
            get { return _recTapeMessage; }
            set { _recTapeMessage = value; OnPropertyChanged("RecTapeMessage"); }
        }

        public string FontSizeMessage
        {
            get { return _fontSizeMessage; }
            set { _fontSizeMessage = value; OnPropertyChanged("FontSizeMessage"); }
        }

        public bool ShowFontSizeBalloon
        {
            get { return _showFontSizeBalloon; }
            set { _showFontSizeBalloon = value; OnPropertyChanged("ShowFontSizeBalloon"); }
        }

        public bool ShowRecTapeWidthBalloon
        {
            get { return _showRecTapeWidthBalloon; }
            set { _showRecTapeWidthBalloon = value; OnPropertyChanged("ShowRecTapeWidthBalloon"); }
        }
        #endregion 

        #region Public Methods

        protected override void SubscribeToEvents()
        {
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

            // EditorState is detached only when _model is also present.
            if (_model != null && EditorState != null)
            {
                EditorState.PropertyChanged -= EditorState_PropertyChanged;
            }
        }

        /// <summary>
        /// Clears the directions.
        /// </summary>
        private void InitFlowDirections()
        {
            // Clearing first keeps repeated calls from duplicating entries; all three choices
            // start visible, with images taken from this assembly's pack URIs.
            FlowDirections.Clear();
            FlowDirections.Add(new FlowDirectionWrapper()
            {
                FlowDirection = EFlowDirection.Left,
                IsVisible = true,
                ImageSource = "pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/LabelPropertyImages/Arrow_Left.png"
            });
            FlowDirections.Add(new FlowDirectionWrapper()
            {
                FlowDirection = EFlowDirection.Right,
                IsVisible = true,
                ImageSource = "pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/LabelPropertyImages/Arrow_Right.png"
            });
            FlowDirections.Add(new FlowDirectionWrapper()
            {
                FlowDirection = EFlowDirection.Both,
                IsVisible = true,
                ImageSource = "pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/LabelPropertyImages/Arrow_Both.png"
            });
        }

        /// <summary>
        /// Asks the configuration for a recommended tape size from the diameter in TWIPS, the
        /// related consumable's label width and the user's measure unit. A null or empty message,
        /// or a large-pipe balloon already showing, hides the tape balloon, so the large-pipe
        /// warning takes precedence.
        /// </summary>
        private void UpdateRecTapeMessage()
        {
            var measureUnit = SettingsService.GetValue<MeasureUnits>(SettingsKeys.MEASURE_UNIT);
            var message =
                EditorState.CurrentLabelConfiguration.GetRecommendedTapeSize(EditorState.PipeDiameter, _model.ConsumableService.RelatedDZSKU.LabelWidth, measureUnit);
            if (!String.IsNullOrEmpty(message) && !ShowLargePipeBalloon)
            {
                RecTapeMessage = message;
                ShowRecTapeWidthBalloon = true;
            }
            else
            {
            ShowRecTapeWidthBalloon = false;
            }
        }

        /// <summary>
        /// Shows the font-size balloon when the configuration returns a non-empty recommendation
        /// for the diameter, label width, measure unit and current font size. An
        /// InvalidOperationException from these calls is ignored, leaving the balloon as it was.
        /// </summary>
        private void UpdateFontSizeBalloon()
        {
            try
            {
                var measureUnit = SettingsService.GetValue<MeasureUnits>(SettingsKeys.MEASURE_UNIT);
                var labelFontSize = EditorState.FontSize;
                var message =
                    LabelConfiguration.GetRecommendedFontSize(EditorState.PipeDiameter,
                        _model.ConsumableService.RelatedDZSKU.LabelWidth, measureUnit, labelFontSize);
                if (!String.IsNullOrEmpty(message))
                {
                    FontSizeMessage = message;
                    ShowFontSizeBalloon = true;
                }
            }
            catch (InvalidOperationException)
            {
                
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Relays CurrentLabel and LabelLength changes to the view and refreshes the tape message;
        /// other model properties are ignored.
        /// </summary>
        private void _model_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "CurrentLabel":
				case "LabelLength":
					OnPropertyChanged(e.PropertyName);
                    UpdateRecTapeMessage();

                    // The cast throws if the current label is not a ContinuousLabel.
                    var label = (ContinuousLabel)CurrentLabel;
				    // Example: a previous value of 0 (first label) gives no pulse; previous 2000
				    // and new 2500 set BringSliderIntoView to true and straight back to false, so
				    // a bound view sees a true notification followed by a reset.
				    if (_previousMinLength != 0.0 && _previousMinLength != label.MinLengthOverride)
				    {
				        BringSliderIntoView = true;
				    }
				    BringSliderIntoView = false;
				    _previousMinLength = label.MinLengthOverride;
					break;
			}
		}

        /// <summary>
        /// Diameter changes update the large-pipe, tape and font balloons; configuration and
        /// flow-direction changes update the font balloon and are relayed; font-size changes update
        /// only the font balloon.
        /// </summary>
        private void EditorState_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "PipeDiameter":
                    // The large-pipe balloon appears only when the diameter crosses from at or
                    // below 150 mm to above it, and it hides the tape balloon. Example: 140 mm to
                    // 160 mm shows it; 160 mm to 170 mm changes nothing here.
                    if (LengthConverters.FromTWIPS(EditorState.PipeDiameter, MeasureUnits.Millimeters) > 150.0 && LengthConverters.FromTWIPS(_previousPipeDiameter, MeasureUnits.Millimeters) <= 150.0)
                    {
                        ShowRecTapeWidthBalloon = false;
                        ShowLargePipeBalloon = true;
                    }

                    // Stored for the next crossing test.
                    _previousPipeDiameter = EditorState.PipeDiameter;
                    UpdateRecTapeMessage();
                    UpdateFontSizeBalloon();
                    OnPropertyChanged("PipeDiameter");
                    break;

                case "LabelConfiguration":
                case "FlowDirection":
                    UpdateFontSizeBalloon();
                    OnPropertyChanged(args.PropertyName);
                    break;

                case "FontSize":
                    UpdateFontSizeBalloon();
                    break;
            }
        }
        #endregion
    }
}
