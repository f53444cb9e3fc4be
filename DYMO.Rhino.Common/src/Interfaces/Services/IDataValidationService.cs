/*
 * Checks a data table, or a job's data table, and returns a DataValidationResult.
 */
using System.Data;
using DYMO.Rhino.Common.Misc;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface IDataValidationService
    {
        #region Public Methods

        DataValidationResult ValidateDataTable(DataTable dataTable);
        DataValidationResult ValidateJobDataTable(DataTable dataTable); 

        #endregion Public Methods
    }
}
