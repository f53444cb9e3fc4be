// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): state behind the text formatting bar.
using DYMO.DLS.Runtime;

namespace DYMO.WPFCommon.Controls.FormattingBarControls
{
    /// <summary>
    /// Font and options the formatting bar edits.
    /// </summary>
    public class TextFormattingModel
    {
        private FontInfo _fontInfo;

        /// <summary>Font applied to new text; 10 pt Arial until set.</summary>
        public FontInfo fontInfor
        {
            get { return _fontInfo ?? (_fontInfo = new FontInfo("Arial", 10, FontInfo.Style.Normal)); }
            set { _fontInfo = value; }
        }

        /// <summary>When true the bar offers no font family or size change.</summary>
        public bool DisableFontChange { get; set; }
    }
}
