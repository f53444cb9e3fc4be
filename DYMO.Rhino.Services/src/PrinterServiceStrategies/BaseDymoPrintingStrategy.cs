using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.WPFCommon.DataSourceClasses;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.Services.PrinterServiceStrategies
{
    /// <summary>
    /// Base of the strategies that print on DYMO label printers: the services a strategy reads,
    /// and the labels a job prints, one for each data row asked for.
    /// </summary>
    public abstract class BaseDymoPrintingStrategy : IPrintingStrategy
    {
        #region Imports

        [Import]
        protected ILabelService LabelService { get; set; }

        [Import]
        protected IDataMappingService DataMappingService { get; set; }

        [Import]
        protected IDataService DataService { get; set; }

        [Import]
        protected IEditorStateService EditorStateService { get; set; }

        [Import]
        protected ILabelTypeService LabelTypeService { get; set; }

        [Import]
        protected ISKUService ConsumableService { get; set; }

        [Import]
        protected IPrinterService PrinterService { get; set; }

        [Import]
        protected IDYMOLogging Logger { get; set; }

        [Import]
        protected IRhinoUserInteractionService InteractionService { get; set; }

        #endregion

        public abstract EPrintingStrategyMethod StrategyType { get; }

        public void Print(IPrintingOptions printOptions)
        {
            Logger.Info(string.Format("Printing: {0} copies with the {1} strategy", printOptions.CopyCount, StrategyType));
            PrintLabels(printOptions);
        }

        public abstract void PrintLabels(IPrintingOptions printOptions);

        /// <summary>
        /// One copy of the label for each data row in the options' page list (zero-based row
        /// numbers; all rows when the list is empty), with the row's data mapped in. Without data
        /// the label itself is the only page.
        /// </summary>
        protected List<Label> GetLabelsToPrint(Label label, DataMappingListCollection dataMapping, IPrintingOptions printOptions)
        {
            DataTable table = DataService != null ? DataService.CurrentDataTable : null;
            if (table == null || table.Rows.Count == 0)
            {
                return new List<Label> { label };
            }
            IEnumerable<int> rows = printOptions.PageNumberList != null && printOptions.PageNumberList.Count > 0
                ? printOptions.PageNumberList.Where(row => row >= 0 && row < table.Rows.Count)
                : Enumerable.Range(0, table.Rows.Count);
            var labels = new List<Label>();
            foreach (int row in rows)
            {
                Label page = label.Clone();
                DataMappingHelper.MapData(page, table.Rows[row], dataMapping, DataMappingService.IsImportedData);
                labels.Add(page);
            }
            return labels;
        }
    }
}
