// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): creates label objects for toolbox entries.
using System;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.Controls;

namespace DYMO.WPFCommon.HelperClasses
{
    public static class LabelObjectHelpers
    {
        /// <summary>
        /// A new object for the toolbox entry: every text entry (Text, TextLabel, TextObject) gives a
        /// TextObject named name holding text in the object's default style.
        /// </summary>
        public static LabelObject CreateLabelObject(ToolboxItemType type, string name = "", string text = "")
        {
            switch (type)
            {
                case ToolboxItemType.Text:
                case ToolboxItemType.TextLabel:
                case ToolboxItemType.TextObject:
                    TextObject textObject = new TextObject(name ?? string.Empty, null);
                    textObject.StyledText = new StyledText(text ?? string.Empty, textObject.DefaultTextStyle);
                    return textObject;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }
}
