namespace DYMO.Rhino.Common.Events
{
    using System;
    using System.Collections.Generic;

    using DYMO.DLS.Runtime;
    using DYMO.Printer.Communication.Base;
    using DYMO.Rhino.Common.Interfaces;
    using DYMO.Rhino.Common.JobFile;
    using DYMO.Rhino.Common.Templates;
    using DYMO.WPFCommon.DataSourceClasses;

    using Microsoft.Practices.Prism.Events;
    /// <summary>
    /// Edior State Bulk Change Begin :Composite Presentation Event of bool
    /// </summary>
    public class EditorStateBulkChangeBegin : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    /// Edior State Bulk Change End :Composite Presentation Event of bool
    /// </summary>
    public class EditorStateBulkChangeEnd : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    /// In Content Help Display Change Event: Composite Presentation Event of bool
    /// </summary>
    public class InContextHelpDisplayChangeEvent : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    /// OpenedJobFileEvent : Composite Presentation Event of JobFile
    /// </summary>
    public class OpenedJobFileEvent : CompositePresentationEvent<JobFile>
    {
    }
   
    /// <summary>
    /// Dirty Flag Changed Event : Composite Presentation Event of bool
    /// </summary>
    public class DirtyFlagChangedEvent : CompositePresentationEvent<bool>
    {
    }

   /// <summary>
   /// When Job File has been successfully saved
   /// </summary>
    public class JobFileSavedEvent : CompositePresentationEvent<JobFile>
    {
    }
    /// <summary>
    /// When the job file name is changed
    /// </summary>
    public class JobFileNameChangedEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// Raised with the new data file name; the payload is a plain string, so listeners get no file
    /// object.
    /// </summary>
    public class DataFileNameChangedEvent : CompositePresentationEvent<string>
    {
    }
    /// <summary>
    /// Paired with JobFileLoadedEvent so listeners can hold off work while a job file is being
    /// loaded.
    /// </summary>
    public class JobFileLoadingEvent : CompositePresentationEvent<bool>
    {
    }
    public class JobFileLoadedEvent : CompositePresentationEvent<bool>
    {
    }
    /// <summary>
    /// Carries the data source now linked to the label, so listeners can rebind imported data.
    /// </summary>
    public class LinkSourceFileChangedEvent : CompositePresentationEvent<DymoOleDataSource>
    {
    }
    /// <summary>
    /// Marks one file as a favorite, named by its Uri.
    /// </summary>
    public class SetFavoriteFileEvent : CompositePresentationEvent<Uri>
    {
    }

    /// <summary>
    /// Removes one file from the favorites; use SetUnFavoriteFilesEvent to remove several at once.
    /// </summary>
    public class SetUnFavoriteFileEvent : CompositePresentationEvent<Uri>
    {
    }
    public class SetUnFavoriteFilesEvent : CompositePresentationEvent<IEnumerable<Uri>>
    {
    }
}
