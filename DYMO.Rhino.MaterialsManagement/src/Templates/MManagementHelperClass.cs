#region Usings

using DYMO.Rhino.Common.HelperClasses;

#endregion Usings

namespace DYMO.Rhino.MaterialsManagement.Templates
{
    /// <summary>
    /// Applies the shared template style helper to materials management templates.
    /// </summary>
    public class MManagementHelperClass : TemplateStyleHelper<MaterialsManagementTemplate>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MManagementHelperClass"/> class.
        /// </summary>
        public MManagementHelperClass()
        {
        }
        #endregion Constructor
    }
}
