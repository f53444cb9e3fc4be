using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// Runs a job file through every job file converter the plug-ins export; each converter acts
    /// only on the conversions it is asked for and on the jobs it knows.
    /// </summary>
    public static class JobFileConversionHelper
    {
        public static void Transform(JobFile.JobFile jobFile, EJobFileConversionType parameters)
        {
            foreach (var converter in ServiceLocator.Instance.CreateMany<IJobFileConverter>())
            {
                converter.Value.Transform(jobFile, parameters);
            }
        }
    }
}
