/*
 * Mirrors selection onto the ListViewProperties.IsItemSelected attached flag when a list item is
 * pressed, so item styles can follow it. With Ctrl or Shift held, every caller-supplied selected
 * item is flagged and the pressed item's flag is toggled. Otherwise, if the pressed item is in the
 * ListView's own selection, that whole selection is flagged. If it is not, every flag is cleared.
 * Only realized containers are touched, because ContainerFromItem returns null for items whose
 * containers have not been generated.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using DYMO.WPFCommon.AttachedProperties;
using System.Collections;

namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// Style Helper to Set the Selection while using Keyboard
    /// </summary>
    public static class JobFileImageStyleHelper
    {
        /// <summary>
        /// To Change the Item Style
        /// </summary>
        /// <param name="lstControl">List View Control</param>
        /// <param name="currentItem">List View item</param>
        /// <param name="selectedItems">Selected Items of the ListView</param>
        public static void ApplyStyleOnMouseDown(ListView lstControl, ListViewItem currentItem, IEnumerable<object> selectedItems)
        {
            // Non-zero when either modifier is down, and also when both are held together.
            bool ShiftOrControlKeyIsPressed = (Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0;
            if (selectedItems != null && ShiftOrControlKeyIsPressed)
            {
                ChangeStyle(lstControl, selectedItems);

                // ChangeStyle has just flagged every realized caller-selected item. So the pressed
                // item's flag ends true if it was outside the caller's list, and false if it was
                // in it, which gives a Ctrl-click toggle. Contains compares the bound data item,
                // not the container.
                if (!selectedItems.Contains(currentItem.Content))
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
            else if (lstControl.SelectedItems.Contains(currentItem.Content))
            {
                // Pressing an item that is already selected keeps the whole current selection
                // flagged instead of collapsing it to one item.
                foreach (var selectedItem in lstControl.SelectedItems)
                {
                    ListViewItem itemContainer = lstControl.ItemContainerGenerator.ContainerFromItem(selectedItem) as ListViewItem;

                    if (itemContainer != null)
                        itemContainer.SetValue(ListViewProperties.IsItemSelectedProperty, true);
                }
            }
            else if (selectedItems == null || !selectedItems.Contains(currentItem.Content) || !lstControl.SelectedItems.Contains(currentItem.Content))
            {
                // This is reached whenever the earlier branches did not run, that is, when the
                // pressed item is outside the ListView's selection. Every realized item is
                // unflagged.
                foreach (var listViewItem in lstControl.Items)
                {
                    ListViewItem item = lstControl.ItemContainerGenerator.ContainerFromItem(listViewItem) as ListViewItem;
                    if (item != null)
                        item.SetValue(ListViewProperties.IsItemSelectedProperty, false);
                }
            }
        }

        /// <summary>
        /// To Change the item style
        /// </summary>
        /// <param name="lv">List View</param>
        /// <param name="selectedFiles">Selected List view Items</param>
        private static void ChangeStyle(ListView lv, IEnumerable<object> selectedFiles)
        {
            foreach (var file in selectedFiles)
            {
                // Items not present in this ListView are skipped, so a caller list holding foreign
                // objects is harmless.
                if (lv.Items.Contains(file))
                {
                    ListViewItem currentItem = lv.ItemContainerGenerator.ContainerFromItem(file) as ListViewItem;
                    if (currentItem != null)
                    {
                        currentItem.SetValue(ListViewProperties.IsItemSelectedProperty, true);
                    }
                }
            }
        }
    }
}
