/*
 * Code-behind for a template list that keeps its own list of selected RTK templates beside the
 * ListView's selection. Selection changes update that list, and Multiple mode or a held modifier
 * key decides whether it accumulates. A shared style helper refreshes item appearance on both
 * selection changes and mouse-down. Dragging hands out the selected label templates together with
 * the editor icon, and an attached property switches the list between single and multiple
 * selection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.HelperClasses;
using DYMO.WPFCommon.HelperClasses.DragDropHelpers;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.RightToKnow.Templates
{
    public partial class DisplayTemplate : UserControl, ITemplateDisplay, DYMO.WPFCommon.HelperClasses.DragDropHelpers.ISetDragData<List<LabelTemplate>>
    {
        private readonly ImageSource _editorIcon;

        /// <summary>
        /// Registered as an attached property with a change callback, so setting it on a
        /// DisplayTemplate switches its ListView's selection mode; on any other element the
        /// callback does nothing.
        /// </summary>
        public static readonly DependencyProperty IsSingleSelectionProperty = DependencyProperty.RegisterAttached("IsSingleSelection", typeof(bool), typeof(DisplayTemplate), new FrameworkPropertyMetadata(OnIsSingleSelection));

        public static bool GetIsSingleSelection(DependencyObject obj) {
            return (bool)obj.GetValue(IsSingleSelectionProperty);
        }

        public static void SetIsSingleSelection(DependencyObject obj, bool value) {
            obj.SetValue(IsSingleSelectionProperty, value);
        }

        private static void OnIsSingleSelection(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            DisplayTemplate ctrl = obj as DisplayTemplate;

            if (ctrl == null)
                return;

            ctrl.TemplateListView.SelectionMode = GetIsSingleSelection(ctrl) ? SelectionMode.Single : SelectionMode.Multiple;
        }

        /// <summary>
        /// Kept parallel to TemplateListView.SelectedItems; it can hold null entries when an added
        /// item is not an RTKTemplate, and SelectedTemplates skips those.
        /// </summary>
        private ObservableCollection<RTKTemplate> _selectedRtkTemplates = new ObservableCollection<RTKTemplate>();

        public DisplayTemplate() {
            InitializeComponent();

            // Passing true receives mouse-down events even after the list items have marked them
            // handled, so the style helper still sees left clicks.
            this.TemplateListView.AddHandler(ListBoxItem.PreviewMouseLeftButtonDownEvent, new RoutedEventHandler(this.HandleLeftKeyDownEvent), true);
        }

        public DisplayTemplate(ImageSource editorIcon) : this() => _editorIcon = editorIcon;

        public ListView _TemplateListView => this.TemplateListView;

        /// <summary>
        /// Built fresh on every read, so callers get a snapshot, and SetDragData's several reads
        /// each produce a separate collection.
        /// </summary>
        public ObservableCollection<LabelTemplate> SelectedTemplates {
            get {
                ObservableCollection<LabelTemplate> result = new ObservableCollection<LabelTemplate>();
                foreach (RTKTemplate selectedRtkTemplate in _selectedRtkTemplates)
                {
                    if (selectedRtkTemplate != null)
                        result.Add(selectedRtkTemplate.LabelTemplate);
                }
                return result;
            }
        }

        public void CleanSelections() {
            // The list is replaced before SelectedItems is cleared, so removals reported by the
            // resulting selection change find nothing in the new empty list.
            _selectedRtkTemplates = new ObservableCollection<RTKTemplate>();
            this.TemplateListView.SelectedItems.Clear();
        }

        private void TemplateListView_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // With Ctrl or Shift held, or in Multiple mode, the selection accumulates; otherwise it
            // restarts with just the newly added items.
            bool keepSelection = (Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0
                || this.TemplateListView.SelectionMode == SelectionMode.Multiple;

            if (_selectedRtkTemplates == null)
                _selectedRtkTemplates = new ObservableCollection<RTKTemplate>();

            if (!keepSelection)
                _selectedRtkTemplates = new ObservableCollection<RTKTemplate>();

            // Removed items are taken out, so a deselected template leaves the list.
            foreach (object removedItem in e.RemovedItems)
                _selectedRtkTemplates.Remove(removedItem as RTKTemplate);

            foreach (object addedItem in e.AddedItems)
                _selectedRtkTemplates.Add(addedItem as RTKTemplate);

            TemplateStyleHelper<RTKTemplate>.UpdateStatus(sender as ListView);
        }

        public IDragDropData<List<LabelTemplate>> SetDragData(UIElement source) {
            List<LabelTemplate> data = new List<LabelTemplate>();
            // When nothing is selected the drag data is an empty list, not null.
            if (SelectedTemplates != null && SelectedTemplates.Count > 0)
                data.AddRange(SelectedTemplates);
            return new TemplateDragDropData() {
                Data = data,
                EditorIcon = _editorIcon
            };
        }

        private void HandleLeftKeyDownEvent(object sender, RoutedEventArgs args) {
            // Clicks that land outside any ListViewItem, such as on empty space, are ignored.
            if (!(VisualTreeHelpers.FindVisualParent<ListViewItem>(args.OriginalSource as DependencyObject) is ListViewItem visualParent))
                return;
            TemplateStyleHelper<RTKTemplate>.ApplyStyleOnMouseDown(visualParent, args, this._selectedRtkTemplates);
        }

        /// <summary>
        /// Searched for in the visual tree on every read rather than cached.
        /// </summary>
        public ScrollViewer scrollViewer => VisualTreeHelpers.FindVisualChild<ScrollViewer>(this.TemplateListView);
    }

    /// <summary>
    /// A named item with a selection flag that notifies bindings when it changes.
    /// </summary>
    public class LabelObjectWrapper : BasePropertyNotify
    {
        private bool _isSelected;

        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                this._isSelected = value;
                this.OnPropertyChanged(nameof(IsSelected));
            }
        }

        public string Name { get; set; }

        public LabelObjectWrapper(string name)
        {
            Name = name;
        }
    }
}
