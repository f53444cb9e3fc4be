/*
 * Sends labels to a DYMO label printer and keeps a first-in, first-out queue of print job
 * snapshots so that an interrupted job, or one that must pause for a manual cut, can restart from
 * a given page. PrintLabels collects the current label, options, printer and cartridge into a
 * PrintJobCache, enqueues it and gives a clone to a BackgroundWorker. The worker's handler passes
 * page preparation and printing back to the UI dispatcher. After that, printer status events move
 * the queue along: Finished either dequeues the head job or publishes a PausedToCut interrupt,
 * while Cancelled and unhandled errors dequeue. An interrupt shows a dialog, and its result
 * decides whether ResumePrinting rebuilds the remaining pages and starts again. The
 * InPrintErrorState flag and the interrupt-event subscription are the shared state that keeps this
 * cycle to one dialog at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Printer.Communication.Base;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.Events;
using DYMO.Printer.Communication.Base.Exceptions;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Printing;
using DYMO.Rhino.Services.Resources.LocalizationResources;
using DYMO.WPFCommon.DataSourceClasses;
using Microsoft.Practices.Prism.Events;
using DYMO.Rhino.Common.Enums;
using TapeCutMode = DYMO.Common.TapeCutMode;

namespace DYMO.Rhino.Services.PrinterServiceStrategies
{
    /// <summary>
    /// Exported to MEF as an IPrintingStrategy. The event aggregator arrives through property
    /// import after construction, so no event is available inside the constructor.
    /// </summary>
    [Export(typeof (IPrintingStrategy))]
    public class XTLPrintingStrategy : BaseDymoPrintingStrategy, ISupportsPrintJobCache
    {
        #region Variables

        private IEventAggregator _eventAggregator;
        private PrintInterruptViewModel _printInterruptVM;
        /// <summary>
        /// Holds snapshots of jobs not yet finished. The head entry is treated as the job in
        /// progress. Entries are removed by the stale sweep in PrintLabels, by status events, by a
        /// cancelled interrupt, by XPS writer failures and by ResumePrinting.
        /// </summary>
        private Queue<PrintJobCache> _printJobCacheQueue;

        #endregion

        [ImportingConstructor]
        public XTLPrintingStrategy()
        {
            // The 5 is only the starting capacity; Queue grows beyond it when more jobs are
            // enqueued.
            PrintJobCacheQueue = new Queue<PrintJobCache>(5);
        }

        public override EPrintingStrategyMethod StrategyType
        {
            get { return EPrintingStrategyMethod.XTL; }
        }

        [Import]
        private IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            // Runs when MEF injects the aggregator. It looks up both events and subscribes the
            // status handler, so StartPrinting and every status handler depend on this import
            // having already happened.
            set
            {
                _eventAggregator = value;
                PrintingInterruptEvent = _eventAggregator.GetEvent<PrintingInterruptEvent>();
                PrintStatusChangedEvent = _eventAggregator.GetEvent<PrintStatusChangedEvent>();
                PrintStatusChangedEvent.Subscribe(HandlePrintStatusChangedEvent);
            }
        }

        private PrintingInterruptEvent PrintingInterruptEvent { get; set; }
        private PrintStatusChangedEvent PrintStatusChangedEvent { get; set; }

        protected PrintInterruptViewModel PrintInterruptVM
        {
            // Created once and then reused, so LabelToResumeFrom and the other dialog state stay
            // the same across interrupt callbacks until HandlePrintingInterrupt resets them.
            get { return _printInterruptVM ?? (_printInterruptVM = new PrintInterruptViewModel()); }
        }

        /// <summary>
        /// True while an interrupt dialog is pending or open. While it is set, later interrupts
        /// only update the resume page, and the Finished and Error status paths leave the queue
        /// alone.
        /// </summary>
        public bool InPrintErrorState { get; set; }

        /// <summary>
        /// Each of these printer views casts the printer service's current printer, so it returns
        /// null when that printer does not implement the interface.
        /// </summary>
        private IXTLPrinter XTLPrinter
        {
            get { return PrinterService.CurrentPrinter as IXTLPrinter; }
        }

        private ISheetPrinter SheetPrinter
        {
            get { return PrinterService.CurrentPrinter as ISheetPrinter; }
        }

        private IPrinterCommunication CommEnabledPrinter
        {
            get { return PrinterService.CurrentPrinter as IPrinterCommunication; }
        }

        private bool IsCommEnabledPrinter
        {
            get { return PrinterService.CurrentPrinter is IPrinterCommunication; }
        }

        public Queue<PrintJobCache> PrintJobCacheQueue
        {
            get { return _printJobCacheQueue; }
            private set { _printJobCacheQueue = value; }
        }

        /// <summary>
        /// Checks whether the head queued job can print on the cassette now inserted. It returns
        /// false when the printer cannot communicate, the queue is empty, no cassette is reported
        /// or any filter below fails.
        /// </summary>
        public bool CheckPrintJobCassetteCompatibility()
        {
            var isValidPrintJob = false;

            if (IsCommEnabledPrinter)
            {
                var currentCartridge = CommEnabledPrinter.CommunicationLibrary.InsertedCassette;

                if (PrintJobCacheQueue.FirstOrDefault() != null && currentCartridge != null)
                {
                    var requestedLabelType = PrintJobCacheQueue.First().LabelType;
                    IGenericPrinter<IConsumable> cachedPrinter = null;
                    string cachedDriverName = "";
                    bool isSKUCompatiable = false;
                    // Blocks the calling thread until the dispatcher action finishes. Set() is in
                    // finally, so the waiting thread is released even when the printer lookup
                    // throws.
                    var reset = new AutoResetEvent(false);

                    //send request to the UI thread from background thread
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            //Get Printer
                            cachedPrinter = PrinterService.GetPrinterByName(PrintJobCacheQueue.First().Printer.Name);
                            if (cachedPrinter != null)
                            {
                                //Set Cached PrinterName
                                cachedDriverName = cachedPrinter.DriverName;

                                //Filter SKUs
                                isSKUCompatiable = cachedPrinter.CompatibleConsumables.IsSKUCompatible(currentCartridge.SKU);

                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Warning("Exception Compatibility Check: " + ex.Message);
                        }
                        finally
                        {
                            reset.Set();
                        }

                    }), null);

                    // Waits for the UI thread to run the queued lookup, so this method must not be
                    // called on the dispatcher thread itself, or the wait would never end.
                    reset.WaitOne();

                    // A job is valid only when the printer and label type were both found, the
                    // layouts overlap, the SKU filter passed, and neither the cassette's label ID
                    // nor the printer's driver name is excluded by the label type.
                    if (cachedPrinter != null && requestedLabelType != null &&

                        //Filter Label Layouts
                        requestedLabelType.LabelLayout.ValueInCommon(currentCartridge.LabelLayoutType) &
                        isSKUCompatiable &&
                        !requestedLabelType.ExcludedSKUs.Contains(currentCartridge.LabelID) &&
                        !requestedLabelType.ExcludedPrinters.Contains(cachedDriverName))
                    {
                        isValidPrintJob = true;
                    }
                }
            }
            return isValidPrintJob;
        }
        /// <summary>
        /// Builds a snapshot of the current editor state, queues it and starts printing in the
        /// background. Only the current printer, label, options and services are read here; later
        /// changes to them do not affect the queued job.
        /// </summary>
        public override void PrintLabels(IPrintingOptions printOptionsModel)
        {
            // Remove any stale data that might be in queue
            while (PrintJobCacheQueue.Count > 0 && PrintJobCacheQueue.First().IsStale)
            {
                // The sweep stops at the first job that is not stale, so stale entries further
                // back stay in the queue.
                Logger.Info("Printing: Removing Stale Print Job, DEQUEUE");
                PrintJobCacheQueue.Dequeue();
            }

            //Variables
            var currentLabel = LabelService.CurrentLabel.Clone();
            var currentPrintOptions = printOptionsModel;

            IDYMOPrinter currentPrinter = null;
            // currentPrinter stays null unless the current printer is a runtime DZ printer.
            if (PrinterService.CurrentPrinter is IRuntimePrinter<IConsumable, IDYMODZPrinter>)
            {
                currentPrinter = (PrinterService.CurrentPrinter as IRuntimePrinter<IConsumable, IDYMODZPrinter>).Printer;
            }

            var currentDataMap = DataMappingService.CurrentDataMapping;
            var isSymmetricLabel = EditorStateService.CurrentEditorState.SymmetricLabel;
            var editorName = EditorStateService.CurrentEditorState.EditorName;
            var currentLabelType = LabelTypeService.CurrentLabelType;
            var currentCartridge = ConsumableService.RelatedDZSKU;

            // Runs before the labels are generated, so the pages built next carry the remapped
            // custom paper name.
            AdjustPaperInfo(currentLabel);
            var currentPrintParams = CreatePrintParams(currentPrintOptions, isSymmetricLabel, editorName);
            var currentLabels = GetLabelsToPrint(currentLabel, currentDataMap, currentPrintOptions);

            // Build PrintJobCache
            var printJobCache = new PrintJobCache(
                    currentPrinter, currentLabels, currentPrintOptions, currentPrintParams, currentLabelType, currentCartridge, currentPrinter.IsAutoCutSupported
                );


            //Check if the printer supports auto-cut and if not, check if we want to cut label
            if (!printJobCache.IsAutoCutSupported && printJobCache.PrintOptions.IsLabelCutRequired)
            {
                //Backup the useful information
                // Create a dump of the current labels queue
                var cachedLabels = PrepareLabelsForResumePrint(printJobCache);


                // reset the print jobCache to do one at a time
                printJobCache.PrintParams = GetOneCopyPrintParam(printJobCache.PrintParams);

                // When the printer cannot auto-cut but cuts are wanted, copies are expanded into
                // an explicit page list. For example, labels A and B with 3 collated copies become
                // A B A B A B. From then on the copy count is 1 and each list entry is one page,
                // which the pause-to-cut cycle walks through.
                printJobCache.PrintOptions.CopyCount = 1;
                printJobCache.Labels = cachedLabels;
            }

            // Add to Queue 
            Logger.Info("Printing:  Initializing, ENQUEUE");
            // Enqueued before printing starts so that the Finished, Cancelled and Error handlers
            // have an entry to act on.
            PrintJobCacheQueue.Enqueue(printJobCache);

            var printJob = new PrintJob(currentPrinter);

            // Start Printing pages in background thread
            StartPrinting(printJobCache, printJob);
            // Published as soon as the background worker is started, not when the printer reports
            // completion.
            EventAggregator.GetEvent<LabelPrintedEvent>().Publish(PrinterService.CurrentPrinter);
        }

        #region PrintHandlers


        private void StartPrinting(PrintJobCache printJobCache, PrintJob printJob)
        {
            // Unsubscribing first means repeated starts, including those from ResumePrinting, do
            // not stack duplicate interrupt handlers.
            PrintingInterruptEvent.Unsubscribe(HandlePrintingInterrupt);
            PrintingInterruptEvent.Subscribe(HandlePrintingInterrupt);

            #region Pop any outstanding cut prompts from the printer
            // If the cutter reports a jam, one cut command is sent before the new job, and the
            // loop stops at the first jam entry found.
            foreach (var psi in CommEnabledPrinter.CommunicationLibrary.GetPrinterStatus())
            {
                if (psi.StatusItem == EPrintStatusItem.CutterStatus &&
                    (ECutterStatus)psi.EnumValue == ECutterStatus.Jam)
                {
                    CommEnabledPrinter.CommunicationLibrary.CutLabel();
                    break;
                }
            }
            #endregion

            // Start Background working printing
            var printWorker = new BackgroundWorker();
            printWorker.DoWork += PrintPages;
            // The worker receives the clone, not the queued instance. The array order, cache first
            // and job second, must match how PrintPages unpacks it.
            var workerArgs = new Object[2] { (printJobCache.Clone() as PrintJobCache), printJob };
            printWorker.RunWorkerAsync(workerArgs);
        }

        /// <summary>
        /// Only die-cut labels marked as custom paper are changed. The paper is looked up by label
        /// ID first and then by display name, and its internal paper name is used when found.
        /// Otherwise the Info ID is kept. Custom paper info is rebuilt, with every other field
        /// copied, only when its name differs.
        /// </summary>
        private void AdjustPaperInfo(Label currentLabel)
        {
            //Check to see if paper is custom
            if (currentLabel is DieCutLabel)
            {
                var info = currentLabel.Info as DieCutLabelInfo;

                if (info.IsCustomPaper)
                {
                    //Set a variable to get the "real" name of the custom paper. ex. 30256->DYM99013 name wil be set to (1 in x 3.5 in)
                    var paperName = currentLabel.Info.Id;

                    //first try to see if the paper name is a label id 
                    IConsumable item = ConsumableService.AvailableSKUs.Where(i => i.LabelID.Equals(paperName)).FirstOrDefault();

                    if (item == null)
                    {
                        //if not, then we need to find name
                        item = ConsumableService.AvailableSKUs.Where(i => i.DisplayName.Equals(paperName)).FirstOrDefault();
                    }

                    if (item != null)
                    {
                        paperName = item.InternalPaperInfo.Name;
                    }

                    //If the label id is different than the paper id, then that means that there is a mapping needed.
                    //we know in the case that there is no difference, a label id is being used.
                    var customInfo = info.CustomPaperInfo;
                    if (customInfo.Name != paperName)
                    {
                        info.CustomPaperInfo = new DieCutPaperInfo(paperName, customInfo.Size, customInfo.PrintableSize, customInfo.PrintableOrigin, customInfo.Offset, customInfo.IsDriverDefined);
                    }

                }
            }
        }

        /// <summary>
        /// Only the copy count, cut mode, symmetry and mirroring come from the inputs. Flow
        /// direction, alignment and cassette color are fixed, and the file name is empty with no
        /// text set. For example, IsLabelCutRequired true gives TapeCutMode.Cut.
        /// </summary>
        private DZPrintParams CreatePrintParams(IPrintingOptions printOptions, bool isSymmetricLabel, string editorName)
        {
            var copies = printOptions.CopyCount;
            IEnumerable<ITextRecord> textSet = null;
            // The job name is the localized template with the editor name filled in.
            var jobName = string.Format(MiscLoc.PrintJobName, editorName);
            var flowDirection = System.Windows.FlowDirection.LeftToRight; // hard coded to left to right
            var tapeAlignment = TapeAlignment.Left;
            var tapeCutMode = printOptions.IsLabelCutRequired ? TapeCutMode.Cut : TapeCutMode.NoCut;
            var tapeCasetteColor = TapeCasetteColor.White;
            var isLeaderMatchTrailer = isSymmetricLabel;
            var isContentMirrored = printOptions.IsContentMirrored;

            return new DZPrintParams(
                    "", copies, textSet, jobName, flowDirection, tapeAlignment,
                    tapeCutMode, tapeCasetteColor, isLeaderMatchTrailer, isContentMirrored
                );
        }

        /// <summary>
        /// Runs on the worker thread but only unpacks the arguments. BeginInvoke queues all label
        /// preparation and printing to the UI dispatcher and returns immediately, so the worker
        /// finishes at once.
        /// </summary>
        private void PrintPages(object sender, DoWorkEventArgs e)
        {
            var args = e.Argument as object[];
            var printJobCache = args[0] as PrintJobCache;
            var printJob = args[1] as PrintJob;
            var pagesToPrint = printJobCache.PrintOptions.PageNumberList;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    // Pausing is needed when manual cuts are required. In that case only the first
                    // page is printed here, and each later page comes through a PausedToCut
                    // interrupt followed by ResumePrinting.
                    var pauseBetweenPages = !printJobCache.IsAutoCutSupported && printJobCache.PrintOptions.IsLabelCutRequired;
                    if (printJobCache.PrintOptions.IsLabelCollate)
                    {
                        PrepareCollatedLabels(printJobCache, printJob, pauseBetweenPages);
                    }
                    else
                    {
                        PrepapeLabels(printJobCache, printJob, pauseBetweenPages);
                    }

                    //If need to pause between labels, dont print as pausing prints with the pause
                    //Print the label in this cycle
                    if (!pauseBetweenPages)
                    {
                        // Skipped when pausing, because the paused path has already sent its
                        // single page through Label.Print instead of through printJob.
                        printJob.Print();
                    }
                }
                catch (XpsWriterException ex)
                {
                    // Clean up Queue if there was is a Xps writer exception
                    Logger.Warning("PrinterService:PrintPages(): XpsWriterException:" + ExceptionUtils.GetExceptionTraceInfo(ex));
                    // Only XPS writer failures are handled here. They drop the head job and clear
                    // the error flag so that the next job is not blocked.
                    if (PrintJobCacheQueue.Count > 0)
                    {
                        Logger.Info("PrinterService:PrintPages(): Exception Dequeue");
                        PrintJobCacheQueue.Dequeue();
                    }
                    InPrintErrorState = false;
                }
            }), null);
        }

        /// <summary>
        /// Non-collated preparation. When pausing, only the first label is printed, as one copy.
        /// Otherwise every label is added with the job's full print parameters, leaving repeats to
        /// the copy count held in those parameters.
        /// </summary>
        private void PrepapeLabels(PrintJobCache printJobCache, PrintJob printJob, bool pauseBetweenPages)
        {
            var pagesPrinted = 0;
            // The number of copies is taken care of here
            if (pauseBetweenPages)
            {
                // reset the printParams to do one page at a time
                // reset the printObject to do one page at a time
                var onePagePrintParam = GetOneCopyPrintParam(printJobCache.PrintParams);
                printJobCache.Labels.First().Print(printJobCache.Printer, onePagePrintParam);
            }
            else
            {
                foreach (var label in printJobCache.Labels)
                {
                    printJob.Add(label, printJobCache.PrintParams);
                    pagesPrinted++;
                }
            }
        }

        /// <summary>
        /// Collated preparation. Without pausing, the whole label set is added once per copy with
        /// one-copy parameters; for example, labels A and B with 2 copies give A B A B. With
        /// pausing, only the first label is printed, as one copy.
        /// </summary>
        private void PrepareCollatedLabels(PrintJobCache printJobCache, PrintJob printJob, bool pauseBetweenPages)
        {
            // The number of copies is taken care of here
            var onePagePrintParam = GetOneCopyPrintParam(printJobCache.PrintParams);
            if (pauseBetweenPages)
            {
                printJobCache.Labels.First().Print(printJobCache.Printer, onePagePrintParam);
            }
            else
            {
                for (int copy = 0; copy < printJobCache.PrintOptions.CopyCount; copy++)
                {
                    var pagesPrinted = 0;
                    foreach (var label in printJobCache.Labels)
                    {
                        printJob.Add(label, onePagePrintParam);
                        pagesPrinted++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new parameter object that copies every field except the copy count, which is
        /// forced to 1, so the parameters passed in are left unchanged.
        /// </summary>
        private DZPrintParams GetOneCopyPrintParam(DZPrintParams printParams)
        {
            return new DZPrintParams(printParams.FileName, 1, printParams.TextSet, printParams.JobDescription, printParams.FlowDirection,
                    printParams.TapeAlignment, printParams.TapeCutMode, printParams.TapeCasetteColor, printParams.IsLeaderMatchTrailer, printParams.IsContentMirrored);
        }

        /// <summary>
        /// pageNumber is 1-based. Heads that are stale or have fewer pages than pageNumber are
        /// skipped by dequeuing further. If the queue runs out, Dequeue throws
        /// InvalidOperationException and the catch shows the resume error. A disconnected printer
        /// reaches the same catch.
        /// </summary>
        private void ResumePrinting(int pageNumber)
        {
            // After a page has been canceled, pick up with the next label  
            IGenericPrinter<IConsumable> printer = null;
            try
            {
                Logger.Info("Resume Printing: Begin, DEQUEUE");
                var currentPrintJobCache = PrintJobCacheQueue.Dequeue();
                var currentLabels = PrepareLabelsForResumePrint(currentPrintJobCache);

                // Each pass removes another entry, so skipped jobs are dropped from the queue for
                // good.
                while (currentLabels.Count < pageNumber || currentPrintJobCache.IsStale)
                {
                    Logger.Warning("ResumePrinting: Error Condition Encountered, DEQUEUE");
                    currentPrintJobCache = PrintJobCacheQueue.Dequeue();
                    currentLabels = PrepareLabelsForResumePrint(currentPrintJobCache);
                }

                // reset the printParams to do one page at a time
                // reset the printObject to do one page at a time
                currentPrintJobCache.PrintParams = GetOneCopyPrintParam(currentPrintJobCache.PrintParams);

                currentPrintJobCache.PrintOptions.CopyCount = 1;
                currentPrintJobCache.Labels = currentLabels;
                if (pageNumber > 1)
                {
                    // Drops the pages already printed. For example, pageNumber 3 with five pages
                    // removes two and resumes at page 3.
                    currentPrintJobCache.Labels.RemoveRange(0, pageNumber - 1);
                }

                // Check Printer Before Resume
                printer = PrinterService.GetPrinterByName(currentPrintJobCache.Printer.Name);
                if (printer is IRuntimePrinter<IConsumable, IDYMODZPrinter>)
                {
                    currentPrintJobCache.Printer = (printer as IRuntimePrinter<IConsumable, IDYMODZPrinter>).Printer;
                }
                else
                {
                    currentPrintJobCache.Printer = null;
                }
                var printJob = new PrintJob(currentPrintJobCache.Printer);

                if (printer.IsConnected)
                {
                    Logger.Info("ResumePrinting: Initializing, ENQUEUE");
                    // A clone goes into the queue, and the original is passed to StartPrinting,
                    // which clones it again for the worker.
                    PrintJobCacheQueue.Enqueue(currentPrintJobCache.Clone() as PrintJobCache);
                    StartPrinting(currentPrintJobCache, printJob);
                }
                else
                {
                    throw new PrinterCommunicationException("Label maker is no longer connected");
                }
            }
            catch
            {
                InteractionService.ShowErrorMessage(MiscLoc.ResumePrintingErrorBody, MiscLoc.PrintingError, MessageBoxButton.OK);
            }
            finally
            {
                // LabelPrintedEvent is published whether the resume succeeded or failed, as long
                // as a printer was resolved.
                if (printer != null)
                {
                    // Publish the label print event here to reset the PH to no printing state, in case of a printing error
                    EventAggregator.GetEvent<LabelPrintedEvent>().Publish(printer);
                }
            }
        }

        /// <summary>
        /// Expands copies into one list entry per printed page. When the copy count is 1 or less,
        /// or the job is stale, the cache's own Labels list is returned rather than a copy, so the
        /// RemoveRange in ResumePrinting changes that list directly.
        /// </summary>
        private List<Label> PrepareLabelsForResumePrint(PrintJobCache printJobCache)
        {
            var pageList = new List<Label>();
            //Take the copycount into account, collate will also be taken care of here as well
            int copyCount = printJobCache.PrintOptions.CopyCount;

            if (copyCount > 1 && !printJobCache.IsStale)
            {
                // Collated output repeats the whole set, giving A B A B for 2 copies. Non-collated
                // output repeats each label in turn, giving A A B B.
                if (printJobCache.PrintOptions.IsLabelCollate)
                {
                    for (int i = 0; i < copyCount; i++)
                    {
                        foreach (var label in printJobCache.Labels)
                        {
                            pageList.Add(label);
                        }
                    }
                }
                else
                {
                    foreach (Label label in printJobCache.Labels)
                    {
                        for (int i = 0; i < copyCount; i++)
                        {
                            pageList.Add(label);
                        }
                    }
                }
            }
            else
            {
                pageList = printJobCache.Labels;
            }
            return pageList;
        }

        /// <summary>
        /// The first interrupt sets the error flag and queues a dialog on the dispatcher.
        /// Interrupts that arrive before the flag clears only update the page to resume from, so
        /// the dialog acts on the most recent page reported.
        /// </summary>
        private void HandlePrintingInterrupt(PrintInterruptEventArgs errors)
        {
            Logger.Warning("HandlePrintingInterrupt: " + errors.PrintIssue.ToString() + " on page " + errors.PageNumberToResume.ToString());
            if (!InPrintErrorState)
            {
                InPrintErrorState = true;
                bool? result = null;

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Set label Information on Dialog
                        PrintInterruptVM.PrintIssue = errors.PrintIssue;
                        PrintInterruptVM.LabelToResumeFrom = errors.PageNumberToResume;

                        // dialog pops up asking for user input
                        result = InteractionService.ShowDialogWindow(PrintInterruptVM, false);

                        // Resume Printing by unsubscribing to the current interrupt event
                        if (ProcessInterruptResult(result, PrintInterruptVM.InterruptsPrinting, PrintInterruptVM.NeedsFormFeed, (errors.PrintIssue == EPrintInterruptIssue.PausedToCut)))
                        {
                            ResumePrinting(PrintInterruptVM.LabelToResumeFrom);
                        }

                        // Reset after every dialog, whether or not printing resumed.
                        PrintInterruptVM.LabelToResumeFrom = 0;
                        InPrintErrorState = false;
                    }
                ), null);
            }
            else if (PrintInterruptVM.LabelToResumeFrom != errors.PageNumberToResume)
            {
                PrintInterruptVM.LabelToResumeFrom = errors.PageNumberToResume;
            }
        }

        /// <summary>
        /// Maps the dialog result to an action. OK on an interrupt that stops printing
        /// unsubscribes, may feed and cut, and resumes. OK on a warning that does not interrupt
        /// resumes only for pause-to-cut. Cancel unsubscribes, may feed and cut, and drops the head
        /// job. A null result matches none of these, so it returns false and leaves the queue
        /// unchanged.
        /// </summary>
        private bool ProcessInterruptResult(bool? result, bool interruptsPrinting, bool needsFormFeed, bool pauseToCut)
        {
            var isResumePrinting = false;
            try
            {
                if (result.Equals(true) & interruptsPrinting)
                { // OK Resume Printing
                    // Unsubscribed here because ResumePrinting goes through StartPrinting, which
                    // subscribes the handler again.
                    PrintingInterruptEvent.Unsubscribe(HandlePrintingInterrupt);
                    isResumePrinting = true;

                    if (needsFormFeed && IsCommEnabledPrinter)
                    {
                        CommEnabledPrinter.CommunicationLibrary.FeedForward();
                        CommEnabledPrinter.CommunicationLibrary.CutLabel();
                    }
                }
                else if (result.Equals(true) && !PrintInterruptVM.InterruptsPrinting)
                { // the pause to cut warning OK button was pressed
                    if (pauseToCut)
                    {
                        isResumePrinting = true;
                    }
                }
                else if (result.Equals(false))
                {
                    // Cancel Printing
                    PrintingInterruptEvent.Unsubscribe(HandlePrintingInterrupt);

                    if (PrintInterruptVM.NeedsFormFeed && IsCommEnabledPrinter)
                    {
                        CommEnabledPrinter.CommunicationLibrary.FeedForward();
                        CommEnabledPrinter.CommunicationLibrary.CutLabel();
                    }
                    Logger.Info("HandlePrintingInterrupt: Printing Resume Cancel, DEQUEUE");
                    if (PrintJobCacheQueue.Count > 0)
                    {
                        PrintJobCacheQueue.Dequeue(); // remove the queue item
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warning("HandlePrintingInterrupt: Exception occured while trying to resume printing");
                Logger.Exception(ex);
            }
            // After an exception this returns whatever had been set so far. For example, if
            // FeedForward throws after isResumePrinting became true, printing still resumes.
            return isResumePrinting;
        }

        #endregion

        #region Printing Events
        /// <summary>
        /// Printing is only logged. Error dequeues the head job only when no interrupt handler is
        /// subscribed and no dialog is pending. Finished, outside an error state, either continues
        /// a manual-cut job or dequeues and unsubscribes. Cancelled always unsubscribes, after
        /// dequeuing if the queue is not empty.
        /// </summary>
        private void HandlePrintStatusChangedEvent(EPrintStatus status)
        {
            if (status == EPrintStatus.Printing)
            {
                Logger.Info("HandlePrintStatusChangedEvent: Printing Started");
            }
            else if (status == EPrintStatus.Error)
            {
                if (!PrintingInterruptEvent.Contains(HandlePrintingInterrupt))
                {
                    // Then Cancel Printing
                    Logger.Warning("HandlePrintStatusChangedEvent: Print Error encountered with no listener present.");
                    if (PrintJobCacheQueue.Count() > 0 && !InPrintErrorState)
                    {
                        // Because there is no active subscribers to the error event, we can assume that we need to cancel the current print job.
                        Logger.Warning("HandlePrintStatusChangedEvent: Cleaning cache after Print error with no listener, DEQUEUE");
                        PrintJobCacheQueue.Dequeue();
                    }
                }
                else
                {
                    Logger.Info("HandlePrintStatusChangedEvent: Print Error Encountered with listener present");
                }
            }
            else if (status == EPrintStatus.Finished && !InPrintErrorState)
            {
                // If there are subsequent queued print jobs, 
                // connect to the event for the subsequent pages
                if (PrintJobCacheQueue.Count > 0)
                {
                    if (PrintJobCacheQueue.First().Labels.Count() > 1 && !PrintJobCacheQueue.First().IsAutoCutSupported && PrintJobCacheQueue.First().PrintOptions.IsLabelCutRequired)
                    {
                        Logger.Info("HandlePrintStatusChangedEvent: Printing Finished, Pause to Cut");
                        // Page 2 is requested because the head job's page list already starts at
                        // the page just printed. With three pages, p1 prints, and each confirmed
                        // pause resumes from page 2 of [p1,p2,p3] and then of [p2,p3]. When p3
                        // finishes, the head has one label left and is dequeued.
                        var interruptArgs = new PrintInterruptEventArgs(EPrintInterruptIssue.PausedToCut, 2);
                        PrintingInterruptEvent.Publish(interruptArgs);
                    }
                    else
                    {
                        Logger.Info("HandlePrintStatusChangedEvent: Printing Finished, DEQUEUE");
                        PrintJobCacheQueue.Dequeue();
                        PrintingInterruptEvent.Unsubscribe(HandlePrintingInterrupt);
                    }
                }
                else if (PrintingInterruptEvent.Contains(HandlePrintingInterrupt))
                {
                    // The queue is already empty, so only the leftover interrupt subscription is
                    // removed.
                    Logger.Info("HandlePrintStatusChangedEvent: Printing Finished, Eventing Clean up");
                    PrintingInterruptEvent.Unsubscribe(HandlePrintingInterrupt);
                }
            }
            else if (status == EPrintStatus.Cancelled)
            {
                Logger.Info("HandlePrintStatusChangedEvent: Printing Canceled, DEQUEUE");
                if (PrintJobCacheQueue.Count > 0)
                {
                    PrintJobCacheQueue.Dequeue(); // remove the previous item
                }
                // Unsubscribed even when the queue was already empty, so a cancelled job leaves no
                // interrupt handler behind.
                PrintingInterruptEvent.Unsubscribe(HandlePrintingInterrupt);
            }
        }
        #endregion
    }
}
