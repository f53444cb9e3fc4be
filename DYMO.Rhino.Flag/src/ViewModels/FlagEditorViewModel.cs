/*
 * Binds the flag editor view to FlagEditorModel, and the export attribute registers it for the
 * flag label layout. Cable type, diameter and flag length are forwarded to the model. Model change
 * notifications are re-raised under the names the view binds to, including the derived edit-frame
 * margin and clip. The DISPLAY_FULL_FLAG_LABEL application setting decides whether the edit frame
 * is shifted left and whether ruler chips are mirrored. A change to that setting re-raises the
 * margin and clip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.Common.Settings;
using DYMO.Rhino.Flag.Models;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.HelperClasses;
using DYMO.WPFCommon.MVVM;
using Thickness = System.Windows.Thickness;

namespace DYMO.Rhino.Flag.ViewModels
{
    [LabelEditorExport("FlagEditor", ELabelLayoutType.Flag)]
    public class FlagEditorViewModel : ObjectLayoutEditorViewModel<FlagEditorState, FlagEditorModel>
    {
        #region Dependency Injection

        /// <summary>
        /// Resolved on first access through ApplicationSettingService.
        /// </summary>
        private readonly Lazy<IApplicationSettings> _applicationSettings = ServiceLocator.Instance.CreateServiceFromInterface<IApplicationSettings>();

        #endregion

        #region Initializer

        private object _applicationSettingChangedEventTicket;

        /// <summary>
        /// The model is created before the base initialization runs. The view's resource dictionary
        /// is added to the application-wide merged dictionaries on every call.
        /// </summary>
        public override void Initialize()
        {
            InitializeModel();

            var resources = new ResourceDictionary { Source = new Uri("/DYMO.Rhino.Flag;component/Views/FlagEditorView.xaml", UriKind.Relative) };
            Application.Current.Resources.MergedDictionaries.Add(resources);

            base.Initialize();
        }

        private IApplicationSettings ApplicationSettingService
        {
            get
            {
                return _applicationSettings.Value;
            }
        }

        /// <summary>
        /// The settings ticket is stored so that UnsubscribeToEvents can release it.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            _model.PropertyChanged += _model_PropertyChanged;

            _applicationSettingChangedEventTicket = EventAggregator.GetEvent<ApplicationSettingChangedEvent>().Subscribe(HandleSettingChange, EDYMOEventType.PublisherThread);
        }

        /// <summary>
        /// The null checks let teardown run when the model was never created or the settings
        /// subscription was never made.
        /// </summary>
        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();
            if (_model != null)
            {
                _model.PropertyChanged -= _model_PropertyChanged;
            }

            if (_applicationSettingChangedEventTicket != null)
            {
                EventAggregator.GetEvent<ApplicationSettingChangedEvent>().Unsubscribe(_applicationSettingChangedEventTicket);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// A label switch refreshes every size-related binding. Diameter and length changes also
        /// refresh the margin and clip, because the frame margin is computed from cable
        /// circumference plus flag length.
        /// </summary>
        private void _model_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "CurrentLabel":
                    OnPropertyChanged("PrintableArea");
                    OnPropertyChanged("CableDiameter");
                    OnPropertyChanged("LabelLength");
                    OnPropertyChanged("FlagLengthDIPS");
                    break;
                case "CableType":
                    OnPropertyChanged("CableType");
                    break;
                case "CableDiameter":
                    OnPropertyChanged("CableDiameter");
                    OnPropertyChanged("LabelEditFrameMargin");
                    OnPropertyChanged("LabelEditFrameClip");
                    break;
                case "FlagLengthDIPS":
                    OnPropertyChanged("LabelEditFrameMargin");
                    OnPropertyChanged("LabelEditFrameClip");
                    break;
                case "CurrentDropType":
                    OnPropertyChanged("CurrentDropType");
                    break;
            }
        }
        #region Layout

        public List<CableTypeWrapper> CableTypes
        {
            get
            {
                return _model.CableTypes;
            }
        }

        #endregion

        #region Label Size

        public override ICollection<double> HRulerChipCollection
        {
            get
            {
                return base.HRulerChipCollection;
            }
            // When the full label is not displayed, each chip is converted to DIPs, mirrored
            // through ConvertRulerChip, and converted back to the current unit. Centimetres go
            // through DipHelper and other units through LengthConverters. A null collection
            // produces an empty list. In full-display mode the value goes straight to the base
            // setter.
            set
            {
                if (!DisplayFullFlagLabel)
                {
                    List<double> chipCopy = new List<double>();
                    if (value != null)
                    {
                        foreach (var chip in value)
                        {
                            if (MeasureUnit == MeasureUnits.Cm)
                            {
                                var valueInDips = DipHelper.CmToDip(chip);
                                chipCopy.Add(DipHelper.DipToCm(_model.ConvertRulerChip(valueInDips)));
                            }
                            else
                            {
                                var valueInDips = LengthConverters.ToDIPS(chip, MeasureUnit);
                                chipCopy.Add(LengthConverters.FromDIPS(_model.ConvertRulerChip(valueInDips), MeasureUnit));
                            }
                        }
                    }
                    // The mirrored copy is stored in the backing field, and the notification is
                    // raised here.
                    _hRulerChipCollection = chipCopy;
                    OnPropertyChanged("HRulerChipCollection");
                }
                else
                {
                    base.HRulerChipCollection = value;
                }
            }
        }
        #endregion

        #region Cable Type

        public ECableSize CableType
        {
            get
            {
                return _model.CableType;
            }
            // The extra notifications are raised because CanChangeDiameter is computed from
            // CableType, and the view re-reads diameter and length after a type change.
            set
            {
                _model.CableType = value;
                OnPropertyChanged("CableType");
                OnPropertyChanged("CanChangeDiameter");
                OnPropertyChanged("CableDiameter");
                OnPropertyChanged("FlagLengthDIPS");
            }
        }

        /// <summary>
        /// Diameter editing is enabled only for the Custom cable size.
        /// </summary>
        public bool CanChangeDiameter
        {
            get
            {
                return CableType.Equals(ECableSize.Custom);
            }
        }

        public double CableDiameter
        {
            get
            {
                return _model.CableDiameter;
            }
            // The model setter raises nothing for diameter, so the notification is raised here.
            set
            {
                _model.CableDiameter = value;
                OnPropertyChanged("CableDiameter");
            }
        }

        #endregion

        #region Layout

        public bool ShowOutline
        {
            get
            {
                return EditorState.ShowOutline;
            }
            set
            {
                EditorState.ShowOutline = value;
                OnPropertyChanged("ShowOutline");
            }
        }

        #endregion

        #region Label Size

        public double FlagLengthDIPS
        {
            get
            {
                return _model.FlagLengthDIPS;
            }
            // The model clamps the value to at least 84 DIPs, so a read right after a set may
            // return the clamped value. The margin and clip depend on flag length, so they are
            // refreshed too.
            set
            {
                _model.FlagLengthDIPS = value;
                OnPropertyChanged("FlagLengthDIPS");
                OnPropertyChanged("LabelEditFrameMargin");
                OnPropertyChanged("LabelEditFrameClip");
            }
        }

        #endregion

        #region Frame Margin

        private const double LabelEditFrameTopBottomMargin = 10;

        /// <summary>
        /// In the default mode the frame is pulled left by cable circumference plus flag length.
        /// For example, 100 plus 200 gives a left margin of -300. In full-display mode the margin
        /// is zero on all sides.
        /// </summary>
        public Thickness LabelEditFrameMargin
        {
            get
            {
                Thickness result = new Thickness(0);
                if (!DisplayFullFlagLabel)
                {
                    result = new Thickness(-(EditorState.CableCircumferenceDIPS + EditorState.FlagLengthDIPS), 0, 0, 0);
                }
                return result;
            }
        }

        #endregion

        #region Frame Clip

        /// <summary>
        /// The last argument is true whenever the margin's left is zero, which is always the case
        /// in full-display mode.
        /// </summary>
        public Rect LabelEditFrameClip
        {
            get
            {
                DieCutLabel currentLabel = (DieCutLabel)CurrentLabel;
                return FlagObjectCopiers.LabelObjectRect(currentLabel, PrintableArea, CurrentPrinterLeader, LabelEditFrameMargin.Left == 0);
            }
        }

        #endregion

        #region Visible Characteristics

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

        public double MinimumCableDiameter
        {
            get
            {
                return FlagEditorState.MIN_CABLE_DIAMETER;
            }
        }

        public double MaximumCableDiameter
        {
            get
            {
                return FlagEditorState.MAX_CABLE_DIAMETER;
            }
        }

        #endregion

        #endregion

        #region Private Properties

        /// <summary>
        /// Read from application settings on every access, with no local caching.
        /// </summary>
        private bool DisplayFullFlagLabel
        {
            get
            {
                return ApplicationSettingService.GetBoolValue(SettingsKeys.DISPLAY_FULL_FLAG_LABEL);
            }
            set
            {
                ApplicationSettingService.SetBoolValue(SettingsKeys.DISPLAY_FULL_FLAG_LABEL, value);
            }
        }
        #endregion

        #region Private Behaviors
        /// <summary>
        /// Only the full-flag-label setting affects this view model; all other setting names are
        /// ignored.
        /// </summary>
        private void HandleSettingChange(string settingPropertyName)
        {
            if (settingPropertyName == SettingsKeys.DISPLAY_FULL_FLAG_LABEL)
            {
                OnPropertyChanged("LabelEditFrameMargin");
                OnPropertyChanged("LabelEditFrameClip");
            }
        }
        #endregion

        /// <summary>
        /// For the one driver name tested here, the base leader is reduced by a fixed amount. Every
        /// other driver gets the base value unchanged.
        /// </summary>
        public override double CurrentPrinterLeader
        {
            get
            {
                if (_model.DriverName == "RHINO 6000")
                {
                    return base.CurrentPrinterLeader - 17.333333333333332;
                }
                else
                {
                    return base.CurrentPrinterLeader;
                }
              
            }
        }
    }
}
