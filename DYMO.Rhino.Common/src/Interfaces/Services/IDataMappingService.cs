/*
 * Keeps the mapping from data columns to label content and applies it. MapData fills one label
 * from one row, and auto mapping builds entries from a text style. Replace, clear and rename calls
 * change the current mapping.
 */
using System.Data;

using DYMO.DLS.Runtime;
using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface IDataMappingService
    {
        #region Public Properties

        DataMappingListCollection CurrentDataMapping { get; set; }

        bool AutoMappingOn { get; set; }

        bool IsImportedData { get; }

        #endregion Public Properties

        #region Public Methods

        void MapData(Label label, DataRow row);

        /// <summary>
        /// IsImportedData defaults to false, so callers state it only for imported data.
        /// </summary>
        void CreateAutoMap(TextStyle style, bool IsautomapTurnedon, bool IsImportedData = false);

        void ReplaceDataMapping(DataMappingListCollection mapping);

        /// <summary>
        /// The overload with runAutoMap decides whether auto mapping runs again after the new
        /// mapping is set.
        /// </summary>
        void ReplaceDataMapping(DataMappingListCollection mapping, bool runAutoMap);
        
        void ClearAllDataFieldItems();

        void ClearDeletedColumnMapping(DataColumn dtColumn);

        void UpdateAutoMapping(TextStyle style);

        #endregion Public Methods
        bool IsMapdataRemoved { get; set; }

        /// <summary>
        /// Call Begin and End as a pair around many edits, passing the same suppressEvents value to
        /// both.
        /// </summary>
        void BeginBulkChange(bool suppressEvents);

        void EndBulkChange(bool suppressEvents);

        void RenameDataMapping();
    }
}
