using System;
using System.ComponentModel;

using System.Windows;

using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.ContinuousSelfLam.Models;
using DYMO.Common;

namespace DYMO.Rhino.ContinuousSelfLam.ViewModels
{
    [LabelEditorExport("ContinuousSelfLamEditor", ELabelLayoutType.ContinuousSelfLamination)]
    public class ContinuousSelfLamEditorViewModel : ObjectLayoutEditorViewModel<ContinuousSelfLamEditorState, ContinuousSelfLamEditorModel>
    {
        #region Public Methods

        /// <summary>
        /// The model is initialized and the view's resource dictionary merged into the application
        /// before base initialization, so the editor's templates exist when the base class builds
        /// the view.
        /// </summary>
        public override void Initialize()
        {
            InitializeModel();
            ResourceDictionary labelResourceDictionary = new ResourceDictionary();
            labelResourceDictionary.Source = new Uri(
                    "/DYMO.Rhino.ContinuousSelfLam;component/Views/ContinuousSelfLamEditorView.xaml",
                    UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Add(labelResourceDictionary);

            base.Initialize();
        }
        
        /// <summary>
        /// Hook up to the needed events.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();            
            // Subscribing adds a fresh delegate on every call, so each subscribe needs a matching
            // unsubscribe or the handler runs more than once.
            _model.PropertyChanged += new PropertyChangedEventHandler(_model_PropertyChanged);            
        }

        /// <summary>
        /// Unsubscribe from the events.
        /// </summary>
        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();
            if (_model != null)
            {
                // Removing a new delegate built from the same method detaches the handler added in
                // SubscribeToEvents.
                _model.PropertyChanged -= new PropertyChangedEventHandler(_model_PropertyChanged);
            }            
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Handles updating UI when editor state properties are changed
        /// </summary>
        /// <param name="sender">The model object that rsied the property changed event</param>
        /// <param name="args">the event data for the property changed event</param>
        private void _model_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "CurrentDropType":
                    OnPropertyChanged("CurrentDropType");
                    break;
                // A new label can change the length, symmetry and printable area rules, so every
                // binding that depends on them is refreshed.
                case "CurrentLabel":
                    OnPropertyChanged("CanChangeLength");
                    OnPropertyChanged("CanHaveSymmetericLabel");
                    OnPropertyChanged("CurrentLabel");
                    OnPropertyChanged("PrintableArea");
                    break;
                case "DisplayOrientation":
                    OnPropertyChanged("DisplayOrientation");
                    break;
            }
        }       

        #endregion Private Methods

        #region Public Properties

        /// <summary>
        /// Gets or Sets the LabelEditorState.Lengthmethod .
        /// calls the OnPropertyChanged methods after we have changed the Length of the Label in the View. 
        /// We call OnPropertyChanged as we need to update all the other UI to get refreshed after Label length is changed
        /// </summary>
        public override double LabelLength
        {
            get
            {
                // Portrait tapes report the tape width as the length; any other orientation uses
                // the stored length with margins.
                if (_model.ConsumableService.CurrentSKU.DefaultOrientation != PaperOrientation.Portrait)
                    return EditorState.LabelLengthWithMargins;
                else
                    return _model.ConsumableService.CurrentSKU.Dimensions.Width;
            }
            set
            {
                // The value is stored in the editor state even when the getter returns the tape
                // width.
                EditorState.LabelLengthWithMargins = value;
                OnPropertyChanged("LabelLength");
            }
        }

        /// <summary>        
        /// Returns value to disable text box for Label Length
        /// </summary>
        public bool CanChangeLength
        {
            get
            {
                return LabelHelper.CanChangeLength;
            }
        }

        /// <summary>
        /// Returns whether the Symmetry Checkbox should be disabled for current label.
        /// </summary>
        public bool CanHaveSymmetericLabel
        {
            get
            {                
                return LabelHelper.CanHaveSymmetericLabel;
            }
        }        
        #endregion Public Properties
    }
}
