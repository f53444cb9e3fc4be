/*
 * Keeps the ListViewProperties.IsItemSelected attached flag of label-template list items in step
 * with selection when an item is pressed. The handler walks up the visual tree from the pressed
 * ListViewItem to its ListView. With Ctrl or Shift held, it flags every template in
 * SelectedTemplates and toggles the pressed one. Otherwise it flags the ListView's selection or,
 * for an item outside that selection, clears all flags through UpdateStatus. The class holds no
 * state, and each method touches only containers the ListView has realized.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.AttachedProperties;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.Common.HelperClasses
{
    public class PPTemplateStyleHelper<T> where T : LabelTemplate
    {
        public static void ApplyStyleOnMouseDown(object sender, RoutedEventArgs args, ObservableCollection<T> SelectedTemplates)
        {
            // sender is treated as the pressed ListViewItem. The method does nothing when no
            // ListView is found above it.
            ListViewItem currentItem = sender as ListViewItem;
            ListView lstViewControl = VisualTreeHelpers.FindVisualParent<ListView>(currentItem);
            if (lstViewControl == null) return;

            bool ShiftOrControlKeyIsPressed = (Keyboard.Modifiers &
                (ModifierKeys.Control | ModifierKeys.Shift)) != 0;
            // The null test is on the ListView's own SelectedItems, while SelectedTemplates is
            // enumerated directly inside the branch.
            if (lstViewControl.SelectedItems != null && ShiftOrControlKeyIsPressed)
            {
                ChangeStyle(lstViewControl, SelectedTemplates);
                // ChangeStyle has just flagged every realized selected template. So the pressed
                // one ends flagged if it was outside SelectedTemplates and unflagged if it was
                // inside, giving a Ctrl-click toggle.
                if (!SelectedTemplates.Contains(currentItem.Content))
                {
                    currentItem.SetValue(ListViewProperties.IsItemSelectedProperty, true);
                }
                else
                {
                    if ((bool)currentItem.GetValue(ListViewProperties.IsItemSelectedProperty) == true)
                        currentItem.SetValue(ListViewProperties.IsItemSelectedProperty, false);
                }
                return;
            }
            else if (lstViewControl.SelectedItems.Contains(currentItem.Content))
            {
                // Pressing an already selected item keeps every selected item flagged rather than
                // narrowing to the pressed one.
                foreach (var selectedItem in lstViewControl.SelectedItems)
                {
                    ListViewItem itemContainer = lstViewControl.ItemContainerGenerator.ContainerFromItem(selectedItem) as ListViewItem;

                    if (itemContainer != null)
                        itemContainer.SetValue(ListViewProperties.IsItemSelectedProperty, true);
                }
            }
            else if (!SelectedTemplates.Contains(currentItem.Content) || !lstViewControl.SelectedItems.Contains(currentItem.Content))
            {
                // Reached when the pressed template is outside the ListView selection, so every
                // realized item is unflagged.
                UpdateStatus(lstViewControl);
            }
        }

        /// <summary>
        /// The parameter is typed object and cast, so anything other than a ListView throws
        /// InvalidCastException.
        /// </summary>
        private static void ChangeStyle(object listBoxControl, ObservableCollection<T> SelectedTemplates)
        {
            ListView lstControl = (ListView)listBoxControl;

            foreach (var file in SelectedTemplates)
            {
                if (lstControl.Items.Contains(file))
                {
                    ListViewItem currentItem = lstControl.ItemContainerGenerator.ContainerFromItem(file) as ListViewItem;
                    if (currentItem != null)
                    {
                        currentItem.SetValue(ListViewProperties.IsItemSelectedProperty, true);
                    }
                }
            }
        }

        /// <summary>
        /// Public, so it can also be called outside the mouse-down handler to clear the flag on
        /// every realized item.
        /// </summary>
        public static void UpdateStatus(ListView lstViewControl)
        {
            foreach (var listViewItem in lstViewControl.Items)
            {
                ListViewItem item = lstViewControl.ItemContainerGenerator.ContainerFromItem(listViewItem) as ListViewItem;
                if (item != null)
                    item.SetValue(ListViewProperties.IsItemSelectedProperty, false);
            }
        }
    }
}
