// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): routed event data for incompatible data.
using System.Windows;

namespace DYMO.WPFCommon.RoutedEvents
{
    /// <summary>
    /// Raised by an element (e.g. a barcode) that was given data it cannot show; OriginalSource is
    /// that element.
    /// </summary>
    public class InCompatibleDataSelectionEventArgs : RoutedEventArgs
    {
        public InCompatibleDataSelectionEventArgs(RoutedEvent routedEvent, object source, string elementName, string message)
            : base(routedEvent, source)
        {
            ElementName = elementName;
            Message = message;
        }

        /// <summary>Name of the element, used to remember a hidden help balloon.</summary>
        public string ElementName { get; private set; }

        public string Message { get; private set; }
    }
}
