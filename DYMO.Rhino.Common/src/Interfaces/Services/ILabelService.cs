/*
 * Declares the operations a label service offers over one current label: creating, updating and
 * clearing it, grouping edits into bulk changes, and cutting, copying and pasting the selected
 * objects through a clipboard helper.
 */
using System.Collections.Generic;

using DYMO.DLS.Runtime;
using static DYMO.DLS.Runtime.DieCutLabel;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.HelperClasses.ClipboardHelpers;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface ILabelService
    {
        #region Public Properties

        Label CurrentLabel { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Each BeginBulkChange must be matched by EndBulkChange.
        /// </summary>
        void BeginBulkChange();

        void EndBulkChange();

        void UpdateLabel();

        void CreateLabel();

        SelectedObjectInfoCollection SelectedObjects { get; }

        SelectedTextInfoCollection SelectedTextContent { get; }

        void CopyObjectsToClipBoard();

        void PasteObjectsFromClipBoard();

        void CutObjectsFromClipBoard();

        void ClearLabel();

        /// <summary>
        /// These flags report whether the matching cut or copy, paste and clear actions can run
        /// now, so callers can check them before calling those methods.
        /// </summary>
        bool ReadyToCutCopy { get; }
        bool ReadyToPaste { get; }
        bool ReadyToClear { get; }

        /// <summary>
        /// Adds only the objects that fit on the current label.
        /// </summary>
        void AddObjectsThatFit( IEnumerable<ObjectInfo> objectInfos );

        ClipboardHelper CurrentClipboardHelper { get; }

        LabelObject CurrentSelectedObject { get; set; }
        #endregion Public Methods
    }
}
