/*
 * Converts a job file in place, since Transform returns nothing, guided by EJobFileConversionType
 * bits.
 */
using DYMO.Rhino.Common.JobFile;
using DYMO.Rhino.Common.Enums;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface IJobFileConverter 
    {
        void Transform(JobFile.JobFile jobFile, EJobFileConversionType parameters);
    }
}
