/*
 * Loads three XSD schemas from embedded resources on first use and checks job XML against the
 * label file and jobs file schemas. A JobFile object is checked by serializing it to a string and
 * parsing that back; a file is loaded from disk with external resolution turned off. The first
 * validation event throws, and IsValidJobFile turns XML and schema exceptions into false.
 */
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.JobFile;
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace DYMO.Rhino.Common.JobFile
{
  public static class JobFileValidation
  {
    /// <summary>
    /// Each Lazy is created thread-safe, so its schema is read from the resource stream only once,
    /// however many threads ask.
    /// </summary>
    private static Lazy<XmlSchema> _labelFileSchema = new Lazy<XmlSchema>(
      delegate()
      {
        using (Stream stream = Utils.GetResourceStream("Resources/LabelFile.xsd").Stream)
        {
          return XmlSchema.Read(stream, null);
        }
      }, true);

    private static Lazy<XmlSchema> _jobFileSchema = new Lazy<XmlSchema>(
      delegate()
      {
        Assembly ass = Assembly.GetAssembly(typeof(JobFile));
        string name = "DYMO.Rhino.Common.Resources.JobsFile.xsd";

        using (Stream stream = ass.GetManifestResourceStream(name))
        {
          return XmlSchema.Read(stream, null);
        }
      }, true);

    /// <summary>
    /// The cassette schema comes from the runtime assembly, located through AddressParser, and
    /// ValidateJobDoc does not use it.
    /// </summary>
    private static Lazy<XmlSchema> _cassetteFileSchema = new Lazy<XmlSchema>(
      delegate()
      {
        Assembly ass = Assembly.GetAssembly(typeof(AddressParser));
        string name = "DYMO.DLS.Runtime.Resources.CassetteInfo.xsd";

        using (Stream stream = ass.GetManifestResourceStream(name))
        {
          return XmlSchema.Read(stream, null);
        }
      }, true);

    public static XmlSchema GetLabelFileSchema()
    {
      return _labelFileSchema.Value;
    }

    public static XmlSchema GetJobsFileSchema()
    {
      return _jobFileSchema.Value;
    }

    public static XmlSchema GetCassetteInfoSchema()
    {
      return _cassetteFileSchema.Value;
    }

    public static void ValidateJobDoc(XmlDocument doc)
    {
      doc.Schemas.Add(GetLabelFileSchema());
      doc.Schemas.Add(GetJobsFileSchema());

      // Any event, warnings included, throws at once, so validation stops at the first problem.
      doc.Validate(delegate (object sender, ValidationEventArgs e)
      {
        throw e.Exception;
      });
    }

    public static void ValidateJobFile(JobFile job)
    {
      string xmlString = XMLSerializationHelpers.SerializeToString<JobFile>(job);
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(xmlString);
      ValidateJobDoc(doc);
    }

    public static void ValidateJobFile(string fileName)
    {
      XmlDocument doc = new XmlDocument();
      // With no resolver, loading does not fetch external DTDs or entities.
      doc.XmlResolver = null;
      doc.Load(fileName);
          
      ValidateJobDoc(doc);
    }

    /// <summary>
    /// Only the three XML and schema exception types become false; other failures, such as a
    /// missing file, propagate to the caller.
    /// </summary>
    public static bool IsValidJobFile(string fileName)
    {
      bool valid = true;

      try
      {
        ValidateJobFile(fileName);
        valid = true;
      }
      catch (XmlSchemaValidationException)
      {
        valid = false;
      }
      catch (XmlException)
      {
        valid = false;
      }
      catch (XmlSchemaException)
      {
        valid = false;
      }

      return valid;
    }
  }
}
