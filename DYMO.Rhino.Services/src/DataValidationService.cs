using Microsoft.Practices.Prism.Events;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Misc;
using System.ComponentModel.Composition;
using System.Data;

namespace DYMO.Rhino.Services
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IDataValidationService))]
    public class DataValidationService : IDataValidationService
    {
        private IEventAggregator _aggregator;
        [Import]
        private IEventAggregator EventAggregator
        {
            get { return _aggregator; }
            set
            {
                _aggregator = value;                
            }
        }

        [Import]
        private IDataMappingService DataMappingService { get; set; }
        [Import]
        private IDataService DataService { get; set; }
        [Import]
        private ILabelTypeService LabelTypeService { get; set; }
        [Import]
        private IEditorStateService EditorStateService { get; set; }
        [Import]
        private IDYMOLogging Logger { get; set; }

        /// <summary>
        /// This method validates the DataTable that is passed into it. This is used when 
        /// a job file with a built-in data table is imported.
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public DataValidationResult ValidateJobDataTable(DataTable dataTable)
        {
            return InternalValidateDataTable(dataTable, true);
        }

        /// <summary>
        /// This method validates the DataTable that is passed into it. This method is 
        /// also set to suppress all the resulting labelTypeChange methods. 
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public DataValidationResult ValidateDataTable(DataTable dataTable)
        {
            return InternalValidateDataTable(dataTable, false);
        }

        private DataValidationResult InternalValidateDataTable(DataTable dataTable, bool ForJobFile)
        {
            DataValidationResult result = DataValidationResult.Default;
            if (ForJobFile)
            {
                // Job files take a separate validation path on the label type; both are given the
                // current editor state.
                result = LabelTypeService.CurrentLabelType.ValidateJobDataTable(dataTable, EditorStateService.CurrentEditorState);
            }
            else
            {
                result = LabelTypeService.CurrentLabelType.ValidateDataTable(dataTable, EditorStateService.CurrentEditorState);
            }
            // This forces an adjustment in the automapping algorithm. If you are uising something that doesn't support automapping then
            // we assume the automapping result should be false
            if (LabelTypeService.CurrentLabelType.SupportsAutomapping)
            {
                // This goes through the AutoMappingOn setter, so the mapping events are published
                // only when the flag actually changes.
                DataMappingService.AutoMappingOn = result.AutoMappingState;
            }
            // Just publish the result. Typically This is expected consumed by the UI and used to be an indicator of the change
            EventAggregator.GetEvent<DataValidatedEvent>().Publish(result);

            return result;
        }
    }
}
