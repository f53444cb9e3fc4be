/*
 * Tracks the current label type, the available ones and all known ones. It resolves a type from a
 * string, a display name, a metadata name or a job or template file extension. It also builds a
 * file dialog filter and a list of job file extensions from them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface ILabelTypeService
    {
        #region Public Properties

        ILabelType CurrentLabelType { get; set; }

        /// <summary>
        /// AvailableLabelTypes and AllLabelTypes are separate collections; the first can hold fewer
        /// types than the second.
        /// </summary>
        ObservableCollection<ILabelType> AvailableLabelTypes { get; }

        ObservableCollection<ILabelType> AllLabelTypes { get; }

        string FileDialogFilter { get; }

        List<string> JobFileExtensions { get; }

        ToolBoxItems GetToolBoxItemList { get; }

        #endregion Public Properties

        #region Public Methods

        ILabelType GetLabelTypeFromString( string labelType );

        ILabelType GetLabelTypeFromDisplayName(string displayName);

        ILabelType GetLabelTypeFromMetadataName(string metadataName);

        ILabelType GetLabelTypeFromJobFileExtension(string jobFileExtension);

        ILabelType GetLabelTypeFromTemplateFileExtension(string templateFileExtension);

        /// <summary>
        /// Sets the current type; save says whether the choice is also stored.
        /// </summary>
        void SetLabelType(ILabelType type, bool save);
        #endregion Public Methods


    }
}
