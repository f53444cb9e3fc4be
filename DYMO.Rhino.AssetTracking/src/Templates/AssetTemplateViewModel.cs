/*
 * Backs a template picker: it exposes the adapter's asset templates, tracks the selected one and
 * raises SelectedAssetTrackingTemplateChanged on every change. It also offers flags telling the
 * view which label width the current cassette has. The constructor preselects a template by ID.
 * The sort command reorders the adapter's templates from a toggle button's state.
 */
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DYMO.Common;
using DYMO.DLS;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.AssetTracking.Templates
{
    public class AssetTemplateViewModel : BasePropertyNotify
    {
        public event SelectedAssetTemplateChangedHandler SelectedAssetTrackingTemplateChanged;

        private DelegateCommand<ToggleButton> _sortCommand;
        public ICommand SortCommand
        {
            get { return _sortCommand ?? (_sortCommand = new DelegateCommand<ToggleButton>(Sort)); }
        }

        private Brush _previewBrush;
        public Brush PreviewBrush
        {
            get { return _previewBrush; }
            set
            {
                _previewBrush = value;
                OnPropertyChanged("PreviewBrush");
            }
        }

        private AssetTemplateAdapter _templateData;
        public AssetTemplateAdapter TemplateData
        {
            get { return _templateData; }
            set
            {
                _templateData = value;
                OnPropertyChanged("TemplateData");
            }
        }

        private  AssetTemplate _selectedTemplate;
        public AssetTemplate SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                _selectedTemplate = value;
                OnPropertyChanged("SelectedTemplate");

                if (SelectedAssetTrackingTemplateChanged != null)
                {
                    // Handlers receive the new value, which may be null.
                    SelectedAssetTrackingTemplateChanged(value);
                }

            }
        }

        /// <summary>
        /// Every width flag and IsDieCut dereference this cassette, so reading them throws
        /// NullReferenceException if the constructor was given null.
        /// </summary>
        private readonly IDZConsumable _currentCassette;
        public bool IsThreeEighths
        {
            get { return _currentCassette.LabelWidth == ELabelWidth.ThreeEighths; }
        }
        public bool IsOneHalf
        {
            get { return _currentCassette.LabelWidth == ELabelWidth.OneHalf; }
        }

        // ReSharper disable InconsistentNaming
        public static readonly int THREE_EIGHTHS_PIXELS = 34;
        public static readonly int ONE_HALF_PIXELS = 45;
        public static readonly int THREE_QUARTERS_PIXELS = 71;
        public static readonly int ONE_PIXELS = 90;
        public static readonly int ONE_AND_A_HALF_PIXELS = 155;
        public static readonly int TWO_PIXELS = 203;

        public bool IsThreeQuarters
        {
            get { return _currentCassette.LabelWidth == ELabelWidth.ThreeQuarters; }
        }

        public bool IsOne
        {
            get { return _currentCassette.LabelWidth == ELabelWidth.One; }
        }
        /// <summary>
        /// IsOneAndAHalf and IsTwo match the OneAndNineSixteenths and TwoAndEighteenths widths
        /// respectively.
        /// </summary>
        public bool IsOneAndAHalf
        {
            get { return _currentCassette.LabelWidth == ELabelWidth.OneAndNineSixteenths; }
        }       
        public bool IsTwo
        {
            get { return _currentCassette.LabelWidth == ELabelWidth.TwoAndEighteenths; }
        }
        public bool IsDieCut
        {
            get { return _currentCassette.IsDieCut; }
        }

        public AssetTemplateViewModel(ITemplateAdapter templateData, IDZConsumable currentCassette, string selectedId, Brush previewBrush)
        {
            PreviewBrush = previewBrush;
            // The cast throws InvalidCastException if another ITemplateAdapter implementation is
            // passed in.
            TemplateData = (AssetTemplateAdapter)templateData;
            _currentCassette = currentCassette;
            // Selects the first template whose ID text equals selectedId ignoring case; if none
            // matches, SelectedTemplate stays null. No handler can be attached during
            // construction, so this selection triggers no SelectedAssetTrackingTemplateChanged
            // handler.
            foreach (AssetTemplate template in TemplateData.Templates)
            {
                if (!template.ID.ToString().Equals(selectedId, System.StringComparison.CurrentCultureIgnoreCase))
                    continue;
                SelectedTemplate = template;
                return;
            }
        }

        private void Sort(ToggleButton tb)
        {
            // A checked button sorts ascending; unchecked or indeterminate (null) sorts
            // descending.
            TemplateData.UpdateSort(tb.IsChecked.GetValueOrDefault() ? ListSortDirection.Ascending : ListSortDirection.Descending);
        }

        #region Left/Right Text Properties
        private string _leftSideTextProperty;
        public string LeftSideText
        {
            get { return _leftSideTextProperty; }
            set
            {
                _leftSideTextProperty = value;
                OnPropertyChanged("LeftSideText");
                // Setting the left text also overwrites the right text with the same value;
                // setting RightSideText alone leaves LeftSideText unchanged.
                RightSideText = _leftSideTextProperty;
            }
        }

        private string _rightSideTextProperty;
        public string RightSideText
        {
            get { return _rightSideTextProperty; }
            set
            {
                _rightSideTextProperty = value;
                OnPropertyChanged("RightSideText");
            }

        }
        #endregion


    }
}
