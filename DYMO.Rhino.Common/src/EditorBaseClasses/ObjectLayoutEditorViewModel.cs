/*
 * View model for the object layout editor, exposing for binding: orientation, label length and its
 * range, the symmetric flag, slider margins, an orientation image and help balloon flags. Most
 * values are read from EditorState or the model and written back to them. PropertyChanged
 * notifications from both, and job-file-loaded events, are relayed as change notifications for the
 * view model's own dependent properties, so bindings refresh when the underlying state moves.
 * Handlers attached in SubscribeToEvents are detached in UnsubscribeToEvents.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

using DYMO.Common;
using DYMO.Rhino.Common.Data;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Resources.Localization;
using DYMO.WPFCommon.DataSourceClasses;
using DYMO.WPFCommon.MVVM;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    public class ObjectLayoutEditorViewModel<T, U>
        : BaseLabelEditorViewModel<T, U>, ILabelEditor
        where T : ObjectLayoutEditorState, new()
        where U : ObjectLayoutEditorModel<T>, new()
    {
        /// <summary>
        /// Paths inside the DYMO.Rhino.Common assembly; LabelOrientationImage prefixes them with a
        /// pack URI.
        /// </summary>
        private const string HORIZONTAL_LENGTH_IMAGE = "/Resources/Images/LabelPropertyImages/labelLength_horizontal.png";
        private const string VERTICAL_LENGTH_IMAGE = "/Resources/Images/LabelPropertyImages/labelLength_vertical.png";


        #region Members
        private DelegateCommand<EventArgs> _warnSelectionChangedCommand;
        private bool _showOrientationHelpBalloon;

        public PaperOrientation PaperOrientation
        {
            get { return EditorState.Orientation; }
            set
            {
                EditorState.Orientation = value;
                OnPropertyChanged("PaperOrientation");
            }
        }

        public double MinLabelLength
        {
            get { return _model.MinLabelLength; }
        }

        public double MaxLabelLength
        {
            get { return _model.MaxLabelLength; }
        }

        /// <summary>
        /// Builds a new BitmapImage on each read. Landscape picks the horizontal length picture;
        /// any other orientation picks the vertical one. It is raised again on orientation changes
        /// and job file loads.
        /// </summary>
        public ImageSource LabelOrientationImage
        {
            get
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                if (this.PaperOrientation == DYMO.Common.PaperOrientation.Landscape)
                {
                    image.UriSource = new Uri(@"pack://application:,,,/DYMO.Rhino.Common;component" + HORIZONTAL_LENGTH_IMAGE);
                }
                else
                {
                    image.UriSource = new Uri(@"pack://application:,,,/DYMO.Rhino.Common;component" + VERTICAL_LENGTH_IMAGE);
                }
                image.EndInit();
                return image;
            }
        }

        /// <summary>
        /// Stored as EditorState.LabelLengthWithMargins. TemplateObjectLayoutEditorViewModel writes
        /// a saved length plus CurrentLeaderTrailerValue here.
        /// </summary>
        public virtual double LabelLength
        {
            get { return EditorState.LabelLengthWithMargins; }
            set
            {
                EditorState.LabelLengthWithMargins = value;
                OnPropertyChanged("LabelLength");
            }
        }

        /// <summary>
        /// Goes through the model so the write happens inside its bulk edit.
        /// </summary>
        public bool SymmetricLabel
        {
            get { return _model.SymmetricLabel; }
            set
            {
                _model.SymmetricLabel = value;
                OnPropertyChanged("SymmetricLabel");
            }
        }

        /// <summary>
        /// Offsets the slider by the printer's left margin, negated; die-cut SKUs get no offset.
        /// Example: a left margin of 12 gives a Thickness of -12, 10, 0, 0.
        /// </summary>
        public virtual Thickness DimensionSliderHorizontalMargin
        {
            get
            {
                double Left = (-_model.CurrentPrinterMargin.Left);
                if (_model.CassetteService.CurrentSKU.IsDieCut)
                {
                    Left = 0;
                }
                return new Thickness(Left, 10.0, 0.0, 0.0);
            }
        }

        public virtual Thickness DimensionSliderVerticalMargin
        {
            get
            {
                // The vertical slider also takes the negated left printer margin, here as its top
                // offset, and uses 0 for die-cut SKUs.
                double Top = (-_model.CurrentPrinterMargin.Left);
                if (_model.CassetteService.CurrentSKU.IsDieCut)
                {
                    Top = 0;
                }
                return new Thickness(10.0, Top, 0.0, 0.0);
            }
        }
        /// <summary>
        /// The command is created on first read and reused afterwards.
        /// </summary>
        public ICommand WarnSelectionChangedCommand
        {
            get
            {
                if (_warnSelectionChangedCommand == null)
                {
                    _warnSelectionChangedCommand = new DelegateCommand<EventArgs>(DisplayWarningMessage);
                }
                return _warnSelectionChangedCommand;
            }
        }
        #endregion
        #region Methods Command Actions
        private void DisplayWarningMessage(EventArgs args)
        {
            // The orientation balloon is shown only while the LabelDefinitionBar balloon has not
            // been hidden.
            if (!_model.IsBalloonHidden("LabelDefinitionBar"))
            {
                ShowOrientationHelpBallon = true;
            }
        }
        #endregion
        public bool ShowOrientationHelpBallon
        {
            get { return _showOrientationHelpBalloon; }
            set
            {
                _showOrientationHelpBalloon = value;
                OnPropertyChanged("ShowOrientationHelpBallon");
            }
        }
        public string OrientationBalloonMessage
        {
            get { return ObjectLayoutLoc.OrientationChangeWarning_Body; }
        }

        public bool ShowCassetteChangeHelpBallon
        {
            get { return _model.ShowCassetteChangeHelpBallon; }
            set
            {
                _model.ShowCassetteChangeHelpBallon = value;
                OnPropertyChanged("ShowCassetteChangeHelpBallon");
            }
        }
        public string CassetteChangeBalloonMessage
        {
            get { return ObjectLayoutLoc.CassetteChangeWarning_Body; }
        }

        public virtual void Initialize()
        {
        }

        #region Event Subscription
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            // The handlers below re-raise model and state changes as this view model's own
            // properties.
            _model.PropertyChanged += new PropertyChangedEventHandler(_model_PropertyChanged);
            EditorState.PropertyChanged += new PropertyChangedEventHandler(EditorState_PropertyChanged);
            EventAggregator.GetEvent<JobFileLoadedEvent>().Subscribe(JobFileLoadingHandler);
        }

        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();
            // Each detach is guarded separately, so a failure on the model does not stop the
            // EditorState and job-file handlers from being removed.
            try
            {
                if (_model != null)
                {
                    _model.PropertyChanged -= new PropertyChangedEventHandler(_model_PropertyChanged);
                }
            }
            catch (NullReferenceException)
            {
            }
            try
            {
                if (EditorState != null)
                {
                    EditorState.PropertyChanged -= new PropertyChangedEventHandler(EditorState_PropertyChanged);
                }
            }
            catch (NullReferenceException)
            {
            }
            EventAggregator.GetEvent<JobFileLoadedEvent>().Unsubscribe(JobFileLoadingHandler);

        }

        private void _model_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Range changes pass through under their own names. A CurrentLabel change fans out to
            // the slider margins, MinLabelLength and LabelLength, all of which read the label,
            // cassette or printer margin.
            if (args.PropertyName == "MinLabelLength" || args.PropertyName == "MaxLabelLength")
            {
                OnPropertyChanged(args.PropertyName);
            }
            else if (args.PropertyName == "ShowCassetteChangeHelpBallon")
            {
                OnPropertyChanged("ShowCassetteChangeHelpBallon");
            }
            else if (args.PropertyName == "CurrentLabel")
            {
                OnPropertyChanged("DimensionSliderHorizontalMargin");
                OnPropertyChanged("DimensionSliderVerticalMargin");
                OnPropertyChanged("MinLabelLength");
                OnPropertyChanged("LabelLength");
            }
        }
        private void EditorState_PropertyChanged(object sender, PropertyChangedEventArgs a)
        {
            // Maps each editor state key to the bound properties that read it, plus PrintableArea
            // for orientation and length changes.
            if (a.PropertyName == EditorBaseClasses.EditorState.ORIENTATION)
            {
                OnPropertyChanged("PaperOrientation");
                OnPropertyChanged("LabelOrientationImage");
                OnPropertyChanged("PrintableArea");
            }
            else if (a.PropertyName == ObjectLayoutEditorState.LABEL_LENGTH)
            {
                OnPropertyChanged("MinLabelLength");
                OnPropertyChanged("LabelLength");
                OnPropertyChanged("PrintableArea");
            }
            else if (a.PropertyName == EditorBaseClasses.EditorState.SYMMETRICLABEL)
            {
                OnPropertyChanged("SymmetricLabel");
                OnPropertyChanged("LabelLength");
            }
        }
        /// <summary>
        /// Runs for either value of loading. A loaded job can carry a different orientation, so
        /// orientation-dependent bindings are refreshed.
        /// </summary>
        protected virtual void JobFileLoadingHandler(bool loading)
        {
            OnPropertyChanged("PaperOrientation");
            OnPropertyChanged("LabelOrientationImage");
            OnPropertyChanged("PrintableArea");
        }
        #endregion
    }
}
