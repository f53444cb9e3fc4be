/*
 * Defines attached properties for WPF elements, mostly DataGrid parts. ScrollSelectedItemIntoView
 * is the only property with behavior: its change callback adds or removes one static
 * SelectionChanged handler on a DataGrid, and that handler scrolls a newly selected item into
 * view. Every other property is a plain boolean flag with no callback, so setting it only stores
 * the value on the element. Because each handler is static and shared, no per-grid state is kept;
 * whether a grid is subscribed follows only from its current property value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DYMO.Prism.Common.AttachedProperties
{
    public static class DataGridProperties
    {
        /// <summary>
        /// The default is false and a change callback is attached. WPF raises the callback only
        /// when the effective value actually changes, so setting true twice subscribes once and the
        /// handler is never added twice.
        /// </summary>
        public static readonly DependencyProperty ScrollSelectedItemIntoViewProperty =
        DependencyProperty.RegisterAttached("ScrollSelectedItemIntoView", typeof(bool), typeof(DataGridProperties), new FrameworkPropertyMetadata(false, OnScrollSelectedItemIntoViewChanged));

        public static bool GetScrollSelectedItemIntoView(DependencyObject obj)
        {
            return (bool)obj.GetValue(ScrollSelectedItemIntoViewProperty);
        }

        public static void SetScrollSelectedItemIntoView(DependencyObject obj, bool value)
        {
            obj.SetValue(ScrollSelectedItemIntoViewProperty, value);
        }

        /// <summary>
        /// Runs on every change of ScrollSelectedItemIntoView. Setting the property to true on any
        /// element that is not a DataGrid throws. Setting false on such an element raises no
        /// callback, because false is already the default and the value does not change.
        /// </summary>
        private static void OnScrollSelectedItemIntoViewChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DataGrid dg = obj as DataGrid;
            if (dg == null)
            {
                throw new Exception("ScrollSelectedItemIntoView property can only be attached to a DataGrid");
            }

            // True adds the shared handler and false removes it. Removing a handler that was never
            // added does nothing, so switching false to true to false leaves the grid exactly as
            // it started.
            if ((bool)args.NewValue)
            {
                dg.SelectionChanged += dg_SelectionChanged;
            }
            else
            {
                dg.SelectionChanged -= dg_SelectionChanged;
            }
        }

        /// <summary>
        /// The sender is the DataGrid the handler was attached to, so one static method serves
        /// every grid that has the property enabled.
        /// </summary>
        private static void dg_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change that only deselects leaves AddedItems empty, and nothing scrolls. When
            // several rows are added at once, such as three rows picked with Shift, only the item
            // at index 0 is scrolled into view.
            if (e.AddedItems.Count > 0)
            {
                (sender as DataGrid).ScrollIntoView(e.AddedItems[0]);
            }
        }

        /// <summary>
        /// This flag and the others like it are registered without metadata, so each defaults to
        /// false. No callback runs when they change; reading and writing them only goes through
        /// GetValue and SetValue on the target object.
        /// </summary>
        public static readonly DependencyProperty IsMouseOverParentColumnProperty =
        DependencyProperty.RegisterAttached("IsMouseOverParentColumn",  typeof(Boolean),  typeof(DataGridProperties));
        public static bool GetIsMouseOverParentColumn(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMouseOverParentColumnProperty);
        }
        public static void  SetIsMouseOverParentColumn(DependencyObject obj, bool  value)
        {
            obj.SetValue(IsMouseOverParentColumnProperty,  value);
        }

        public static readonly DependencyProperty IsMouseOverGridCellColumnHeaderProperty =
        DependencyProperty.RegisterAttached("IsMouseOverGridCellColumnHeader",  typeof(Boolean),  typeof(DataGridProperties));
        public static bool GetIsMouseOverGridCellColumnHeader(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMouseOverGridCellColumnHeaderProperty);
        }
        public static void  SetIsMouseOverGridCellColumnHeader(DependencyObject obj, bool  value)
        {
            obj.SetValue(IsMouseOverGridCellColumnHeaderProperty,  value);
        }

        public static readonly DependencyProperty IsMouseOverGridCellRowHeaderProperty =
        DependencyProperty.RegisterAttached("IsMouseOverGridCellRowHeader",  typeof(Boolean),  typeof(DataGridProperties));
        public static bool GetIsMouseOverGridCellRowHeader(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMouseOverGridCellRowHeaderProperty);
        }
        public static void  SetIsMouseOverGridCellRowHeader(DependencyObject obj, bool  value)
        {
            obj.SetValue(IsMouseOverGridCellRowHeaderProperty,  value);
        }

        public static readonly DependencyProperty IsMouseOverGridRowHeaderButtonProperty =
        DependencyProperty.RegisterAttached("IsMouseOverGridRowHeaderButton",  typeof(Boolean),  typeof(DataGridProperties));
        public static bool GetIsMouseOverGridRowHeaderButton(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMouseOverGridRowHeaderButtonProperty);
        }
        public static void  SetIsMouseOverGridRowHeaderButton(DependencyObject obj, bool  value)
        {
            obj.SetValue(IsMouseOverGridRowHeaderButtonProperty,  value);
        }

        public static readonly DependencyProperty IsMouseOverGridColumnHeaderButtonProperty =
        DependencyProperty.RegisterAttached("IsMouseOverGridColumnHeaderButton",  typeof(Boolean),  typeof(DataGridProperties));
        public static bool GetIsMouseOverGridColumnHeaderButton(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMouseOverGridColumnHeaderButtonProperty);
        }
        public static void  SetIsMouseOverGridColumnHeaderButton(DependencyObject obj, bool  value)
        {
            obj.SetValue(IsMouseOverGridColumnHeaderButtonProperty,  value);
        }

        public static readonly DependencyProperty IsMouseOverGridRowHeaderProperty =
        DependencyProperty.RegisterAttached("IsMouseOverGridRowHeader",  typeof(Boolean),  typeof(DataGridProperties));
        public static bool GetIsMouseOverGridRowHeader(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMouseOverGridRowHeaderProperty);
        }
        public static void  SetIsMouseOverGridRowHeader(DependencyObject obj, bool  value)
        {
            obj.SetValue(IsMouseOverGridRowHeaderProperty,  value);
        }

        #region DataGridCell

        /// <summary>
        /// These two cell and row selection flags are registered the same way, with no callback, so
        /// no code in this class ever sets them.
        /// </summary>
        public static readonly DependencyProperty IsDataGridCellSelectedProperty =
                    DependencyProperty.RegisterAttached("IsDataGridCellSelected",  typeof(Boolean),  typeof(DataGridProperties));
                public static bool GetIsDataGridCellSelected(DependencyObject obj)
                {
                    return (bool)obj.GetValue(IsDataGridCellSelectedProperty);
                }
                public static void  SetIsDataGridCellSelected(DependencyObject obj, bool  value)
                {
                    obj.SetValue(IsDataGridCellSelectedProperty,  value);
                }

        public static readonly DependencyProperty IsDataGridRowNotSelectedProperty =
                    DependencyProperty.RegisterAttached("IsDataGridRowNotSelected",  typeof(Boolean),  typeof(DataGridProperties));
                public static bool GetIsDataGridRowNotSelected(DependencyObject obj)
                {
                    return (bool)obj.GetValue(IsDataGridRowNotSelectedProperty);
                }
                public static void  SetIsDataGridRowNotSelected(DependencyObject obj, bool  value)
                {
                    obj.SetValue(IsDataGridRowNotSelectedProperty,  value);
                }

        #endregion //DataGridCell Properties
    }
}
