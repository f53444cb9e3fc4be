using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Templates;

namespace DYMO.Rhino.MaterialsManagement.Templates
{
    /// <summary>
    /// A materials management template as the gallery filters it: by its category
    /// ("CertificationAndCalibration", "QualityAssurance" or "Custom") and its subcategory.
    /// </summary>
    public class MaterialsManagementTemplate : BaseTemplate
    {
        public MaterialsManagementTemplate(LabelTemplate template, IDZConsumable currentCassette)
        {
            Initialize(template, currentCassette);
        }

        /// <summary>
        /// The template's "Category" property; null when it has none.
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// The template's "SubCategory" property; null when it has none.
        /// </summary>
        public string SubCategory { get; private set; }

        protected override void ParseTemplate(LabelTemplate labelTemplate)
        {
            Category = labelTemplate.GetProperty("Category");
            SubCategory = labelTemplate.GetProperty("SubCategory");
        }
    }
}
