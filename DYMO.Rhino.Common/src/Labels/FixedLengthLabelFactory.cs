using System.Linq;
using System.Windows;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels.LabelFactories;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.Common.Labels
{
    /// <summary>
    /// Builds labels on die-cut cassettes: the label has the size and printable area of the
    /// cassette's die-cut paper, and starts with one text object over the printable area.
    /// </summary>
    public class FixedLengthLabelFactory : BaseLabelFactory<ObjectLayoutEditorState>
    {
        public FixedLengthLabelFactory()
        {
        }

        /// <summary>
        /// The die-cut paper of the cassette.
        /// </summary>
        protected override IPaperInfo PaperInfo
        {
            get { return CurrentSKU.InternalPaperInfo; }
        }

        /// <summary>
        /// A label of the cassette's paper (not a custom one) with the cassette's outline.
        /// </summary>
        protected override LabelInfo LabelInfo
        {
            get
            {
                var paper = PaperInfo as DieCutPaperInfo;
                LabelInfo skuInfo = CurrentSKU.LabelInfo;
                return new DieCutLabelInfo(CurrentSKU.LabelID, paper == null ? null : paper.Name,
                    skuInfo == null ? null : skuInfo.DrawCommands)
                {
                    PaperInfo = paper
                };
            }
        }

        public override Rect PrintableArea
        {
            get
            {
                PaperOrientation orientation = OrientationMethod == EOrientationMethod.RotatedPrinterOutput
                    ? PaperOrientation.Portrait
                    : Orientation;
                return ((DieCutPaperInfo)PaperInfo).GetPrintableArea(orientation);
            }
        }

        public override Label Create()
        {
            var label = new DieCutLabel(Orientation, (DieCutLabelInfo)LabelInfo, new DieCutObjectInfoCollection());
            AddDefaultObjects(label);
            return label;
        }

        /// <summary>
        /// Puts the label on the current cassette's paper. With auto-resize the objects are first
        /// scaled into the new printable area; text takes the cassette's text colour.
        /// </summary>
        public override void Update(Label label)
        {
            var dieCutLabel = (DieCutLabel)label;
            if (EditorState.IsAutoResize && dieCutLabel.LabelInfo != null && dieCutLabel.LabelInfo.PaperInfo != null)
            {
                LabelFactoryHelper.AutoResizeUpdate(dieCutLabel, PrintableArea);
            }
            dieCutLabel.LabelInfo = (DieCutLabelInfo)LabelInfo;
            foreach (TextObject textObject in label.LabelObjects.OfType<TextObject>())
            {
                textObject.DefaultTextStyleOverride = new TextStyle(textObject.DefaultTextStyle.FontInfo, ForegroundColor);
            }
        }

        protected override void AddDefaultObjects(Label label)
        {
            var textObject = (TextObject)LabelObjectHelpers.CreateLabelObject(ToolboxItemType.Text);
            textObject.UseFullFontHeight = false;
            textObject.DefaultTextStyleOverride = new TextStyle(
                LabelEditFrameMediator.Instance.DefaultTextFormattingModel.fontInfor, ForegroundColor);
            textObject.ForegroundColor = ForegroundColor;
            var background = CurrentSKU.Colors.BackgroundColor;
            background.A = 0;
            textObject.BackgroundColor = background;
            textObject.VerticalAlignment = TextVerticalAlignment.Center;
            textObject.HorizontalAlignment = DYMO.DLS.Runtime.TextAlignment.Left;
            textObject.FitMode = TextFitMode.ShrinkToFit;
            ((DieCutLabel)label).ObjectInfos.Add(new DieCutLabel.ObjectInfo(textObject, PrintableArea));
        }
    }
}
