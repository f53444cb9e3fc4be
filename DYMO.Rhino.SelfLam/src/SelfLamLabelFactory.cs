/*
 * Refreshes a die-cut label from this factory's current paper and SKU. When auto-resize is off,
 * Update only replaces the label info. When it is on and the label has paper info, objects are
 * rescaled from the label's printable area into the factory's printable area whenever the sizes
 * differ or the content no longer fits. After that the factory's label and paper info are
 * assigned, and each text object is recoloured to the current SKU's foreground colour.
 */
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using System.Linq;
using System.Windows;

namespace DYMO.Rhino.SelfLam
{
    public class SelfLamLabelFactory : Common.Labels.FixedLengthLabelFactory
    {
        public SelfLamLabelFactory() : base()
        {
            this.OrientationMethod = EOrientationMethod.RotatedPrinterOutput;
        }

        public override void Update(DLS.Runtime.Label label)
        {
            // With auto-resize off, object positions are left untouched. The as-cast gives null if
            // the factory's LabelInfo is not a DieCutLabelInfo.
            if (!this.EditorState.IsAutoResize)
            {
                ((DieCutLabel)label).LabelInfo = this.LabelInfo as DieCutLabelInfo;
            }
            else
            {
                DieCutLabel dieCutLabel = (DieCutLabel)label;
                // If the label has no paper info, the auto-resize branch changes nothing, not even
                // LabelInfo.
                if (dieCutLabel.LabelInfo.PaperInfo != null)
                {
                    double labelW = dieCutLabel.LabelInfo.PaperInfo.PrintableSize.Width;
                    double labelH = dieCutLabel.LabelInfo.PaperInfo.PrintableSize.Height;
                    Point labelOrigin = dieCutLabel.LabelInfo.PaperInfo.PrintableOrigin;

                    double sheetH = this.PrintableArea.Height;
                    double sheetW = this.PrintableArea.Width;

                    double contentW = 0;
                    double contentH = 0;

                    // With no objects, both content extents stay 0, so only the size comparisons
                    // can trigger a rescale.
                    if (dieCutLabel.ObjectInfos.Any())
                    {
                        contentW = dieCutLabel.ObjectInfoCollection.Cast<DieCutLabel.ObjectInfo>().Select(obj => obj.Bounds.Right).Max();
                        contentH = dieCutLabel.ObjectInfoCollection.Cast<DieCutLabel.ObjectInfo>().Select(obj => obj.Bounds.Bottom).Max();
                    }
                    // Rescaling runs when the sheet is taller than the label, when the widths
                    // differ, or when content overflows the sheet height. The overflow is measured
                    // on content width in portrait and on content height in landscape.
                    if ((sheetH > labelH) || (dieCutLabel.PaperOrientation == PaperOrientation.Portrait && sheetH < contentW) || (dieCutLabel.PaperOrientation == PaperOrientation.Landscape && sheetH < contentH)  || (sheetW != labelW))
                    {
                        // Change events are muted while the collection is rebuilt, then switched
                        // back on just before the last Add, so listeners see one notification for
                        // the finished layout.
                        dieCutLabel.FireAllChangeEvents = false; 
                        DieCutObjectInfoCollection reverseObjects = new DieCutObjectInfoCollection();

                        // In portrait the axes are swapped, so the horizontal factor comes from
                        // the heights. Example in landscape: a label 200 by 100 on a sheet 300 by
                        // 100 gives hScale 1.5 and vScale 1.
                        double hScale = (dieCutLabel.PaperOrientation == PaperOrientation.Portrait) ? sheetH / labelH : sheetW / labelW;
                        double vScale = (dieCutLabel.PaperOrientation == PaperOrientation.Portrait) ? sheetW / labelW : sheetH / labelH;

                        foreach (DieCutLabel.ObjectInfo objInfo in dieCutLabel.ObjectInfos)
                        {
                            // Positions are taken relative to the old printable origin before
                            // scaling, then re-anchored at PrintableArea. In the example above, an
                            // object 20 units right of the origin and 40 wide ends up at
                            // PrintableArea.X + 30 with a width of 60.
                            Point newLabelOrigin = new Point(objInfo.Bounds.X - labelOrigin.X, objInfo.Bounds.Y - labelOrigin.Y);

                            double newSheetX = newLabelOrigin.X * hScale;
                            double newSheetY = newLabelOrigin.Y * vScale;
                            double newSheetW = objInfo.Bounds.Width * hScale;
                            double newSheetH = objInfo.Bounds.Height * vScale;

                            // Each label object is cloned, so the new entries do not share objects
                            // with the entries cleared below.
                            DieCutLabel.ObjectInfo newObjInfo = new DieCutLabel.ObjectInfo(objInfo.LabelObject.Clone() as LabelObject, new Rect(PrintableArea.X + newSheetX, PrintableArea.Y + newSheetY, newSheetW, newSheetH));
                            reverseObjects.Add(newObjInfo);
                        }

                        dieCutLabel.ObjectInfoCollection.Clear(); //Must clear manually here since we're not resizing.

                        int index = 0;
                        foreach (DieCutLabel.ObjectInfo objInfo in reverseObjects)
                        {
                            if (index == reverseObjects.Count - 1)
                                dieCutLabel.FireAllChangeEvents = true; //make sure we fire on the last one

                            dieCutLabel.ObjectInfoCollection.Add(objInfo);

                            index++;
                        }
                        // This also re-enables events when the collection was empty and the loop
                        // never ran.
                        dieCutLabel.FireAllChangeEvents = true; ;
                    }

                    //set viewmodel label  info properties
                    dieCutLabel.LabelInfo = (DieCutLabelInfo)this.LabelInfo;
                    dieCutLabel.LabelInfo.PaperInfo = this.PaperInfo as DieCutPaperInfo;
                    foreach (LabelObject obj in label.LabelObjects)
                    {
                        TextObject labelObj = obj as TextObject;
                        if (labelObj != null)
                        {
                            // The override keeps each text object's own font and replaces only the
                            // colour.
                            labelObj.DefaultTextStyleOverride = new TextStyle(labelObj.DefaultTextStyle.FontInfo, this.CurrentSKU.Colors.ForegroundColor);
                        }
                    }
                }
            }

        }
    }
}
