using DYMO.Printer.Communication.Base.Enums;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Resources.Localization;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.Common.Printing
{
    /// <summary>
    /// Tells the user why the printer stopped and asks whether to resume from the page it stopped
    /// on. Warnings (low labels or battery, the pause to cut, a compatible cartridge) don't stop the
    /// job; a jammed label has to be fed out and cut before the job goes on.
    /// </summary>
    public class PrintInterruptViewModel : BasePropertyNotify, IDialogContent
    {
        private EPrintInterruptIssue _printIssue;
        private int _labelToResumeFrom;

        public EPrintInterruptIssue PrintIssue
        {
            get { return _printIssue; }
            set
            {
                _printIssue = value;
                OnPropertyChanged(nameof(PrintIssue));
                OnPropertyChanged(nameof(Message));
            }
        }

        /// <summary>
        /// The page (1-based) that printing resumes from.
        /// </summary>
        public int LabelToResumeFrom
        {
            get { return _labelToResumeFrom; }
            set
            {
                _labelToResumeFrom = value;
                OnPropertyChanged(nameof(LabelToResumeFrom));
            }
        }

        public bool InterruptsPrinting
        {
            get
            {
                switch (PrintIssue)
                {
                    case EPrintInterruptIssue.LowOnLabels:
                    case EPrintInterruptIssue.LowBattery:
                    case EPrintInterruptIssue.PausedToCut:
                    case EPrintInterruptIssue.CartridgeCompatible:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool NeedsFormFeed
        {
            get { return PrintIssue == EPrintInterruptIssue.LabelJam || PrintIssue == EPrintInterruptIssue.CutterJam; }
        }

        public string Message
        {
            get { return Loc.ResourceManager.GetString("PrintInterrupt_" + PrintIssue, Loc.Culture) ?? PrintIssue.ToString(); }
        }

        public string Title
        {
            get { return Loc.PrintInterrupt_Title; }
        }

        public string LearnMoreLink
        {
            get { return string.Empty; }
        }

        public string ActionName
        {
            get { return InterruptsPrinting ? Loc.PrintInterrupt_Resume : Loc.OK; }
        }

        public string CancelName
        {
            get { return Loc.Cancel; }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
}
