using System.Linq;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// Maps the data columns onto the numbered objects of an auto-layout label (column 1 to
    /// "Port_1" and so on) while automatic mapping is on. With subscribeToEvents it also maps
    /// afresh each time automatic mapping is turned on, and maps a newly imported data table.
    /// </summary>
    public class AutoMappingHelper
    {
        private readonly IDataMappingService _dataMappingService;
        private readonly ILabelService _labelService;
        private readonly AutoMappingChangedEvent _autoMappingChangedEvent;
        private readonly DataTableChangedEvent _dataTableChangedEvent;

        public AutoMappingHelper(bool subscribeToEvents)
        {
            _dataMappingService = ServiceLocator.Current.GetInstance<IDataMappingService>();
            _labelService = ServiceLocator.Current.GetInstance<ILabelService>();
            if (subscribeToEvents)
            {
                var eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                _autoMappingChangedEvent = eventAggregator.GetEvent<AutoMappingChangedEvent>();
                _autoMappingChangedEvent.Subscribe(HandleAutoMappingChanged);
                _dataTableChangedEvent = eventAggregator.GetEvent<DataTableChangedEvent>();
                _dataTableChangedEvent.Subscribe(HandleDataTableChanged);
            }
        }

        /// <summary>
        /// Brings the mapping in line with the current label and data; a mapping that still fits
        /// is left as it is.
        /// </summary>
        public void AutoMap()
        {
            AutoMap(false, false);
        }

        public void UnSubscribeToEvents()
        {
            if (_autoMappingChangedEvent != null)
            {
                _autoMappingChangedEvent.Unsubscribe(HandleAutoMappingChanged);
                _dataTableChangedEvent.Unsubscribe(HandleDataTableChanged);
            }
        }

        private void AutoMap(bool turnedOn, bool importedData)
        {
            if (_dataMappingService.AutoMappingOn)
            {
                _dataMappingService.CreateAutoMap(MappingStyle, turnedOn, importedData);
            }
        }

        private void HandleAutoMappingChanged(bool autoMappingOn)
        {
            if (autoMappingOn)
            {
                AutoMap(true, false);
            }
        }

        private void HandleDataTableChanged(DataTableChanges changes)
        {
            AutoMap(false, true);
        }

        /// <summary>
        /// Mapped data takes the style of the label's first text object.
        /// </summary>
        private TextStyle MappingStyle
        {
            get
            {
                Label label = _labelService.CurrentLabel;
                TextObject textObject = label == null ? null : label.LabelObjects.OfType<TextObject>().FirstOrDefault();
                return textObject == null ? null : textObject.DefaultTextStyle;
            }
        }
    }
}
