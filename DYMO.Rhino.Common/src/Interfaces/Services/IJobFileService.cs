/*
 * Manages the current job file. It tracks a dirty flag, prompts to save, and handles open, save
 * and save-as. It also handles a linked data source that can be refreshed or broken, and builds
 * labels and consumables from a job file.
 */
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Enums;
using JobFileNs = DYMO.Rhino.Common.JobFile;
using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface IJobFileService
    {
        #region Public Properties

        JobFileNs.JobFile CurrentJobFile { get; }

        bool IsLinkFile { get; }

        #endregion Public Properties

        #region Public Methods

        void RefreshLink();
        void BreakLink();

        bool DirtyFlag { get; set; }
        /// <summary>
        /// isClosing tells the prompt whether the application is closing, and the result tells the
        /// caller whether to proceed.
        /// </summary>
        bool PromptUserToSaveWork(bool isClosing);
        bool IsJobFileLoading();
        void UpdateDirtyFlagCount();

        EPrinterMismatchType JobFileOpenType { get; set; }

        /// <summary>
        /// Both save calls return whether the job file was saved.
        /// </summary>
        bool SaveJobFile();

        bool SaveAsJobFile();

        void OpenJobFile();

        void OpenJobFile(string filename);
        /// <summary>
        /// ignorePath changes how the given file name is used when opening.
        /// </summary>
        void OpenJobFile(string filename, bool ignorePath);
        #endregion Public Methods


        string CurrentColumnName { get; set; }

        string JobFileFullPath { get; set; }

        string DataFileFullPath {get; set;}

        string CurrentCassette { get; set; }

        /// <summary>
        /// LinkSource goes with IsLinkFile, RefreshLink and BreakLink.
        /// </summary>
        DymoOleDataSource LinkSource { get; set; }
        Label LabelFromJobFile(JobFileNs.JobFile jobFile);
        /// <summary>
        /// Refreshes a label after data mapping so that the preview shows the job file's content.
        /// </summary>
        void UpdateLabelAfterMapDataForPreview(Label label, JobFileNs.JobFile jobFile);
        /// <summary>
        /// Returns the consumable described by the job.
        /// </summary>
        IConsumable GetSKUAndMore(JobFileNs.JobFile job); 
    }
}
