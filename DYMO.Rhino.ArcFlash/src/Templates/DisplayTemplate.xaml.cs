/*
 * A list view control for arc flash templates that tracks its selection itself and hands the
 * selected LabelTemplates out for drag and drop. The selection collection is changed by
 * SelectionChanged, reset by CleanSelections, and passed to the style helper on mouse down. The
 * attached IsSingleSelection property switches the list between single and multiple selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.WPFCommon.HelperClasses;
using DYMO.WPFCommon.HelperClasses.DragDropHelpers;
using System.Collections.Generic;

namespace DYMO.Rhino.ArcFlash.Templates
{
    public partial class DisplayTemplate : UserControl, ITemplateDisplay, ISetDragData<List<LabelTemplate>>
    {
        private readonly ImageSource _editorIcon;

        /// <summary>
        /// When set on a DisplayTemplate, the callback switches the list between Single and
        /// Multiple selection. On any other element it has no effect.
        /// </summary>
        public static readonly DependencyProperty IsSingleSelectionProperty = DependencyProperty.RegisterAttached(
        name: "IsSingleSelection",
        propertyType: typeof(bool),
        ownerType: typeof(DisplayTemplate),
        defaultMetadata: new FrameworkPropertyMetadata(
            propertyChangedCallback: DisplayTemplate.OnIsSingleSelection));

        public static bool GetIsSingleSelection(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSingleSelectionProperty);
        }

        public static void SetIsSingleSelection(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSingleSelectionProperty, value);
        }

        private static void OnIsSingleSelection(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var curr = obj as DisplayTemplate;
            if (curr != null)
            {
                curr.TemplateListView.SelectionMode = GetIsSingleSelection(curr) ? SelectionMode.Single : SelectionMode.Multiple;
            }
        }

        /// <summary>
        /// Holds the selected templates in selection order. It is replaced, not cleared, on a
        /// reset, so earlier references to it no longer follow the selection.
        /// </summary>
        private ObservableCollection<ArcFlashTemplate> _selectedArcTemplates = new ObservableCollection<ArcFlashTemplate>();

        public DisplayTemplate()
        {
            this.InitializeComponent();
            CleanSelections();

            // With handledEventsToo set, the handler still runs when list items have already
            // marked the click as handled.
            this.TemplateListView.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new RoutedEventHandler(HandleLeftKeyDownEvent), handledEventsToo: true);
        }

        public DisplayTemplate(ImageSource editorIcon)
            : this()
        {
            _editorIcon = editorIcon;
        }

        public ListView _TemplateListView
        {
            get { return this.TemplateListView; }
        }

        /// <summary>
        /// A new collection is built on each read. Null entries, which come from items that were
        /// not ArcFlashTemplate, are skipped.
        /// </summary>
        public ObservableCollection<LabelTemplate> SelectedTemplates
        {
            get
            {
                ObservableCollection<LabelTemplate> labelTemplates = new ObservableCollection<LabelTemplate>();
                foreach (ArcFlashTemplate tmplt in _selectedArcTemplates)
                {
                    if (tmplt != null)
                        labelTemplates.Add(tmplt.LabelTemplate);
                }
                return labelTemplates;
            }
        }

        /// <summary>
        /// Resets both the tracked collection and the list view's own selection, so that the two
        /// stay in step.
        /// </summary>
        public void CleanSelections()
        {
            _selectedArcTemplates = new ObservableCollection<ArcFlashTemplate>();
            TemplateListView.SelectedItems.Clear();
        }
        
        private void TemplateListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Without Ctrl or Shift, outside Multiple mode, the click starts a new selection. With
            // either key held, or in Multiple mode, added items are appended to the current one.
            if (((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == 0)
                && TemplateListView.SelectionMode != SelectionMode.Multiple)
                _selectedArcTemplates = new ObservableCollection<ArcFlashTemplate>();

            // Removed items are taken out before added items are appended, so a template that is
            // both removed and added ends up in the list.
            foreach (var item in e.RemovedItems)
                _selectedArcTemplates.Remove(item as ArcFlashTemplate);

            foreach (var item in e.AddedItems)
                _selectedArcTemplates.Add(item as ArcFlashTemplate);

            TemplateStyleHelper<ArcFlashTemplate>.UpdateStatus(sender as ListView);
        }

        /// <summary>
        /// Copies the current selection into a new list, together with the editor icon. With no
        /// selection, the list is empty.
        /// </summary>
        public IDragDropData<List<LabelTemplate>> SetDragData(UIElement source)
        {
            List<LabelTemplate> _selectedTemplates = new List<LabelTemplate>();

            if (SelectedTemplates != null && SelectedTemplates.Count > 0)
                foreach (LabelTemplate template in SelectedTemplates)
                    _selectedTemplates.Add(template);

            return new TemplateDragDropData
            {
                EditorIcon = _editorIcon,
                Data = _selectedTemplates
            };
        }
       
        private void HandleLeftKeyDownEvent(object sender, RoutedEventArgs args)
        {
            // Finds the ListViewItem that contains the clicked element. Clicks outside any item
            // are ignored.
            var curr = VisualTreeHelpers.FindVisualParent<ListViewItem>(args.OriginalSource as DependencyObject);
            if (curr != null)
                TemplateStyleHelper<ArcFlashTemplate>.ApplyStyleOnMouseDown(curr, args, _selectedArcTemplates);
        }

        /// <summary>
        /// The ScrollViewer inside the list view's visual tree is looked up again on each access.
        /// </summary>
        public ScrollViewer scrollViewer
        {
            get { return VisualTreeHelpers.FindVisualChild<ScrollViewer>(this.TemplateListView); }
        }
    }
}
