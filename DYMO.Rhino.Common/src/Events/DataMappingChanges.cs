using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.Rhino.Common.Events
{
    /// <summary>
    /// Contains both data mappings and changes
    /// </summary>
    public class DataMappingChanges
    {
        /// <summary>
        /// Constructs an new instance of DataMappingChanges
        /// </summary>
        public DataMappingChanges()
        {
        }
        /// <summary>
        /// Constructs an new instance of DataMappingChanges
        /// </summary>
        public DataMappingChanges(DataMappingListCollection mappings, MappingChanges changes)
        {
            this.Mappings = mappings;
            this.Changes = changes;
        }

        /// <summary>
        /// The set of mappings, e.g. the latest values as specified by the data source.
        /// </summary>
        public DataMappingListCollection Mappings { get; set; }

        /// <summary>
        /// Gets or sets the mapping changes.
        /// </summary>
        public MappingChanges Changes { get; set; }
    }
}
