// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): shared access to the active label edit frame.
using DYMO.WPFCommon.Controls.FormattingBarControls;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Process-wide link between the editor view models and the label edit frame on screen.
    /// </summary>
    public class LabelEditFrameMediator
    {
        private static readonly LabelEditFrameMediator _instance = new LabelEditFrameMediator();

        private LabelEditFrameMediator()
        {
            DefaultTextFormattingModel = new TextFormattingModel();
        }

        public static LabelEditFrameMediator Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The frame currently shown; null while no editor is open.
        /// </summary>
        public LabelEditFrame LabelEditFrame { get; set; }

        /// <summary>
        /// Formatting used for text objects the editor creates.
        /// </summary>
        public TextFormattingModel DefaultTextFormattingModel { get; set; }

        /// <summary>
        /// Closes the overflow popups of text objects; the frame draws none here, so there is
        /// nothing to close.
        /// </summary>
        public void CloseAllOverflows()
        {
        }
    }
}
