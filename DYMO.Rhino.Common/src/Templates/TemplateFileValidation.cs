using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using DYMO.Common;
using DYMO.Rhino.Common.JobFile;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// Validate an XML file against an embedded schema resource.
    /// </summary>
    public static class TemplateFileValidation
    {
        /// <summary>
        /// Gets the template pack schema.
        /// </summary>
        /// <returns>XmlSchema of the template pack file.</returns>
        public static XmlSchema GetTemplatePackSchema()
        {
            // The schema is embedded in the assembly that holds JobFile. A null stream means the
            // resource name did not match, and XmlSchema.Read then throws.
            Assembly ass = Assembly.GetAssembly(typeof(DYMO.Rhino.Common.JobFile.JobFile));
            string resourceName = "DYMO.Rhino.Common.Resources.TemplatePack.xsd";
            Stream schemaStream = ass.GetManifestResourceStream(resourceName);

            return XmlSchema.Read(schemaStream, null);
        }

        /// <summary>
        /// Validates the template pack doc.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <exception cref="System.Xml.Schema.XmlSchemaValidationException"></exception>
        public static void ValidateTemplatePackDoc(XmlDocument doc)
        {
            // The label and jobs schemas are added too, since the template pack schema refers to
            // their types.
            doc.Schemas.Add(JobFileValidation.GetLabelFileSchema());
            doc.Schemas.Add(JobFileValidation.GetJobsFileSchema());
            doc.Schemas.Add(GetTemplatePackSchema());
            // The first validation error or warning is thrown, stopping the check; errors are not
            // collected.
            doc.Validate((o, e) => { throw e.Exception; });
        }

        /// <summary>
        /// Validates the specified template
        /// </summary>
        /// <param name="template">The template.</param>
        public static void ValidateTemplate(LabelTemplate template)
        {
            XmlDocument templateDoc = new XmlDocument();

            // Goes through serialization, so it validates what would be written and not the object
            // in memory.
            string templateStr = XMLSerializationHelpers.SerializeToString(template);
            templateDoc.LoadXml(templateStr);
            
            ValidateTemplatePackDoc(templateDoc);
        }

        /// <summary>
        /// Validates the specified template
        /// </summary>
        /// <param name="fileName">The template file name</param>
        public static void ValidateTemplate(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched while loading the file.
            doc.XmlResolver = null;
            doc.Load(fileName);
            ValidateTemplatePackDoc(doc);
        }

        /// <summary>
        /// Validates the specified template pack.
        /// </summary>
        /// <param name="pack">The template.</param>
        public static void ValidateTemplatePack(TemplatePack pack)
        {
            XmlDocument templateDoc = new XmlDocument();
            
            string templateStr = XMLSerializationHelpers.SerializeToString(pack);
            templateDoc.LoadXml(templateStr);
            
            ValidateTemplatePackDoc(templateDoc);
        }
    }
}
