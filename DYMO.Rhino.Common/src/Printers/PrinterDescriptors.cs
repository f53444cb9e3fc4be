/*
 * Holds printer descriptors in an observable collection, so bound views see additions and
 * removals, and keeps the currently selected printer alongside. FindAvailableModels walks the
 * descriptors in order and returns each distinct Model once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DYMO.Rhino.Common.Interfaces;


namespace DYMO.Rhino.Common.Printers
{
    public class PrinterDescriptors : ObservableCollection<IPrinterDescriptor>
    {

        public PrinterDescriptors() : base()
        {
        }

        public PrinterDescriptors(List<IPrinterDescriptor> list) : base(list)
        {
        }

        public PrinterDescriptors(IEnumerable<IPrinterDescriptor> enumerable) : base(enumerable)
        {
        }

        public IPrinterDescriptor SelectedPrinter { get; set; }

        /// <summary>
        /// Find all Available Unique Printer Models in the Printer List
        /// </summary>
        /// <returns>List of Unique Printer Models</returns>
        public List<string> FindAvailableModels()
        {
            List<string> models = new List<string>();
            
            foreach(IPrinterDescriptor desc in this)
            {
                // The linear Contains check keeps first-seen order. For descriptors with models A,
                // B, A the result is A, B. An empty collection gives an empty list.
                if (!models.Contains(desc.Model))
                {
                    models.Add(desc.Model);
                }
            }

            return models;
        }   

    }
}
