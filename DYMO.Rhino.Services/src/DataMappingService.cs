using Microsoft.Practices.Prism.Events;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.WPFCommon.DataSourceClasses;
using DYMO.WPFCommon.HelperClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Collections.Specialized;

namespace DYMO.Rhino.Services
{
    /// <summary>
    /// The main purpose of the Data mapping service is to manage all data mapping
    /// data structures. It is also responsible for creating AutoMaps when called for.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IDataMappingService))]
    public class DataMappingService : IDataMappingService
    {
        /// <summary>
        /// Created on first read of CurrentDataMapping and replaced by its setter, which moves
        /// _mappingChangedHandler onto the new collection.
        /// </summary>
        protected DataMappingListCollection _mappings;
        private NotifyCollectionChangedEventHandler _mappingChangedHandler;
        private readonly Stack<DataMappingListCollection> _cachedMappings = new Stack<DataMappingListCollection>();
        private IEventAggregator _aggregator;
        private bool _isImportedData;
        private bool _isMapdataRemoved;
        #region Constructors
        [ImportingConstructor]
        private DataMappingService()
        {
            // The handler is built once so the same delegate can be detached and re-attached by
            // the bulk-change methods; a new delegate each time would never unsubscribe.
            _mappingChangedHandler = new NotifyCollectionChangedEventHandler(_mappings_CollectionChanged);
        }
        #endregion
        #region MEF Imports 
        [Import]
        private IEventAggregator EventAggregator
        {
            get { return _aggregator; }
            set
            {
                _aggregator = value;
                // Both events are cached here because they are published from several places; this
                // runs when MEF sets the property, before any other member can use them.
                AutoMappingChangedEvent = AutoMappingChangedEvent = EventAggregator.GetEvent<AutoMappingChangedEvent>();
                AutoMappingChangeInitiatedEvent = EventAggregator.GetEvent<AutoMappingChangeInitiatedEvent>();
                // Any editor switch clears the mapping and turns automapping off.
                EventAggregator.GetEvent<LabelEditorChangeInitiatedEvent>().Subscribe(HandleEditorChanged);
            }
        }

        [Import]
        private IDataService DataService { get; set; }
        [Import]
        private ILabelService LabelService { get; set; }
        [Import]
        private IEditorStateService EditorStateService { get; set; }
        [Import]
        private IUndoService UndoService { get; set; }
        [Import]
        private IDYMOLogging Logger { get; set; }
        private AutoMappingChangedEvent AutoMappingChangedEvent { get; set; }
        private AutoMappingChangeInitiatedEvent AutoMappingChangeInitiatedEvent { get; set; }
        /// <summary>
        /// When the label editor changes we clear the mapping and turn off automapping
        /// </summary>
        /// <param name="editorName"></param>
        private void HandleEditorChanged(string editorName)
        {
            try
            {
                // The clear and the automap change are grouped so subscribers see one net change
                // event at EndBulkChange instead of one per step.
                BeginBulkChange(false);
                if (CurrentDataMapping.Count > 0)
                {
                    CurrentDataMapping.Clear();
                }
                this.AutoMappingOn = false;
                Logger.Info("DataMapping Service cleared mappings and set auto map to false.");
            }
            finally
            {
                EndBulkChange(false);
            }
        }

        #endregion
        #region Public Properties and Methods

        /// <summary>
        /// Get the current mapping for the label, data pair. The CurrentDataMapping
        /// can never be null. If the mappings aren't set then _mappings is created
        /// and returned here.
        /// </summary>
        public DataMappingListCollection CurrentDataMapping
        {
            get
            {
                if (_mappings == null)
                {
                    _mappings = new DataMappingListCollection();
                    _mappings.CollectionChanged += _mappingChangedHandler;
                }
                return _mappings;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentException("Do not set the datamappings to null!");
                }
                // Reading CurrentDataMapping creates _mappings on first use, so the new value is
                // always compared and changes is always set.
                bool isDifferent = true;
                MappingChanges changes = null;
                if (value != null)
                {
                    if (CurrentDataMapping.EqualWithDetails(value, out changes))
                    {
                        isDifferent = false;
                    }
                }
                if (isDifferent)
                {
                    if (changes.AutoMappingChanged)
                    {
                        var oldNew = new DYMO.Common.OldNewValuePair<bool>()
                        {
                            OldValue = _mappings.AutoMappingOn,
                            NewValue = value.AutoMappingOn
                        };
                        // The "initiated" event carries the old and new values and goes out before
                        // the collection is swapped, so listeners can still read the old state.
                        AutoMappingChangeInitiatedEvent.Publish(oldNew);
                    }

                    try
                    {
                        BeginBulkChange(false);
                        // The handler follows the collection, so item edits on the new one are
                        // published and edits on the old one no longer are.
                        _mappings.CollectionChanged -= _mappingChangedHandler;
                        _mappings = value;
                        _mappings.CollectionChanged += _mappingChangedHandler;
                        PublishChangedEvent(changes);
                        if (changes.AutoMappingChanged)
                        {
                            AutoMappingChangedEvent.Publish(_mappings.AutoMappingOn);
                        }

                    }
                    finally
                    {
                        EndBulkChange(false);
                    }
                }
            }
        }

        /// <summary>
        /// This event handler is called when any of the data mappings inside of _CurrentDataMapping 
        /// change. It's job is to publish mapping change messages when the mapping object internally
        /// raises the collection changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _mappings_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // if in a bulk change environment ignore this call
            // only send out one change event when the bulk change ends.
            if ((sender as DataMappingListCollection).IsBeginInvok == true)
            {
                return;
            }
            try
            {
                // A single field-item removal with OldStartingIndex -1 is read as a user removal:
                // it flags IsMapdataRemoved, revalidates the table and turns automapping off.
                // Automap clearing does not match this pattern and skips all three.
                if (e.Action == NotifyCollectionChangedAction.Remove &&
                   e.OldItems.Count == 1 &&
                   ((DataMapping)e.OldItems[0]).Items[0] is DataMappingFieldItem &&
                   e.OldStartingIndex == -1)
                {
                    // This code is used to differentiate removing a map with
                    // user remove command from automap clearning;
                    // in that case, we do not need to validate again the label
                    // and we should not turn off automap.
                    IsMapdataRemoved = true;
                    DataService.RunDataTableValidation();
                    AutoMappingOn = false;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // Items[0] on a mapping with no items throws here; that case still just turns
                // automapping off.
                AutoMappingOn = false;
            }

            // Added and removed items are gathered into one change set, so a Replace action lists
            // both the new and the old mappings.
            MappingChanges changes = new MappingChanges();
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    changes.Changes.Add((DataMapping)item);
                }
            }
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    changes.Changes.Add((DataMapping)item);
                }
            }

            if (changes.Changes.Count > 0)
            {
                try
                {
                    BeginBulkChange(false);
                    PublishChangedEvent(changes);
                }
                finally
                {
                    EndBulkChange(false);
                }
            }
        }

        private void PublishChangedEvent(MappingChanges changes)
        {
            DataMappingChanges m = new DataMappingChanges(_mappings, changes);
            EventAggregator.GetEvent<DataMappingChangedEvent>().Publish(m);
            Logger.Info("The DataMappings have changed.");
        }

        /// <summary>
        /// Tells all subscribers that a block of mapping operations is about to begin. 
        /// The subscribers should pause operations until they receive the 'End' event.
        /// </summary>
        public void BeginBulkChange(bool suppressEvents)
        {
            // In a bulk change scenario we are suppressing all of the actual DataMappingListCollection changes. So they
            // are only sent if there is actually a change. To implement that we save the original mapping state at the
            // beginning of the change. 
            _cachedMappings.Push((DataMappingListCollection)CurrentDataMapping.Clone());

            // With suppression on, per-item collection events are detached so the handler never
            // runs during the batch; EndBulkChange(true) must be paired or the handler stays off.
            if (suppressEvents)
            {
                _mappings.CollectionChanged -= _mappingChangedHandler;
            }
            EventAggregator.GetEvent<DataMappingBulkChangeBegin>().Publish(true);
        }

        /// <summary>
        /// Tells the subscribers that the bulk mapping operation has ended and normal
        /// mapping operations are resumed. It is possible for two bulk changes to overlap.
        /// Therefore, be sure to account for that situation and only resume when both changes
        /// have called their 'end' methods.
        /// </summary>
        public void EndBulkChange(bool suppressEvents)
        {
            // Calls must pass the same suppressEvents as their BeginBulkChange; a true end without
            // a true begin attaches the handler twice and every change is published twice.
            if (suppressEvents)
            {
                _mappings.CollectionChanged += _mappingChangedHandler;
            }

            MappingChanges changes;
            // Each End compares against the snapshot of its own Begin, so an outer End still sees
            // what a nested change replaced.
            if (!_mappings.EqualWithDetails(_cachedMappings.Pop(), out changes))
            {
                // We use the _Mappings because they are the VALUE that we are tracking. Even if the _Mappings object is NEW
                // we still want to know out what all the values were in case the latest mapping has changed from with the
                // _CurrentDataMapping which would indicate a mapping change. 
                PublishChangedEvent(changes);
            }
            EventAggregator.GetEvent<DataMappingBulkChangeEnd>().Publish(true);
        }

        /// <summary>
        /// Used to determine whether it is initial loading of imported data.
        /// </summary>
        public bool IsImportedData
        {
            get { return _isImportedData; }
        }

        /// <summary>
        /// True if mapping entries have been deleted by the user
        /// using cell edit; field menu remove, and mapping form
        /// </summary>
        public bool IsMapdataRemoved
        {
            get
            {
                return _isMapdataRemoved;
            }
            set
            {
                if (_isMapdataRemoved != value)
                {
                    _isMapdataRemoved = value;
                }
            }
        }

        public bool AutoMappingOn
        {
            get
            {
                return CurrentDataMapping.AutoMappingOn;
            }

            // Only the flag on the existing collection changes, so current mapping entries are
            // kept.
            set   //This setter act as a special case where it does not assign new cell mapping  
            {        // collection just assigns the data in exsisting collection
                if (CurrentDataMapping.AutoMappingOn != value)
                {
                    try
                    {
                        BeginBulkChange(false);
                        // OldValue is read before the assignment below, so it holds the previous
                        // flag.
                        var oldNew = new DYMO.Common.OldNewValuePair<bool>()
                        {
                            OldValue = AutoMappingOn,
                            NewValue = value
                        };
                        this.AutoMappingChangeInitiatedEvent.Publish(oldNew);
                        CurrentDataMapping.AutoMappingOn = value;
                        this.AutoMappingChangedEvent.Publish(value);
                        Logger.Info("The value for automapping has changed.");
                        var changeTypes = new MappingChanges();
                        changeTypes.AutoMappingChanged = true;
                        PublishChangedEvent(changeTypes);
                    }
                    finally
                    {
                        EndBulkChange(false);
                    }
                }
            }
        }

        public void MapData(Label label, DataRow row)
        {
           DataMappingHelper.MapData(label,row,CurrentDataMapping,IsImportedData);
        }

        /// <summary>
        /// This method replaces the CurrentMapping object contents with the mapping contents from mapping.
        /// </summary>
        /// <param name="mapping"></param>
        public void ReplaceDataMapping(DataMappingListCollection mapping)
        {
            ReplaceDataMapping(mapping, true);
        }

        /// <summary>
        /// This method performs the same functions as Replace but it allows you to control
        /// if the automapping is set to fire after the change.
        /// </summary>
        /// <param name="mapping"></param>
        /// <param name="runAutoMap"></param>
        public void ReplaceDataMapping(DataMappingListCollection mapping, bool runAutoMap)
        {
            try
            {
                BeginBulkChange(true);
                CurrentDataMapping.Clear();
                foreach (var item in mapping)
                {
                    CurrentDataMapping.Add(item);
                }
                if (runAutoMap)
                {
                    // Going through the property publishes the initiated, changed and
                    // mapping-changed events, but only when the flag actually differs.
                    AutoMappingOn = mapping.AutoMappingOn;
                }
                else
                {
                    // Sets the flag directly and publishes AutoMappingChangedEvent even when the
                    // value is unchanged, skipping the initiated event.
                    CurrentDataMapping.AutoMappingOn = mapping.AutoMappingOn;
                    this.AutoMappingChangedEvent.Publish(mapping.AutoMappingOn);
                }
            }
            finally
            {
                EndBulkChange(true);
            }
        }

        public void ClearAllDataFieldItems()
        {
            try
            {
                BeginBulkChange(true);
                CurrentDataMapping.RemoveAllFieldItems();
            }
            finally
            {
                EndBulkChange(true);
            }
        }

        public void ClearDeletedColumnMapping(DataColumn dtColumn)
        {
            try
            {
                BeginBulkChange(true);
                // frequency stays -1 when no mapping uses the column, so nothing is removed. Only
                // the first matching mapping is removed.
                int frequency = -1, noOfTime = 0;
                foreach (var fromMapItem in CurrentDataMapping)
                {
                    if (fromMapItem.Items.FindFieldItem(dtColumn.ColumnName) != null)
                    {
                        frequency = noOfTime;
                        break;
                    }
                    noOfTime++;
                }
                if (frequency >= 0)
                {
                    CurrentDataMapping.RemoveAt(frequency);
                }
            }
            finally
            {
                EndBulkChange(true);
            }
        }
        /// <summary>
        /// This method updates all mapping with column names from staged data table 
        /// when column name is changed from arrageColumnPopup window
        /// </summary>       
        public void RenameDataMapping()
        {
            // Mappings are matched to table columns by position: the i-th mapping gets the i-th
            // column's name. Mappings past the last column keep their old names.
            int i = 0;
            foreach (DataMapping map in CurrentDataMapping)
            {

                foreach (DataMappingItem mappingItem in map.Items)
                {
                    if (mappingItem is DataMappingFieldItem
                        && i <= DataService.CurrentDataTable.Columns.Count - 1)
                    {
                        ((DataMappingFieldItem)mappingItem).FieldName =
                            DataService.CurrentDataTable.Columns[i].ColumnName;
                    }
                }
                i++;
            }
        }
        /// <summary>
        /// This method creates an automapping based on the contents of the DataTable
        /// and the currently loaded label.
        /// </summary>
        public void CreateAutoMap(TextStyle style, bool IsautomapTurnedon, bool IsImportedData = false)
        {
            try
            {
                BeginBulkChange(true);
                // Read by MapData while the automap runs and reset after the finally block, so the
                // flag lasts for this call only.
                _isImportedData = IsImportedData;
                // Detect if the mappings are still valid. If they are we don't need to do 
                // anything at all.
                Label label = LabelService.CurrentLabel;
                if (label == null)
                {
                    // An early return still goes through finally, so the bulk change is always
                    // ended. _isImportedData is still cleared afterwards because the reset sits
                    // outside the try.
                    return;
                }
                DataTable currentDataTable = DataService.CurrentDataTable;
                if (currentDataTable == null
                    ||
                    currentDataTable.Columns.Count == 0  
                    )
                {
                    return;
                }

                string[] lblTextObjectNames = label.LabelObjects
                                .Where(o => o is TextObject || o is BarcodeObject)
                                .Select(o => o.Name).ToArray();
                // A forced automap or a different count of text and barcode objects skips the
                // cheap check and goes straight to the full rebuild.
                bool differences = IsautomapTurnedon || !((lblTextObjectNames.Length) == this.CurrentDataMapping.Mappings.Count) ;
                
                if (!differences)
                {
                    // step 1 search for differences - so that we can
                    // avoid an expensive Mapping Refresh
                    foreach (var tName in lblTextObjectNames)
                    {
                        DataMapping m = this.CurrentDataMapping.Mappings
                            .Where(n => n.TargetFieldName == tName).FirstOrDefault();

                        if (m != null && m.Items.Count >= 1)
                        {
                            foreach (var item in m.Items.Where((n) => n is DataMappingFieldItem))
                            {
                                //find the column this is mapped to
                                int idx = int.Parse(tName.Split('_')[1]) - 1;
                                if (idx > currentDataTable.Columns.Count - 1)
                                {
                                    //mapped to a column that hasn't been imported
                                    break;
                                }
                                var newColumnName = currentDataTable.Columns[idx].ColumnName;
                                // Only the last field item of a mapping decides the result,
                                // because each pass of the loop overwrites differences.
                                differences = ((DataMappingFieldItem)item).FieldName != newColumnName;
                            }

                            if (!differences)
                            {
                                continue;
                            }
                            break;
                        }
                        else
                        {
                            // it's a new mapping entry
                            differences = true;
                            break;
                        }
                    }
                }

                if (!differences)
                {
                    return;    // so nothing to do so we exit
                }

                // The rebuild keeps the mapping entries and only drops their field items, so
                // targets with no matching column end up with empty mappings.
                this.CurrentDataMapping.RemoveAllFieldItems();

                // step 2 do the expensive refresh
                int j = 0;
                // Objects are sorted by their numeric suffix so columns are handed out in label
                // order; the same "prefix_N" naming rule applies.
                var defaultTextColumns = label.LabelObjects.Where((o) => o is TextObject || o is BarcodeObject ).OrderBy((o) => Int32.Parse(o.Name.Split('_')[1]));
                foreach (var o in defaultTextColumns)
                {
                    // j counts mappings made and stops once there are as many as the table has
                    // columns.
                    if(j > currentDataTable.Columns.Count - 1){
                        break;
                    }

                    // determine if this object is a text object we are interested in or something else
                    TextObject to = o as TextObject;
                    BarcodeObject bo = o as BarcodeObject;
                    if (to == null && bo == null)
                    {
                        continue;
                    }
                    //this index uses a 1-based indexing system
                    int index = Int32.Parse(o.Name.Split('_')[1]) - 1;
                    if (index > currentDataTable.Columns.Count - 1)
                    {
                        //mapped to a column that hasn't been imported, as in step 1
                        break;
                    }
                    DataMapping mapping = this.CurrentDataMapping.Mapping(o.Name);
                    if (mapping == null)
                    {
                        mapping = new DataMapping(o.Name);
                        this.CurrentDataMapping.Add(mapping);
                    }
                    // The column is chosen by the name's suffix, not by j; a suffix past the
                    // imported columns stopped the loop above.
                    var item = new DataMappingFieldItem(currentDataTable.Columns[index].ColumnName, style);
                    mapping.Items.Add(item);
                    j++;   // next column in the data table           
                }
            }
            finally
            {
                EndBulkChange(true);
            }
            if (_isImportedData)
            {
                _isImportedData = false;
            }
        }

        public void UpdateAutoMapping( TextStyle style) 
        {
            
        }

        #endregion

    }
}
