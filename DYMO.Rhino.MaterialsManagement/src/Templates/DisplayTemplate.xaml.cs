/*
 * Code-behind for the template list. It keeps its own collection of selected
 * MaterialsManagementTemplate items, exposes their LabelTemplates, and packages them as drag data
 * together with the editor icon. Selection changes either rebuild that collection or amend it,
 * depending on whether Shift or Ctrl is held. A mouse-down handler passes the clicked item and the
 * current selection to a shared style helper.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.HelperClasses;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Markup;
using DYMO.WPFCommon.HelperClasses.DragDropHelpers;

namespace DYMO.Rhino.MaterialsManagement.Templates
{
	/// <summary>
	/// Interaction logic for DisplayTemplate.xaml
	/// </summary>
    public partial class DisplayTemplate : UserControl, ITemplateDisplay, ISetDragData<List<LabelTemplate>>
    {
        /// <summary>
        /// This collection is replaced rather than cleared, so a reference taken earlier keeps the
        /// old items.
        /// </summary>
        private ObservableCollection<MaterialsManagementTemplate> _selectedMatTemplates;

        private readonly ImageSource _editorIcon;
        

        public DisplayTemplate()
        {
            InitializeComponent();

            CleanSelections();

            // Passing true makes the handler run even after the ListView has marked the event
            // handled.
            TemplateListView.AddHandler(PreviewMouseLeftButtonDownEvent, new RoutedEventHandler(HandleLeftKeyDownEvent), true);
        }

        /// <summary>
        /// The parameterless constructor leaves the icon null, so drag data from such an instance
        /// carries no icon.
        /// </summary>
        public DisplayTemplate(ImageSource editorIcon) : this()
        {
            _editorIcon = editorIcon;
        }
        #region ITemplateDisplay Members

        public ListView _TemplateListView
        {
            get
            {
                return TemplateListView;
            }
        }

       

        /// <summary>
        /// A new collection is built on each read, so changes made to the result do not affect the
        /// selection.
        /// </summary>
        public ObservableCollection<LabelTemplate> SelectedTemplates
        {
            get
            {
                var result = new ObservableCollection<LabelTemplate>();
                foreach (var item in _selectedMatTemplates)
                {
                    result.Add(item.LabelTemplate);
                }
                return result;
            }
        }

        public void CleanSelections()
        {
            _selectedMatTemplates = new ObservableCollection<MaterialsManagementTemplate>();
            TemplateListView.SelectedItems.Clear();
        }

        #endregion

        private void TemplateListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Without Shift or Ctrl the collection starts empty, so only items added by this event
            // remain. For example, a plain click moving from A to B leaves [B]; with Ctrl held, A
            // is removed only if it was deselected. An item that isn't a
            // MaterialsManagementTemplate becomes null through the `as` cast.
            if ((Keyboard.Modifiers & (ModifierKeys.Shift | ModifierKeys.Control)) == 0)
            {
                _selectedMatTemplates = new ObservableCollection<MaterialsManagementTemplate>();
            }
            foreach (var lbi in e.RemovedItems)
            {
                _selectedMatTemplates.Remove(lbi as MaterialsManagementTemplate);
            }
            foreach (var lbi in e.AddedItems)
            {
                _selectedMatTemplates.Add(lbi as MaterialsManagementTemplate);
            }

            TemplateStyleHelper<MaterialsManagementTemplate>.UpdateStatus(sender as ListView);
        }

        #region ISetDragData<List<LabelTemplate>> Members

        public IDragDropData<List<LabelTemplate>> SetDragData(UIElement source)
        {
            var templates = new List<LabelTemplate>();

            // An empty selection still produces drag data, holding an empty list.
            if (SelectedTemplates != null && SelectedTemplates.Count > 0)
            {
                foreach(var labelTemplate in SelectedTemplates)
                    templates.Add(labelTemplate);
            }
           
            return new TemplateDragDropData { Data = templates, EditorIcon = _editorIcon };
        }

        #endregion

        public ScrollViewer scrollViewer 
        {
            get 
            {
                return TemplateListView.FindVisualChild<ScrollViewer>();
            }
        }

        private void HandleLeftKeyDownEvent(object sender, RoutedEventArgs args)
        {
            // Walks up from the element under the pointer to its ListViewItem, so a click on empty
            // list space finds none and does nothing.
            var currentContainer = (args.OriginalSource as DependencyObject).FindVisualParent<ListViewItem>();
            if (currentContainer != null)
            {
                TemplateStyleHelper<MaterialsManagementTemplate>.ApplyStyleOnMouseDown(currentContainer, args, _selectedMatTemplates);
            }
        }
    }
}
