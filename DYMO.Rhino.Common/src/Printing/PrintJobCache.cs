using System;
using System.Collections.Generic;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.Printing
{
    /// <summary>
    /// One print job kept while it prints, so it can be resumed after an interruption: the
    /// printer, the pages, the options and print settings, the label type and the cassette it was
    /// made for. The options are copied, so the job can change them without touching the
    /// caller's.
    /// </summary>
    public class PrintJobCache : ICloneable
    {
        public PrintJobCache(IDYMOPrinter printer, List<Label> labels, IPrintingOptions printOptions, DZPrintParams printParams,
            ILabelType labelType, IDZConsumable cassette, bool isAutoCutSupported)
        {
            Printer = printer;
            Labels = labels;
            PrintOptions = printOptions == null ? null : (IPrintingOptions)printOptions.Clone();
            PrintParams = printParams;
            LabelType = labelType;
            Cassette = cassette;
            IsAutoCutSupported = isAutoCutSupported;
        }

        public IDYMOPrinter Printer { get; set; }

        public List<Label> Labels { get; set; }

        public IPrintingOptions PrintOptions { get; set; }

        public DZPrintParams PrintParams { get; set; }

        public ILabelType LabelType { get; private set; }

        public IDZConsumable Cassette { get; private set; }

        public bool IsAutoCutSupported { get; private set; }

        /// <summary>
        /// A job can no longer print once its printer is gone or disconnected, or it has no pages
        /// left.
        /// </summary>
        public bool IsStale
        {
            get { return Printer == null || !Printer.IsConnected || Labels == null || Labels.Count == 0; }
        }

        /// <summary>
        /// The copy has its own page list and options; the labels themselves are shared.
        /// </summary>
        public object Clone()
        {
            return new PrintJobCache(Printer, Labels == null ? null : new List<Label>(Labels), PrintOptions, PrintParams,
                LabelType, Cassette, IsAutoCutSupported);
        }
    }
}
