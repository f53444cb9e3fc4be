/*
 * Code-behind for a WPF list of label templates that tracks which templates the user has selected
 * and hands them out as drag data. Selection changes in the list view either rebuild or extend the
 * selected collection, depending on whether Ctrl or Shift is held. A left-press handler passes the
 * clicked item and the current selection to PPTemplateStyleHelper for styling. SetDragData then
 * copies that selection into a TemplateDragDropData together with the editor icon.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.HelperClasses;
using DYMO.WPFCommon.HelperClasses.DragDropHelpers;

namespace DYMO.Rhino.PatchPanel.TemplateAdaptor
{
    /// <summary>
    /// Interaction logic for DisplayTemplate.xaml
    /// </summary>
    public partial class DisplayTemplate : UserControl, ITemplateDisplay, ISetDragData<List<LabelTemplate>>
    {
        /// <summary>
        /// Replaced with a new instance rather than cleared on each reset or plain click, so a
        /// reference read from SelectedTemplates earlier keeps the old contents.
        /// </summary>
        private ObservableCollection<LabelTemplate> _selectedTemplates;
        /// <summary>
        /// Set only by the ImageSource constructor; with the parameterless constructor it stays
        /// null and is passed on as null in drag data.
        /// </summary>
        private readonly ImageSource EditorIcon;

        public DisplayTemplate()
        {
            // InitializeComponent must run first, because CleanSelections and AddHandler both
            // touch PatchpanelListView, which the generated code assigns.
            InitializeComponent();
            CleanSelections();
            // The final true also delivers events that are already handled, so the press still
            // reaches HandleLeftKeyDownEvent when the list view has marked it handled.
            PatchpanelListView.AddHandler(PreviewMouseLeftButtonDownEvent,
                                         new RoutedEventHandler(HandleLeftKeyDownEvent),
                                         true);
        }

        public DisplayTemplate(ImageSource EditorIcon) : this()
        {
            this.EditorIcon = EditorIcon;
        }

        public ListView _TemplateListView
        {
            get { return PatchpanelListView; }
        }

        public ObservableCollection<LabelTemplate> SelectedTemplates
        {
            get { return _selectedTemplates; }
        }

        public void CleanSelections()
        {
            _selectedTemplates = new ObservableCollection<LabelTemplate>();
            PatchpanelListView.SelectedItems.Clear();
        }

        private void PatchpanelListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Either Ctrl or Shift counts as extending the selection.
            bool isControlHold = (Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0;
            if (_selectedTemplates == null)
            {
                _selectedTemplates = new ObservableCollection<LabelTemplate>();
            }
            // Without a modifier the selection restarts from only this event's added items; for
            // example, a plain click on B after A and C were selected leaves just B.
            if (!isControlHold)
            {
                _selectedTemplates = new ObservableCollection<LabelTemplate>();
            }
            foreach (var item in e.RemovedItems)
            {
                _selectedTemplates.Remove(item as LabelTemplate);
            }
            foreach (var item in e.AddedItems)
            {
                _selectedTemplates.Add(item as LabelTemplate);
            }
            PPTemplateStyleHelper<LabelTemplate>.UpdateStatus(sender as ListView);

        }

        public IDragDropData<List<LabelTemplate>> SetDragData(UIElement source)
        {
            // The copy is a snapshot, so later selection changes don't alter a drag already
            // started; with nothing selected the payload is an empty list.
            List<LabelTemplate> templates = new List<LabelTemplate>();
            if (SelectedTemplates != null && SelectedTemplates.Count > 0)
            {
                foreach (var template in SelectedTemplates)
                {
                    templates.Add(template);
                }
            }

            return new TemplateDragDropData
                       {
                           Data = templates,
                           EditorIcon = EditorIcon
                       };
        }

        private void HandleLeftKeyDownEvent(object sender, RoutedEventArgs args)
        {
            // A click usually lands on an inner element of the item template, so the visual tree
            // is walked upward to the containing ListViewItem; clicks outside any item are
            // ignored.
            ListViewItem clickedItem = VisualTreeHelpers.FindVisualParent<ListViewItem>(args.OriginalSource as DependencyObject);
            if (clickedItem != null)
            {
                PPTemplateStyleHelper<LabelTemplate>.ApplyStyleOnMouseDown(clickedItem, args, SelectedTemplates);
            }
        }


        public ScrollViewer scrollViewer
        {
            get 
            {
                // Yields the ScrollViewer found inside the list view's visual tree, or null when
                // none is found.
                var scrollViwer = VisualTreeHelpers.FindVisualChild<ScrollViewer>(PatchpanelListView);

                return scrollViwer != null ? scrollViwer : null;
            }
        }
    }

    /// <summary>
    /// Gives the LabelTemplate form of PPTemplateStyleHelper a non-generic type name.
    /// </summary>
    public class PPTemplateHelperClass : PPTemplateStyleHelper<LabelTemplate>
    {
    }
}
