/*
 * Editor view model for patch panel labels, built on the auto-layout base and driven by a
 * PatchPanelEditorModel. Initialize prepares the model, merges the view's resource dictionary and
 * forwards the model's property changes under the names the view binds to. The template picker is
 * a FilterSelector, built each time the base asks for selector content, that takes its data and
 * validation from the model. Choosing an item sets the model's template and closes the surrounding
 * popup. When the picker closes, its style and reference are cleared.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.Controls.FilterControl;
using DYMO.WPFCommon.MVVM;
using DYMO.Rhino.PatchPanel.Models;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.PatchPanel.Resources.LocalizationResources;
using Thickness = System.Windows.Thickness;

namespace DYMO.Rhino.PatchPanel.ViewModels
{
    /// <summary>
    /// The export attribute registers this view model under the name "PatchPanelEditor" for the
    /// PatchPanel layout type.
    /// </summary>
    [LabelEditorExport("PatchPanelEditor", ELabelLayoutType.PatchPanel)]
    public class PatchPanelEditorViewModel : AutoLayoutEditorViewModel<PatchPanelEditorState, PatchPanelEditorModel>
    {
        #region Private class members

        private Style _templateStyle;
        private FilterSelector _currentSelector;

        #endregion Private class members

        public override void Initialize() 
        {
			// base.Initialize runs before InitializeModel and before the subscription below, which
			// reads _model.
			base.Initialize();

            InitializeModel();

            var dictionary = new ResourceDictionary
            {
                Source = new Uri("/DYMO.Rhino.PatchPanel;component/Views/PatchPanelEditorView.xaml",
                            UriKind.Relative)
            };

            // Merging into application resources makes the view's resources available across the
            // application; nothing here removes the dictionary again.
            Application.Current.Resources.MergedDictionaries.Add(dictionary);

            // Only the four listed model properties are forwarded and others are ignored. A gap
            // change also affects the gap with margins and the printer leader and trailer, and new
            // display labels change the printable area and image, so those names are raised
            // together.
            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case ("LabelGapDistance"):
                        OnPropertyChanged("LabelGapDistance");
                        OnPropertyChanged("LabelGapWithMargins");
                        OnPropertyChanged("CurrentPrinterLeader");
                        OnPropertyChanged("CurrentPrinterTrailer");
                        break;
                    case ("CurrentDropType"):
                        OnPropertyChanged("CurrentDropType");
                        break;
                    case ("DisplayLabels"):
                        OnPropertyChanged("PrintableArea");
                        OnPropertyChanged("DisplayLabels");
                        OnPropertyChanged("ImagePath");
                        break;
                    case ("ShowPortChangeHelp"):
                        OnPropertyChanged("ShowPortChangeHelp");
                        break;
                }
            };
        }

        #region Overridden public properties

        public ObservableCollection<DYMO.DLS.Runtime.Label> DisplayLabels
        {
            get { return _model.DisplayLabels; }
        }

        public double LabelGapDistance
        {
            get
            {
                return _model.LabelGapDistance;
            }
        }

        public ObservableCollection<int> NumberPortsPerGroupList
        {
            get
            {
                return _model.NumberPortsPerGroupList;
            }
        }

        public double LabelGapWithMargins
        {
            get
            {
                return _model.LabelGapWithMargins;
            }
        }

        #endregion Overridden public properties

        #region Overridden protected methods

        /// <summary>
        /// Loaded from its own dictionary on the first call and cached after that; the dictionary
        /// is not merged into the application. Returns null if the key holds no Style.
        /// </summary>
        private Style GetTemplateSelectorListViewStyle()
        {
            if (_templateStyle != null)
                return _templateStyle;

            ResourceDictionary dict = new ResourceDictionary
            {
                Source = new Uri("/DYMO.Rhino.PatchPanel;component/Views/PatchPanelAdapterStyles.xaml", UriKind.Relative)
            };
            _templateStyle = dict["PatchPanelAdapterListViewStyle"] as Style;

            return _templateStyle;
        }

        public BitmapImage ImagePath
        {
            get { return EditorState.ImagePath; }
        }

        protected override object GetTemplateSelectorContent()
        {
            // A new selector is built on each call, replacing the previous reference in
            // _currentSelector; its size is fixed at 910 by 450.
            _currentSelector = new FilterSelector {BorderThickness = new Thickness(1), BorderBrush = new SolidColorBrush(Colors.Black), CornerRadius = new CornerRadius(5)};
            _currentSelector.SelectedItemChanged += _currentSelector_SelectedItemChanged;
            _currentSelector.TemplateData = _model.GetCurrentTemplateData();
            _currentSelector.ValidationPredicate = ValidateTemplate;
            _currentSelector.ListViewStyle = GetTemplateSelectorListViewStyle();

            _currentSelector.NoResultsMessage = PatchPanelResources.NoResults;
            _currentSelector.Width = 910;
            _currentSelector.Height = 450;
            return _currentSelector;
        }

        public bool ShowPortChangeHelp
        {
            get { return _model.ShowPortChangeHelp; }
            set
            {
                _model.ShowPortChangeHelp = value;
                OnPropertyChanged("ShowPortChangeHelp");
            }
        }

        protected override void HandleTemplateSelectorClosed()
        {
            // Clearing the style and the reference lets the next open start from a freshly built
            // selector.
            _currentSelector.ListViewStyle = null;
            _currentSelector = null;
        }

        #endregion

        /// <summary>
        /// An argument that is not a LabelTemplate reaches the model as null.
        /// </summary>
        private bool ValidateTemplate(object obj)
        {
            var template = obj as LabelTemplate;
            return _model.ValidateTemplate(template);
        }

        private void _currentSelector_SelectedItemChanged(object sender, EventArgs e)
        {
            var context = sender as FilterSelector;
            // A null sender or a cleared selection does nothing.
            if (context?.SelectedItem == null)
            {
                return;
            }

            // The template is set before the parent walk, so it applies even when no popup is
            // found.
            _model.SetCurrentTemplate(context.GetSelectedItem<LabelTemplate>());
            // Walks from the selector through a ContentControl and a FrameworkElement to the Popup
            // hosting it, then closes that popup; if any link in the chain is missing, the method
            // returns and leaves the popup as it is.
            var parent = context.Parent as ContentControl;
            if (parent == null)
            {
                return;
            }

            var frameworkElement = parent.Parent as FrameworkElement;
            if (frameworkElement == null)
            {
                return;
            }

            var popup = frameworkElement.Parent as Popup;
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }

        #region Bindable Properties

        /// <summary>
        /// A fixed set of six port counts stored as strings, created once per view model instance.
        /// </summary>
        public ObservableCollection<string> DefaultPortList { get; } = new ObservableCollection<string>
        {
            "6",
            "8",
            "12",
            "24",
            "36",
            "48"
        };

        #endregion
    }
}
