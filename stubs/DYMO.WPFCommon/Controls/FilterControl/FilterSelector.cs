// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): picker that filters and selects an item.
using System;
using System.Windows;
using System.Windows.Controls;

namespace DYMO.WPFCommon.Controls.FilterControl
{
    /// <summary>
    /// Bordered picker over TemplateData. The filter and list visuals are not rebuilt; the selection
    /// is held in SelectedItem and announced by SelectedItemChanged.
    /// </summary>
    public class FilterSelector : Border
    {
        private object _selectedItem;

        public event EventHandler SelectedItemChanged;

        public IFilterData TemplateData { get; set; }

        /// <summary>Items failing this predicate are not offered.</summary>
        public Predicate<object> ValidationPredicate { get; set; }

        public Style ListViewStyle { get; set; }

        public string NoResultsMessage { get; set; }

        /// <summary>
        /// Setting an item that fails ValidationPredicate is ignored.
        /// </summary>
        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (value != null && ValidationPredicate != null && !ValidationPredicate(value))
                {
                    return;
                }
                if (!Equals(_selectedItem, value))
                {
                    _selectedItem = value;
                    EventHandler handler = SelectedItemChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        public T GetSelectedItem<T>() where T : class
        {
            return _selectedItem as T;
        }
    }
}
