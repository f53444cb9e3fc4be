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

        private double? _objectFontSize;

        /// <summary>
        /// Size in DIPs of the text of the object the bar shows (auto-fit may have changed it); the
        /// font's own size until the bar reports one.
        /// </summary>
        public double ObjectFontSize
        {
            get { return _objectFontSize ?? DYMO.DLS.Runtime.Utils.PointsToDip(fontInfor.Size); }
            set { _objectFontSize = value; }
        }
    }
}
