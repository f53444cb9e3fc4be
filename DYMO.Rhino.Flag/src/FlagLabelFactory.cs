/*
 * Builds and refreshes the default flag label. The label is two flags joined by a cable-wrap gap,
 * with a dash-dot center line in the middle and a linked copy of the first default object shifted
 * one flag-plus-gap to the left. Every length comes from the FlagEditorState held as EditorState.
 * PrintableArea narrows the base area to a single flag, and AddDefaultObjects uses it to place the
 * copy. Update rescales objects when the printable size or the gap changes, and keeps the gap in
 * _previousCenterGap between calls.
 */
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DYMO.Rhino.Flag
{
	/// <summary>
	/// The object responsible of generating the default label for the flag label type,
	/// it generates a default objectlayout label, adds a center line
	/// and a mirrored copy of the default object.
	/// </summary>
	public class FlagLabelFactory : ObjectLayoutLabelFactory
	{
        /// <summary>
        /// Holds the gap seen at the last AddDefaultObjects or Update call. A value of 0 means not
        /// yet known, and Update then takes the current gap.
        /// </summary>
        private double _previousCenterGap = 0;

        protected FlagEditorState FlagEditorState
        {
            get
            {
                // This is null when the editor state is of another type, and the members below
                // then throw.
                return this.EditorState as FlagEditorState;
            }
        }

        protected double LeftFlagLengthDIPS
        {
            get
            {
                return this.FlagEditorState.LeftFlagLengthDIPS;
            }
        }

        protected double CableCircumferenceDIPS
        {
            get
            {
                return this.FlagEditorState.CableCircumferenceDIPS;
            }
        }

        protected double NoMarginsFlagLengthDIPS
        {
            get
            {
                return this.FlagEditorState.NoMarginsFlagLengthDIPS;
            }
        }

        public override Rect PrintableArea
        {
            get
            {
                Rect rect = base.PrintableArea;

                double flagLengthDIPS = this.FlagEditorState.NoMarginsFlagLengthDIPS;
                // A negative flag length (leader plus trailer longer than the flag) is clamped to
                // 0 here.
                if (flagLengthDIPS < 0)
                    flagLengthDIPS = 0;

                // Example: a flag length of 100 and a gap of 50 give X 150 and width 100, the flag
                // beyond the gap.
                rect.X = flagLengthDIPS + this.FlagEditorState.CenterCableGapLengthDIPS;
                rect.Width = flagLengthDIPS;
                
                return rect;
            }
        }

		protected override void AddDefaultObjects(Label label)
		{
			base.AddDefaultObjects(label);

            _previousCenterGap = 0;

            DieCutLabel dcLabel = label as DieCutLabel;
            // The label must be a DieCutLabel. The first object added by the base is taken before
            // the center line is inserted, and that object is the one mirrored; First throws if
            // the base added none.
            DieCutLabel.ObjectInfo objInfo = dcLabel.ObjectInfos.First();

            // Add center line
            ShapeObject centerLine = new ShapeObject(
                "CenterLine",
                System.Windows.Media.Colors.Transparent,
                this.CurrentSKU.Colors.ForegroundColor,
                ShapeType.Line)
            {
                DashPenPattern = ShapeStrokeDashPattern.DashDot
            };

            // The line is 2 DIPs wide and spans the printable height. Its X is the flag length
            // minus the leader plus half the circumference, which is the middle of the cable wrap.
            Rect centerLineRect = new Rect()
            {
                Y = this.PrintableArea.Y,
                Height = this.PrintableArea.Height,
                Width = 2,
                X = this.LeftFlagLengthDIPS + this.CableCircumferenceDIPS / 2.0
            };

            // Inserting at index 0 places the center line ahead of every other object.
            dcLabel.ObjectInfos.Insert(0, new DieCutLabel.ObjectInfo(centerLine, centerLineRect));

            // Add mirrored object
            FlagObjectCopiers.CreateMirroredObject(
                dcLabel,
                objInfo,
                this.FlagEditorState,
                this.PrintableArea);

            _previousCenterGap = this.FlagEditorState.CenterCableGapLengthDIPS;
        }

        public override void Update(Label label)
        {
            DieCutLabel dcl = label as DieCutLabel;

            if (_previousCenterGap == 0)
            {
                _previousCenterGap = this.FlagEditorState.CenterCableGapLengthDIPS;
            }

            // Both heights are taken net of the gap: the new one with the current gap, the
            // existing one with the gap remembered from last time. If either is negative, objects
            // are not rescaled and the remembered gap is cleared, so the per-row value below uses
            // the full existing height.
            var printHeight = this.PrintableSize.Height - this.FlagEditorState.CenterCableGapLengthDIPS;
            var existingHeight = dcl.LabelInfo.CustomPaperInfo.PrintableSize.Height - _previousCenterGap;
            var rescaleAllowed = (printHeight >= 0) && (existingHeight >= 0);
            if (!rescaleAllowed)
            {
                _previousCenterGap = 0;
            }
            
            // Resize
            var existingWidth = dcl.LabelInfo.CustomPaperInfo.PrintableSize.Width;
            // Each side gets half of the height left after the gap. Example: a height of 500 with
            // a gap of 100 gives 200 per row.
            var existingHeightPerRow = (dcl.LabelInfo.CustomPaperInfo.PrintableSize.Height - _previousCenterGap) / 2;
            var existingOrigin = dcl.LabelInfo.CustomPaperInfo.PrintableOrigin;
            var newHeightPerRow = printHeight / 2;
            var newWidth = this.PrintableSize.Width;

            double maxX = 0;
            double maxY = 0;
            if (dcl.ObjectInfos.Any())
            {
                maxX = dcl.ObjectInfoCollection.Cast<DieCutLabel.ObjectInfo>().Select(obj => obj.Bounds.Right).Max();
                maxY = dcl.ObjectInfoCollection.Cast<DieCutLabel.ObjectInfo>().Select(obj => obj.Bounds.Bottom).Max();
            }

            // Rescaling happens when the rows grow, when the objects reach past the new row height
            // in X, or when the width changes.
            if (rescaleAllowed && ((newHeightPerRow > existingHeightPerRow) || (newHeightPerRow < maxX) || (newWidth != existingWidth)))
            {
                dcl.FireAllChangeEvents = false;

                DieCutObjectInfoCollection modifiedObjectInfo = new DieCutObjectInfoCollection();

                // Example: an existing row of 200 and a new row of 300 give a ratio of 1.5, so an
                // object at offset 40 and 20 wide moves to 60 and becomes 30 wide.
                var heightRatio = newHeightPerRow / existingHeightPerRow;
                var widthRatio = newWidth / existingWidth;

                foreach (var objInfo in dcl.ObjectInfos)
                {
                    // The axes are crossed. Object X is measured from the origin's Y and scaled by
                    // the height ratio, and object Y is measured from the origin's X and scaled by
                    // the width ratio.
                    var objLocation = new Point(objInfo.Bounds.X - existingOrigin.Y, objInfo.Bounds.Y - existingOrigin.X);
                    var objNewX = objLocation.X * heightRatio;
                    var objNewY = objLocation.Y * widthRatio;
                    var objNewWidth = objInfo.Bounds.Width * heightRatio;
                    var objNewHeight = objInfo.Bounds.Height * widthRatio;

                    var newObjInfo = new DieCutLabel.ObjectInfo(objInfo.LabelObject.Clone() as LabelObject, 
                                                                new Rect(this.PrintOrigin.Y + objNewX, this.PrintOrigin.X + objNewY, objNewWidth, objNewHeight));

                    modifiedObjectInfo.Add(newObjInfo);
                }

                // Replacements are built in a separate collection and swapped in only after the
                // loop, so the collection being enumerated is not changed during it.
                dcl.ObjectInfoCollection.Clear();

                foreach (var newObjInfo in modifiedObjectInfo)
                {
                    dcl.ObjectInfoCollection.Add(newObjInfo);
                }

                dcl.FireAllChangeEvents = true;
            }

            // Update the label info
            (label as DieCutLabel).LabelInfo = this.LabelInfo as DieCutLabelInfo;

            // Update colors
            foreach (LabelObject obj in label.LabelObjects)
            {
                // Only R, G and B are compared. An outline that matches neither the SKU foreground
                // nor the background is reset to the foreground.
                if (!((obj.OutlineColor.R == this.CurrentSKU.Colors.ForegroundColor.R) &&
                       (obj.OutlineColor.G == this.CurrentSKU.Colors.ForegroundColor.G) &&
                       (obj.OutlineColor.B == this.CurrentSKU.Colors.ForegroundColor.B)))
                {
                    if(!((obj.OutlineColor.R == this.CurrentSKU.Colors.BackgroundColor.R) &&
                       (obj.OutlineColor.G == this.CurrentSKU.Colors.BackgroundColor.G) &&
                       (obj.OutlineColor.B == this.CurrentSKU.Colors.BackgroundColor.B)))
                        obj.OutlineColor = this.CurrentSKU.Colors.ForegroundColor;
                }

                // Text keeps its font but is given the foreground color.
                if (obj is TextObject)
                {
                    (obj as TextObject).DefaultTextStyleOverride = new DYMO.DLS.Runtime.TextStyle(
                        (obj as TextObject).DefaultTextStyle.FontInfo, this.CurrentSKU.Colors.ForegroundColor);
                }
            }

            // The gap is remembered so the next Update can compare against it.
            _previousCenterGap = this.FlagEditorState.CenterCableGapLengthDIPS;
        }
    }
}
