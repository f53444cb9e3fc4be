/*
 * Keeps at most one saved editor state per label type and persists the whole list as an XML file
 * under the local application data folder. AddTemplate replaces any entry for the label type and
 * then rewrites the file. GetFromStorage reads it back, falling back to an empty list when the
 * file is new, empty or cannot be deserialized. Both reading and writing run inside a
 * ScopeUSLocale scope, so the XML is written and parsed under the same settings.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DYMO.Common;
using DYMO.Rhino.Services.Properties;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Services.TemplateService
{
  [Serializable]
  public class SaveAsDefaultList : List<SaveAsDefaultItem>
  {
    private static string FILENAME = "SaveAsDefault.xml";
    
    /// <summary>
    /// Removing first keeps the list to one entry per label type, and every add rewrites the entire
    /// file.
    /// </summary>
    public void AddTemplate(string labelType, EditorState editorState)
    {
      RemoveTemplate(labelType);
      Add(new SaveAsDefaultItem() { LabelType = labelType, EditorState = editorState});
      StoreTemplateList(this);
    }

    /// <summary>
    /// A label type with no entry makes GetDefaultTemplate throw ArgumentException; catching it
    /// lets AddTemplate handle label types seen for the first time.
    /// </summary>
    private void RemoveTemplate(string labelType)
    {
      try
      {
        SaveAsDefaultItem defaultTemplate = GetDefaultTemplate(labelType);
        Remove(defaultTemplate);
      }
      catch (ArgumentException)
      {
        return; // do nothing no item found (this method is defensive).
      }

    }

    private SaveAsDefaultItem GetDefaultTemplate(string labelType)
    {
      SaveAsDefaultItem temp = Find(t => t.LabelType == labelType);
      if (temp == null)
        throw new ArgumentException(string.Format("The labeltype {0} cannot be found in the default template list", labelType));
      return temp;
    }

    /// <summary>
    /// Throws ArgumentException when the label type has no saved entry.
    /// </summary>
    public EditorState GetTemplate(string labelType)
    {
      return GetDefaultTemplate(labelType).EditorState;
    }

    public static SaveAsDefaultList GetFromStorage()
    {
      SaveAsDefaultList retval = null;
      FileStream fs = null;
      var path = SaveAsDefaultPath();
      try
      {
        // OpenOrCreate makes an empty file on first run; its zero length then yields a new list
        // instead of a deserialize attempt.
        fs = File.Open(path, FileMode.OpenOrCreate);
        if (fs.Length > 0)
        {
          using (new ScopeUSLocale())
          {
            retval = XMLSerializationHelpers.Deserialize<SaveAsDefaultList>(fs);
          }
        }
        else
          retval = new SaveAsDefaultList();
      }
      catch (InvalidOperationException)
      {
        // if an older version is detected a new one will be created, this might give an exception 
        // since the older serialization does not match 
        retval = new SaveAsDefaultList();
      }
      finally
      {
        if (fs != null)
          fs.Close();
      }
      return retval;
    }

    public static void StoreTemplateList(SaveAsDefaultList list)
    {
      StreamWriter writer = null;
      string path = SaveAsDefaultPath();
      // The file is deleted first so that writing shorter XML over a longer earlier file leaves no
      // trailing old bytes.
      if (File.Exists(path))
        File.Delete(path);
      try
      {
        using(new DYMO.Common.ScopeUSLocale())
        {
          var fs = File.Open(path, FileMode.OpenOrCreate);
          string xml = XMLSerializationHelpers.SerializeToString(list);
          writer = new StreamWriter(fs);
          writer.Write(xml);
        }
        
      }
      finally
      {
        // Closing the writer also closes the file stream it wraps and flushes the written XML.
        if (writer != null)
          writer.Close();
      }
    }

    private static string SaveAsDefaultPath()
    {
      string dataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
      // The folder is two resource strings nested under LocalApplicationData, with FILENAME
      // appended by Path.Combine.
      string folderPath = string.Format("{0}\\{1}\\", Properties.Resources.DYMO, Properties.Resources.Rhino);
      return Path.Combine(Path.Combine(dataFolderPath, folderPath), FILENAME);
    }
  }
}
