using System.Linq;
using System.Windows;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.DLS.Runtime.CellLayoutManager;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels.LabelFactories;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.HelperClasses;
using CellOrientation = DYMO.DLS.Runtime.CellLayoutManager.Orientation;

namespace DYMO.Rhino.Common.Labels
{
    /// <summary>
    /// Base of the factories of continuous labels whose length follows their content: the
    /// objects sit in cells of automatic length on the cassette's tape. Landscape unless a
    /// subclass chooses otherwise.
    /// </summary>
    public abstract class AutoLengthLabelFactory<T> : BaseLabelFactory<T> where T : AutoLayoutEditorState
    {
        private ContinuousLabelInfo _labelInfo;
        private IConsumable _labelInfoSKU;

        protected AutoLengthLabelFactory()
        {
            OrientationMethod = EOrientationMethod.Landscape;
        }

        protected virtual double FontSize
        {
            get { return EditorState.FontSize; }
        }

        protected virtual FontInfo.Style FontStyle
        {
            get { return EditorState.FontStyle; }
        }

        /// <summary>
        /// The cassette's tape.
        /// </summary>
        protected override IPaperInfo PaperInfo
        {
            get { return CurrentSKU.InternalPaperInfo; }
        }

        /// <summary>
        /// The same instance until the cassette changes, so settings made on it (such as
        /// SymetricLabel) reach the next label created or updated.
        /// </summary>
        protected override LabelInfo LabelInfo
        {
            get
            {
                if (_labelInfo == null || !ReferenceEquals(_labelInfoSKU, CurrentSKU))
                {
                    var paper = PaperInfo as ContinuousPaperInfo;
                    var skuInfo = CurrentSKU.LabelInfo as ContinuousLabelInfo;
                    _labelInfo = new ContinuousLabelInfo(CurrentSKU.LabelID, paper == null ? null : paper.Name,
                        skuInfo == null ? ECassettePlatform.Rhinoceros : skuInfo.Platform)
                    {
                        CustomPaperInfo = paper
                    };
                    _labelInfoSKU = CurrentSKU;
                }
                return _labelInfo;
            }
        }

        /// <summary>
        /// The printable band of the tape from the start of the label; its length is open, so it
        /// has none.
        /// </summary>
        public override Rect PrintableArea
        {
            get
            {
                var paper = PaperInfo as ContinuousPaperInfo;
                double width = paper == null ? 0 : paper.PrintableWidth;
                double top = LabelFactoryHelper.GetCurrentMargin(CurrentSKU).Top;
                return Orientation == PaperOrientation.Landscape
                    ? new Rect(0, top, 0, width)
                    : new Rect(top, 0, width, 0);
            }
        }

        /// <summary>
        /// Text in the label font at the factory's size and style, in the cassette's text colour.
        /// </summary>
        protected StyledText StyledText(string text)
        {
            return new StyledText(text, new TextStyle(new FontInfo(RhinoFonts.LabelFontName, FontSize, FontStyle), ForegroundColor), null);
        }

        public override Label Create()
        {
            var label = new ContinuousLabel(Orientation, (ContinuousLabelInfo)LabelInfo, LabelLengthMode.Auto, 0);
            label.IsOutlined = EditorState.OutlineLabel;
            AddDefaultObjects(label);
            return label;
        }

        /// <summary>
        /// Puts the label on the current tape, in the current orientation and outline, with the
        /// cassette's text colour.
        /// </summary>
        public override void Update(Label label)
        {
            var continuousLabel = (ContinuousLabel)label;
            continuousLabel.LabelInfo = (ContinuousLabelInfo)LabelInfo;
            continuousLabel.PaperOrientation = Orientation;
            continuousLabel.IsOutlined = EditorState.OutlineLabel;
            foreach (TextObject textObject in label.LabelObjects.OfType<TextObject>())
            {
                textObject.ForegroundColor = ForegroundColor;
            }
        }

        /// <summary>
        /// One empty text object in a cell of automatic length.
        /// </summary>
        protected override void AddDefaultObjects(Label label)
        {
            var textObject = (TextObject)LabelObjectHelpers.CreateLabelObject(ToolboxItemType.TextObject);
            textObject.ForegroundColor = ForegroundColor;
            textObject.StyledText = StyledText(string.Empty);
            textObject.FitMode = TextFitMode.ShrinkToFit;
            textObject.UseFullFontHeight = false;
            var background = CurrentSKU.Colors.BackgroundColor;
            background.A = 0;
            textObject.BackgroundColor = background;

            var rootCell = ((ContinuousLabel)label).RootCell;
            rootCell.SubcellsOrientation = CellOrientation.Horizontal;
            rootCell.Subcells.Add(new Cell(CellOrientation.Horizontal, LengthMode.Automatic, 0, textObject));
        }
    }
}
