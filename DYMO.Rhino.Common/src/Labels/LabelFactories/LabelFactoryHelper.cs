/*
 * Rescales the objects of a die-cut label to fit a new printable area, and works out media margins
 * from a consumable's paper info. AutoResizeUpdate reads the label's current printable size from
 * its custom or standard paper info and compares it with the new area. Only when they differ does
 * it scale each object's offset and size, clamp the result into the new area through
 * GetModifiedBounds, and rebuild the object collection from clones, with change events held off
 * meanwhile. GetCurrentMargin returns zero margins unless the paper info is continuous or die-cut,
 * and it hands die-cut paper to GetDieCutMargin.
 */
using System;
using System.Linq;
using DYMO.DLS.Runtime;
using System.Windows;

namespace DYMO.Rhino.Common.Labels.LabelFactories
{
   public static class LabelFactoryHelper
    {
        /// <summary>
        /// A nonzero yFactoradjust forces the vertical scale factor to 1, so only the horizontal
        /// axis is rescaled.
        /// </summary>
        public static void AutoResizeUpdate(DieCutLabel origLabel, Rect newPrintableArea, int yFactoradjust = 0)
        {
            double printableWidth, printableHeight;
            Point printingOrigin;

            //Determine current printable width and height
            if (origLabel.LabelInfo.IsCustomPaper)
            {
                printableWidth = origLabel.LabelInfo.CustomPaperInfo.PrintableSize.Width;
                printableHeight = origLabel.LabelInfo.CustomPaperInfo.PrintableSize.Height;
                printingOrigin = origLabel.LabelInfo.CustomPaperInfo.PrintableOrigin;
            }
            else
            {
                printableWidth = origLabel.LabelInfo.PaperInfo.PrintableSize.Width;
                printableHeight = origLabel.LabelInfo.PaperInfo.PrintableSize.Height;
                printingOrigin = origLabel.LabelInfo.PaperInfo.PrintableOrigin;
            }

            // Portrait swaps the area's sides, so newWidth always runs along the label's printable
            // height and newHeight along its printable width, as the comparisons below assume.
            var newWidth = (origLabel.PaperOrientation == DYMO.Common.PaperOrientation.Landscape) ? newPrintableArea.Width : newPrintableArea.Height;
            var newHeight = (origLabel.PaperOrientation == DYMO.Common.PaperOrientation.Landscape) ? newPrintableArea.Height : newPrintableArea.Width;

            var tempWidth = 0d;
            var tempHeight = 0d;

            // The guard is needed because Max would throw on an empty sequence. Without objects,
            // both extents stay 0, so the shrink checks below can never trigger.
            if (origLabel.ObjectInfos.Count() > 0)
            {
                tempWidth = (from obj in origLabel.ObjectInfoCollection.Cast<DieCutLabel.ObjectInfo>() select obj.Bounds.Right).Max();
                tempHeight = (from obj in origLabel.ObjectInfoCollection.Cast<DieCutLabel.ObjectInfo>() select obj.Bounds.Bottom).Max();
            }

            // A rescale happens if the length grows past the current printable height, shrinks
            // below the farthest object edge for the orientation, or the cross dimension changes
            // at all. Otherwise the label is left untouched.
            if (newWidth > printableHeight ||
                (origLabel.PaperOrientation == DYMO.Common.PaperOrientation.Landscape && newWidth < tempWidth) ||
                (origLabel.PaperOrientation == DYMO.Common.PaperOrientation.Portrait && newWidth < tempHeight) ||
                (newHeight != printableWidth))
            {
                origLabel.FireAllChangeEvents = false;

                var origObjectInfoCollection = new DieCutObjectInfoCollection();

                // Example: in landscape with printableHeight 200 and newWidth 300, widthFactor is
                // 1.5; portrait pairs the opposite sides.
                var widthFactor = origLabel.PaperOrientation == DYMO.Common.PaperOrientation.Landscape ?
                    newWidth / printableHeight : newHeight / printableWidth;

                var heightFactor = origLabel.PaperOrientation == DYMO.Common.PaperOrientation.Landscape ?
                    newHeight / printableWidth : newWidth / printableHeight;

                heightFactor = (yFactoradjust == 0) ? heightFactor : 1;

                foreach (var origObject in origLabel.ObjectInfos)
                {

                    Point test ;
                    // Offsets are measured from the printing origin, and in landscape the origin's
                    // X and Y are swapped to match the rotated axes.
                    if (origLabel.PaperOrientation == DYMO.Common.PaperOrientation.Landscape)
                    {
                        test = new Point(origObject.Bounds.X - printingOrigin.Y, origObject.Bounds.Y - printingOrigin.X);
                    }
                    else
                    {
                        test = new Point(origObject.Bounds.X - printingOrigin.X, origObject.Bounds.Y - printingOrigin.Y);
                    }

                    double xPercentage = test.X * widthFactor;
                    double yPercentage = test.Y * heightFactor;
                    double widthPercentage = origObject.Bounds.Width * widthFactor;
                    double heightPercentage = origObject.Bounds.Height * heightFactor;


                    // When the cross dimension is unchanged, the offset along it stays unscaled,
                    // while the object's size still uses the factor.
                    if ((origLabel.PaperOrientation == DYMO.Common.PaperOrientation.Landscape) && (printableWidth == newHeight))
                    {
                        yPercentage = test.Y;
                    }
                    else if ((origLabel.PaperOrientation == DYMO.Common.PaperOrientation.Portrait) && (printableHeight == newWidth))
                    {
                        xPercentage = test.X;
                    }

                    // The new position is the area origin plus the scaled offset: an offset of 20
                    // with factor 1.5 in an area at X 10 lands at X 40.
                    Rect modifiedBounds = new Rect(newPrintableArea.X + xPercentage, newPrintableArea.Y + yPercentage,
                        widthPercentage, heightPercentage);
                    modifiedBounds = GetModifiedBounds(modifiedBounds, newPrintableArea);
                    // Rebuilding into a separate collection lets the original be enumerated here
                    // and cleared afterwards.
                    var modifiedObject = new DieCutLabel.ObjectInfo(origObject.LabelObject.Clone() as LabelObject, modifiedBounds);
                    origObjectInfoCollection.Add(modifiedObject);
                }

                origLabel.ObjectInfoCollection.Clear();

                int c = 0;
                foreach (var ooInfo in origObjectInfoCollection)
                {
                    // FireAllChangeEvents is turned back on just before the last Add, so the final
                    // insertion runs with it enabled.
                    if (c == origObjectInfoCollection.Count - 1)
                    {
                        origLabel.FireAllChangeEvents = true;
                    }
                    origLabel.ObjectInfoCollection.Add(ooInfo);
                    c++;

                }

                // This also re-enables events when the collection was empty and the loop never
                // reached a last item.
                origLabel.FireAllChangeEvents = true;
            }
        }

        /// <summary>
        /// Fix the bounding rectangle so it fits wholly inside the printable area.
        /// </summary>
        /// <param name="bounds">Proposed bounds</param>
        /// <param name="printableArea">Printable area</param>
        /// <returns></returns>
        private static Rect GetModifiedBounds(Rect bounds, Rect printableArea)
        {
            // Bounds already inside the area come back unchanged.
            if (printableArea.Contains(bounds))
            {
                return bounds;
            }

            var result = bounds;

            // The right-edge check overrides the left-edge result, so an object wider than the
            // area ends up right-aligned. Example: with an area of 0–100, bounds at X -10 and
            // width 30 move to X 0.
            if (bounds.Left < printableArea.Left)
            {
                result = new Rect(printableArea.Left, bounds.Top, bounds.Width, bounds.Height);
            }

            if (bounds.Right > printableArea.Right)
            {
                result = new Rect(printableArea.Right - bounds.Width, bounds.Top, bounds.Width, bounds.Height);
            }

            // The vertical fixes reuse result.Left, so the horizontal correction made above is
            // kept.
            if (bounds.Top < printableArea.Top)
            {
                result = new Rect(result.Left, printableArea.Top, bounds.Width, bounds.Height);
            }

            if (bounds.Bottom > printableArea.Bottom)
            {
                result = new Rect(result.Left, printableArea.Bottom - bounds.Height, bounds.Width, bounds.Height);
            }

            return result;
        }

        /// <summary>
        /// Gets the current media margin/padding settings of the given cassette/SKU
        /// </summary>
        /// <param name="CurrentSKU">Cassette/SKU</param>
        /// <returns>Margin</returns>
        public static DYMO.DLS.Runtime.Thickness GetCurrentMargin(DYMO.DLS.Runtime.IConsumable CurrentSKU)
        {
            // A null SKU, or paper info that is neither continuous nor die-cut, yields zero on all
            // sides.
            var result = new DYMO.DLS.Runtime.Thickness(0);

            if (CurrentSKU != null)
            {
                var pi = CurrentSKU.InternalPaperInfo;
                var ppi = pi as ContinuousPaperInfo;
                if (ppi != null) 
                {
                    // Top and bottom margins are each half of the unprinted width, rounded to 2
                    // decimals: width 12 with printable width 9 gives 1.5.
                    var tb = System.Math.Round((ppi.Width - ppi.PrintableWidth) / 2, 2);
                    // The leader and trailer take the first and third slots, the slots that
                    // VariableLengthLabelFactory reads as Left and Right.
                    result = new DYMO.DLS.Runtime.Thickness(ppi.Leader, tb, ppi.Trailer, tb);
                }
                else if (pi is DieCutPaperInfo)
                {
                    result = GetDieCutMargin(pi as DieCutPaperInfo);
                }
            }

            return result;
        }

        /// <summary>
        /// Die-cut margins mirror the printable origin on opposite sides. Kept apart so that the
        /// margin of a continuous cassette needs no WPF type (Point).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static DYMO.DLS.Runtime.Thickness GetDieCutMargin(DieCutPaperInfo dcpr)
        {
            return new DYMO.DLS.Runtime.Thickness(dcpr.PrintableOrigin.X , dcpr.PrintableOrigin.Y ,
                dcpr.PrintableOrigin.X, dcpr.PrintableOrigin.Y);
        }
    }
}
