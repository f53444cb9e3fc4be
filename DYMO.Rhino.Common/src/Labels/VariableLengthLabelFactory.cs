/*
 * Base for continuous-tape label factories that describe a label of chosen length as die-cut
 * paper, so variable-length tape can be edited like a fixed page. Margins come from an
 * ICurrentMarginSource, ServiceMarginSource by default. Printable width and offset come from the
 * SKU's continuous paper info, and the length comes from the abstract LabelLength in twips,
 * converted to DIPs. PaperInfo, LabelInfo and PrintableArea are rebuilt from these values on every
 * read, so they follow the current SKU. Create builds a label and asks the subclass for default
 * objects, and Update swaps in fresh label info and recolors text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.WPFCommon.Controls;


namespace DYMO.Rhino.Common.Labels
{
    public abstract class VariableLengthLabelFactory<T> : BaseLabelFactory<T> where T:EditorState
    {     
        /// <summary>
        /// Instance to discover current margin information of our current SKU.
        /// </summary>
        ICurrentMarginSource _marginStrategy = new ServiceMarginSource();

        public VariableLengthLabelFactory()
        {
        }
        
        /// <summary>
        /// Leader and Trailer map to the margin's Left and Right, and TopMargin and BottomMargin to
        /// Top and Bottom.
        /// </summary>
        protected double Leader
        {
            get
            {
                return SourceMarginStrategy.CurrentMargin.Left;
            }
        }

        protected double TopMargin
        {
            get
            {
                return SourceMarginStrategy.CurrentMargin.Top;
            }
        }

        protected double BottomMargin
        {
            get
            {
                return SourceMarginStrategy.CurrentMargin.Bottom;
            }
        }

        protected double Trailer
        {
            get
            {
                return SourceMarginStrategy.CurrentMargin.Right;
            }
        }

        /// <summary>
        /// Replaceable, so a subclass can supply margins from somewhere other than the service
        /// lookup.
        /// </summary>
        protected ICurrentMarginSource SourceMarginStrategy
        {
            get
            {
                return _marginStrategy;
            }
            set
            {
                _marginStrategy = value;
            }
        }

        protected ContinuousPaperInfo ContinuousPaperInfo
        {
            get
            {
                // Returns null for non-continuous paper. PrintableWidth and Offset dereference the
                // result, so they require a continuous SKU.
                if (CurrentSKU.InternalPaperInfo as ContinuousPaperInfo != null)
                {
                    return (CurrentSKU.InternalPaperInfo as ContinuousPaperInfo);
                }
                return null;
            }
        }
    
        protected virtual double PrintableLength
        {
            get
            {
                // Converts twips (1/1440 inch) to DIPs (1/96 inch), so 1440 twips become 96.
                return LengthConverters.TwipsToDips(LabelLength);
            }
        }

        protected virtual double PrintableWidth
        {
            get
            {
                return ContinuousPaperInfo.PrintableWidth;
            }
        }

        protected virtual  Size PrintableSize
        {
            get
            {
                // Width is the dimension across the tape and Height the length along it.
                return new Size(PrintableWidth, PrintableLength);
            }
        }

        protected virtual Size LabelSize
        {
            get
            {
                double length = LengthConverters.TwipsToDips(LabelLength);
                double width = LengthConverters.TwipsToDips(CurrentSKU.TapeWidth);
                return new Size(width, length);
            }
        }

        protected virtual Point PrintOrigin
        {
            get
            {
                // X carries the top margin, and the position along the length starts at 0, while
                // the leader appears only in the drawn outline.
                return new Point(TopMargin, 0);
            }
        }

        protected virtual double Offset
        {
            get
            {
                return ContinuousPaperInfo.Offset;
            }
        }

        protected abstract double LabelLength
        {
            get;
        }
        protected abstract double LabelLengthWithMargins
        { 
            get;
        }
        protected virtual List<IDrawCommand> DrawCommands
        {
            get
            {
                double blackRoundedRectangleCornerRadius = 0.0;
                double whiteRoundedRectangleCornerRadius = 0;
                // The outline starts at minus the leader, converted from DIPs to twips, so it
                // extends ahead of the printable start, and it spans the full margin-inclusive
                // length.
                return new List<IDrawCommand>()
                {
                    new RoundRectangleDrawCommand(0, -LengthConverters.DipsToTwips(Leader), CurrentSKU.Dimensions.Width, LabelLengthWithMargins, 
                        blackRoundedRectangleCornerRadius, whiteRoundedRectangleCornerRadius)
                };
            }
        }

        /// <summary>
        /// Gets the PaperInfo for this variable length label. 
        /// Die Cut paper info is used to describe the printing 
        /// portion of the Page.
        /// </summary>
        protected override IPaperInfo PaperInfo
        {
            get
            {
                // Uses the continuous label info's paper name when there is one, otherwise the
                // SKU's display name.
                string paperName = CurrentSKU.DisplayName;
                if (CurrentSKU.LabelInfo is ContinuousLabelInfo)
                {
                    paperName = (CurrentSKU.LabelInfo as ContinuousLabelInfo).PaperName;
                }

                return new DieCutPaperInfo(paperName, this.LabelSize, 
                    this.PrintableSize, this.PrintOrigin, this.Offset, false);
               
            }
        }

        /// <summary>
        /// Gets the die cut LabelInfo built from the current paper info and draw commands.
        /// </summary>
        protected override LabelInfo LabelInfo
        {
            get 
            {
                // PaperInfo is read twice here, so the constructor argument and the property set
                // afterwards are separate instances built from the same values.
                return new DieCutLabelInfo(CurrentSKU.LabelID, (DieCutPaperInfo)PaperInfo, DrawCommands) { PaperInfo = (DieCutPaperInfo)PaperInfo };
            }
        }

        public override Rect PrintableArea
        {
            get
            {
                // The area depends on Orientation as well as on the paper built from the current
                // SKU.
                return ((DieCutPaperInfo)PaperInfo).GetPrintableArea(Orientation);
            }
        }

        public override Label Create()
        {
            // The label starts with an empty object collection, and the subclass's
            // AddDefaultObjects fills it.
            DieCutLabel label = new DieCutLabel(Orientation, LabelInfo as DieCutLabelInfo, new DieCutObjectInfoCollection());
            AddDefaultObjects(label);
            return label;
        }

        public override void Update(Label label)
        {
            (label as DieCutLabel).LabelInfo = LabelInfo as DieCutLabelInfo;
            // Text objects keep their font but switch to the current SKU's foreground color.
            foreach (LabelObject lObject in label.LabelObjects)
            {
                if (lObject is TextObject)
                {
                    (lObject as TextObject).DefaultTextStyleOverride = new TextStyle(
                        (lObject as TextObject).DefaultTextStyle.FontInfo, CurrentSKU.Colors.ForegroundColor);
                }
            }
        }
    }
}
