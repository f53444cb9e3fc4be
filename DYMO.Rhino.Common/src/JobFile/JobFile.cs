/*
 * Reads and writes a print job as XML, covering its name, editor state, cassette with an optional
 * consumable type, optional link file, data mappings, label layout and data table. ReadXml must
 * take these elements in the order WriteXml writes them, and may also meet an extra restricted
 * layout element, which it skips. After reading the layout, ReadXml works out a text fit mode and
 * pushes it into each mapping's field and text items. On writing, any mapping whose target name
 * contains "Barcode" is swapped for a copy styled with a fixed barcode font. Both directions run
 * inside a US locale scope.
 */
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Data;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Labels;
using DYMO.WPFCommon.DataSourceClasses;
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DYMO.Rhino.Common.JobFile
{
  [Serializable]
  public class JobFile : IXmlSerializable
  {
    #region Constants

    private const string JOBFILE = "JobFile";
    private const string NAME = "Name";
    private const string CASSETTE = "Cassette";
    private const string CONSUMABLE_TYPE = "Type";
    private const string LINKFILE = "LinkFile";
    private const string AUTOMAPPING = "AutoMapping";
    private const string RESTRICTEDLABELLAYOUT = "RestrictedLabelLayout";

    #endregion Constants

    public String Name
    {
      get;
      set;
    }

    public EditorState EditorState
    {
      get;
      set;
    }
    
    public LinkFile LinkFile
    {
      get;
      set;
    }

    private string _cassetteIdentifier = "";
    public string Cassette
    {
      get
      {
        return _cassetteIdentifier;
      }
      set
      {
        _cassetteIdentifier = value;
      }
    }

    private EConsumableType _consumableType;
    public EConsumableType ConsumableType
    {
      get
      {
        return _consumableType;
      }
      set
      {
        _consumableType = value;
      }
    }
    
    public DataMappingListCollection DataMappings
    {
      get;
      set;
    }

    [XmlElement("LabelLayout")]
    public LabelLayout LabelLayout
    {
      get;
      set;
    }

    public LabelDataTable DataTable
    {
      get;
      set;
    }

    /// <summary>
    /// One 8 point regular font, loaded from the font library assembly by a pack URI and created
    /// per instance. GetUpdatedBarcodeMapping applies it to every barcode mapping it rebuilds.
    /// </summary>
    private FontInfo _barcodeFont = new FontInfo(new System.Windows.Media.FontFamily(new Uri("pack://application:,,,/DYMO.FontLibrary;Component/"), "./#Dymo Swiss"), 8, FontInfo.Style.Regular, true); 

    #region IXmlSerializable Members

    /// <summary>
    /// Two jobs are equal when Name, EditorState, LinkFile, Cassette, DataMappings, DataTable and
    /// LabelLayout each match by that member's own Equals.
    /// </summary>
    public override bool Equals(object obj)
    {
      JobFile jdObj = obj as JobFile;
      if (jdObj == null)
        return false;

      bool equalso = false;
      if (this.Name.Equals(jdObj.Name) &&
          this.EditorState.Equals(jdObj.EditorState) &&
          this.LinkFile.Equals(jdObj.LinkFile) &&
          this.Cassette.Equals(jdObj.Cassette) &&
          this.DataMappings.Equals(jdObj.DataMappings) &&
          this.DataTable.Equals(jdObj.DataTable) &&
          this.LabelLayout.Equals(jdObj.LabelLayout)
        )
      {
        equalso = true;

      }

      return equalso;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Returns no schema; job XML is checked against the embedded XSDs in JobFileValidation
    /// instead.
    /// </summary>
    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      using (new ScopeUSLocale())
      {
        // Consumes the JobFile start tag and moves to the first child, so the reads below must
        // follow WriteXml's order.
        reader.ReadStartElement(JOBFILE);

        using (new ScopeUSLocale())
        {
          this.Name = reader.ReadElementContentAsString();
          
           EditorState = reader.Deserialize<EditorState>();
          

          // The reader is now on the Cassette element, so this reads its Type attribute. WriteXml
          // omits that attribute for NoneDefined, and then ConsumableType keeps its current value.
          if (reader.HasAttributes)
          {
            this.ConsumableType = (EConsumableType)Enum.Parse(typeof(EConsumableType), reader.GetAttribute(CONSUMABLE_TYPE));
          }

          this.Cassette = reader.ReadElementContentAsString();

          // LinkFile is optional and is only written when non-null; when it is absent the property
          // is left unchanged.
          if (reader.IsStartElement(LINKFILE))
          {
            this.LinkFile = reader.Deserialize<LinkFile>(); 
          }

          this.DataMappings = reader.Deserialize<DataMappingListCollection>();

          this.LabelLayout = reader.Deserialize<LabelLayout>();

          // AutoFit applies only when the layout is automatic and the editor state's FontAutoSize
          // is true; otherwise ShrinkToFit is the default. For a manual layout the loop below
          // replaces this value per mapping with the matched text object's own fit mode.
          TextFitMode fitMode = TextFitMode.ShrinkToFit;

          if (LabelLayout.AutoLayout && EditorState.GetValue<bool>("FontAutoSize"))
            fitMode = TextFitMode.AutoFit;

          foreach (DataMapping mapping in DataMappings)
          {
            bool setFitMode = true;

            // In a manual layout the mapping is matched by TargetFieldName to the first text
            // object of that name. The die-cut label is searched in preference to the continuous
            // one.
            if (!LabelLayout.AutoLayout)
            {
              LabelObject o = null;

              if (LabelLayout.DieCutLabel != null)
              {
                o = LabelLayout.DieCutLabel.LabelObjects.Where(delegate(LabelObject label)
                  {
                    return (label is DYMO.DLS.Runtime.TextObject) && (label.Name == mapping.TargetFieldName);
                  }).FirstOrDefault();

                if (o != null)
                  fitMode = ((DYMO.DLS.Runtime.TextObject)o).DymoTextBlock.FitMode;
              }
              else if (LabelLayout.ContinuousLabel != null)
              {
                o = LabelLayout.ContinuousLabel.LabelObjects.Where(delegate(LabelObject label)
                  {
                    return (label is DYMO.DLS.Runtime.TextObject) && (label.Name == mapping.TargetFieldName);
                  }).FirstOrDefault();

                if (o != null)
                  fitMode = ((DYMO.DLS.Runtime.TextObject)o).DymoTextBlock.FitMode;
              }

              // With no matching text object, this mapping's items are left as read.
              if (o == null)
                setFitMode = false;
            }
            if (setFitMode)
            {
              // The exact-type test leaves out subclasses of the two item types; ToList takes a
              // snapshot before the items are changed.
              foreach (DataMappingItem item in mapping.Items.Where(delegate(DataMappingItem m)
              {
                return m.GetType() == typeof(DataMappingFieldItem) || m.GetType() == typeof(DataMappingTextItem);
              }).ToList())
              {
                if (item is DataMappingFieldItem)
                  ((DataMappingFieldItem)item).FieldStyle.setFitmode(fitMode);

                // Under AutoFit, font size is set to be skipped when fonts are compared. Text
                // items with no FontInfo are passed over.
                if (item is DataMappingTextItem && ((DataMappingTextItem)item).FontInfo != null)
                  ((DataMappingTextItem)item).FontInfo.skipCompareFontSize = (fitMode == TextFitMode.AutoFit);

              }
            }
          }


          // A RestrictedLabelLayout element, if present, is discarded unread; WriteXml never
          // writes one.
          if (reader.IsStartElement(RESTRICTEDLABELLAYOUT))
            reader.Skip();

          this.DataTable = reader.Deserialize<LabelDataTable>();
        }

        // Consumes the closing JobFile tag. WriteXml writes no such wrapper, so whatever
        // serializes this object supplies it.
        reader.ReadEndElement();
      }
    }

    public void WriteXml(XmlWriter writer)
    {
      using (new ScopeUSLocale())
      {
          writer.WriteElementString(NAME, this.Name);
     

            writer.Serialize(EditorState);
        


        writer.WriteStartElement(CASSETTE);
        // The Type attribute is written only for a defined consumable type, matching the optional
        // read in ReadXml.
        if (ConsumableType != EConsumableType.NoneDefined)
        {
          writer.WriteAttributeString(CONSUMABLE_TYPE, ConsumableType.ToString());

        }
        writer.WriteValue(this.Cassette);
        writer.WriteEndElement();

        if (this.LinkFile != null)
          writer.Serialize(this.LinkFile);

        // A new collection is built so the job's own mappings stay unchanged. Its AutoMappingOn is
        // copied from the current mappings and IgnoreRootNode is set. The "Barcode" test is a
        // case-sensitive substring match: "Barcode1" matches, "barcode" does not.
        DataMappingListCollection newMappings = new DataMappingListCollection();
        newMappings.IgnoreRootNode = true;
        newMappings.AutoMappingOn = DataMappings.AutoMappingOn;
        foreach (DataMapping mapping in DataMappings)
        {
          if (mapping.TargetFieldName.Contains("Barcode"))
            newMappings.Add(GetUpdatedBarcodeMapping(mapping));
          else
            newMappings.Add(mapping);
        }

        writer.Serialize(newMappings);
        writer.Serialize(LabelLayout);
        writer.Serialize(DataTable);
      }
    }

    #endregion IXmlSerializable Members

    /// <summary>
    /// Builds a new mapping with the same target name. Text items are rebuilt keeping only their
    /// text, now in the barcode font in black. Field items are cloned and given that style. Any
    /// other item is added as the same instance, so it is shared with the original.
    /// </summary>
    private DataMapping GetUpdatedBarcodeMapping(DataMapping mapping)
    {
      DataMapping newMapping = new DataMapping(mapping.TargetFieldName);
      foreach (DataMappingItem item in mapping.Items)
      {
        if (item is DataMappingTextItem)
        {
          DataMappingTextItem textItem = item as DataMappingTextItem;

          newMapping.Items.Add(new DataMappingTextItem(
            new TextData(new StyledText(
              textItem.Text.Text,
              new TextStyle(_barcodeFont, System.Windows.Media.Colors.Black),
              null)
              ))); 
        }
        else if (item is DataMappingFieldItem)
        {
          DataMappingFieldItem fmappingitem = item.Clone() as DataMappingFieldItem;
          fmappingitem.FieldStyle = new TextStyle(_barcodeFont, System.Windows.Media.Colors.Black);
          newMapping.Items.Add(fmappingitem);
        }
        else
          newMapping.Items.Add(item);
      }
      return newMapping;
    }
  }
}
