/*
 * Pairs a label type with a saved editor state; two items count as equal when their label types
 * match, whatever their editor states.
 */
using System;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Services.TemplateService
{
  [Serializable]
  public class SaveAsDefaultItem : IEquatable<SaveAsDefaultItem>
  {
    public string LabelType { get; set; }
    public EditorState EditorState { get; set; }

    public bool Equals(SaveAsDefaultItem other)
    {
      if(this.LabelType == other.LabelType)
        return true;
      return false;
    }
  }
}
