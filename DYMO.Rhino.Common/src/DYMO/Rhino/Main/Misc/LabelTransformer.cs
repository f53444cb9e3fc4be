using DYMO.Common;
using DYMO.DLS.Runtime;
using System.Collections.Generic;
using System.Windows;

namespace DYMO.Rhino.Main.Misc
{
    public static class LabelTransformer
    {
        /// <summary>
        /// Creates a label with a special paper info to allow for a custom height.
        /// </summary>
        private static DieCutLabel CreateContLabel(IConsumable consumable, double height, PaperOrientation orientation)
        {
            // Throws NullReferenceException unless the consumable's paper info is a
            // ContinuousPaperInfo. The width is kept in twips because the outline below is drawn
            // in twips.
            double width = LengthConverters.DipsToTwips((consumable.InternalPaperInfo as ContinuousPaperInfo).Width);
            double leader = (consumable.InternalPaperInfo as ContinuousPaperInfo).Leader;
            double trailer = (consumable.InternalPaperInfo as ContinuousPaperInfo).Trailer;

            var drawCommands = new List<IDrawCommand>();
            // The outline starts one leader above the label's origin and covers leader, height and
            // trailer, all converted from dips to twips. The corners are square.
            drawCommands.Add(new RoundRectangleDrawCommand(0, LengthConverters.DipsToTwips(-leader), width, LengthConverters.DipsToTwips(height + leader + trailer), 0, 0));

            // Centres the printable strip across the tape: half of the unprintable width goes on
            // each side.
            double innerLeftMargin = ((consumable.InternalPaperInfo as ContinuousPaperInfo).Width - (consumable.InternalPaperInfo as ContinuousPaperInfo).PrintableWidth) / 2;
            Size printableSize = new Size((consumable.InternalPaperInfo as ContinuousPaperInfo).PrintableWidth, height);

            // The paper info is in dips, so the twip width is converted back. Its printable height
            // equals the full height, with origin Y at 0.
            DieCutPaperInfo paperInfo = new DieCutPaperInfo("VariableLengthLabel",
                new Size(LengthConverters.TwipsToDips(width), height),
                printableSize,
                new Point(innerLeftMargin, 0),
                (consumable.InternalPaperInfo as ContinuousPaperInfo).Offset,
                false);

            var labelInfo = new DieCutLabelInfo(consumable.DisplayName, paperInfo, drawCommands);

            return new DieCutLabel(orientation, labelInfo, new DieCutObjectInfoCollection(), null, false);
        }

        /// <summary>
        /// Creates an empty label shaped like the given consumable.
        /// </summary>
        private static DieCutLabel CreateDieCutLabel(IConsumable consumable, PaperOrientation orientation)
        {
            var drawCommands = new List<IDrawCommand>();
            // Die-cut outline with rounded corners of 85 in each direction, sized from the
            // consumable's dimensions.
            drawCommands.Add(new RoundRectangleDrawCommand(0, 0, consumable.Dimensions.Width, consumable.Dimensions.Height, 85, 85));

            var labelInfo = new DieCutLabelInfo("", consumable.InternalPaperInfo.Name, drawCommands);

            // No object collection is passed, so transformed objects are added to the new label
            // afterwards.
            return new DieCutLabel(orientation, labelInfo, null, null, false);
        }

        public static DieCutLabel TransformLabel(DieCutLabel label, IConsumable consumable)
        {
            double origPrintableLength;
            double origPrintableWidth;
            double origLength;
            double origWidth;
            Point origPrintableOrigin;
            DieCutPaperInfo origPaperInfo;
            // Arguments bind by position: origPrintableLength receives PrintableSize.Width,
            // origPrintableWidth receives PrintableSize.Height, origLength receives Size.Width and
            // origWidth receives Size.Height.
            GetOriginalValues(label, out origPrintableLength, out origPrintableWidth, out origLength, out origWidth, out origPrintableOrigin, out origPaperInfo);

            // We want to make sure that we interpret the new paper's size properly even if it's in landscape mode.
            // First we create a regular label that retains our original content.
            DieCutLabel newLabel;
            if (consumable.IsDieCut)
            {
                DieCutPaperInfo dcpi = consumable.InternalPaperInfo as DieCutPaperInfo;

                PaperOrientation so = label.PaperOrientation;
                // A paper wider than it is tall is stored turned sideways, so the label's
                // orientation is flipped to keep the content facing the same way on the new paper.
                if (dcpi.Size.Width > dcpi.Size.Height)
                {
                    so = label.PaperOrientation == PaperOrientation.Landscape ?
                                                    PaperOrientation.Portrait :
                                                    PaperOrientation.Landscape;
                }

                newLabel = CreateDieCutLabel(consumable, so);

                /// Then we make transform the position and size of all the objects to conform to the new label's
                /// appearance and printing area, depending on whether the objects and/or the new label are in
                /// landscape or portrait mode. We use the interpreted height and with calculated in the earlier if
                /// statement when necessary
                TransformObjects(newLabel, label, dcpi, origPrintableOrigin, origPrintableLength, origPrintableWidth);
            }
            else
            {
                // Keeps the original height-to-width ratio along the tape. For example, a 200 x
                // 100 paper and a TapeWidth of 1440 give 720, which is treated as twips and
                // becomes 48 dips.
                double newLength = consumable.TapeWidth * (origWidth / origLength);
                newLabel = CreateContLabel(consumable, LengthConverters.TwipsToDips(newLength), label.PaperOrientation);

                // The target printable area is the custom paper info built by CreateContLabel.
                TransformObjects(newLabel, label, newLabel.LabelInfo.CustomPaperInfo, origPrintableOrigin, origPrintableLength, origPrintableWidth);
            }
            

            return newLabel;
        }

        private static void GetOriginalValues(DieCutLabel label, out double origPrintableWidth, out double origPrintableHeight, out double origWidth, out double origHeight,
            out Point origPrintableOrigin, out DieCutPaperInfo origPaperInfo)
        {
            // Custom papers carry their own info. Other papers are looked up by name in the
            // printer paper tables.
            if (label.LabelInfo.IsCustomPaper)
            {
                origPaperInfo = label.LabelInfo.CustomPaperInfo;
            }
            else
            {
                // This is a bit of a hack. Original PaperName stored in a label was "My Paper", so FindDieCutPaperInfo could only work with the default paper (DYMO XTL 500)
                // Fix 2: converter was removed (in custom properties compatibility fix, because of exception when calling FindDieCustPaper with "DYMO 4XL" paper name), but label still contains "My Paper" as PaperName and this
                // fix will not work for 4XL portrait paper.
                origPaperInfo = VirtualPapers.Instance.DieCutPapers["DYMO XTL 500", label.LabelInfo.PaperName];
                // If the name is in neither table, origPaperInfo stays null and the reads below
                // throw.
                if (origPaperInfo == null) //4XL fix
                {
                    origPaperInfo = VirtualPapers.Instance.DieCutPapers["DYMO LabelWriter 4XL", label.LabelInfo.PaperName];
                }
            }

            origPrintableWidth = origPaperInfo.PrintableSize.Width;
            origPrintableHeight = origPaperInfo.PrintableSize.Height;
            origWidth = origPaperInfo.Size.Width;
            origHeight = origPaperInfo.Size.Height;
            origPrintableOrigin = origPaperInfo.PrintableOrigin;
        }

        /// <summary>
        /// Dispatches on the pair of orientations. Each branch adds cloned objects to newLabel, so
        /// the source label's objects are never shared or changed.
        /// </summary>
        private static void TransformObjects(DieCutLabel newLabel, DieCutLabel origLabel, DieCutPaperInfo dcpi, Point origPrintableOrigin, double origPrintableWidth, double origPrintableHeight)
        {
            if (newLabel.PaperOrientation == PaperOrientation.Landscape &&
                origLabel.PaperOrientation == PaperOrientation.Landscape)
            {
                TransformObjectsLandscape(newLabel, origLabel, dcpi, origPrintableOrigin, origPrintableWidth, origPrintableHeight);
            }
            else if (newLabel.PaperOrientation == PaperOrientation.Portrait &&
                     origLabel.PaperOrientation == PaperOrientation.Portrait)
            {
                TransformObjectsPortrait(newLabel, origLabel, dcpi, origPrintableOrigin, origPrintableWidth, origPrintableHeight);
            }
            else if (newLabel.PaperOrientation == PaperOrientation.Landscape &&
                     origLabel.PaperOrientation == PaperOrientation.Portrait)
            {
                // We need to transform the page from Portrait to Landscape. The newly converted position and
                // size should be in Landscape mode.
                TransformObjectsLandscapeFromPortrait(newLabel, origLabel, dcpi, origPrintableOrigin, origPrintableWidth, origPrintableHeight);
            }
            else if (newLabel.PaperOrientation == PaperOrientation.Portrait &&
                     origLabel.PaperOrientation == PaperOrientation.Landscape)
            {
                // We need to transform the page from Landscape to Portrait. The newly converted position and
                // size should be in Portrait mode
                TransformObjectsPortraitFromLandscape(newLabel, origLabel, dcpi, origPrintableOrigin, origPrintableWidth, origPrintableHeight);
            }
        }

        /// <summary>
        /// Translates the size and position of all the objects of one label to be mapped to landscape mode on another.
        /// </summary>
        private static void TransformObjectsLandscape(DieCutLabel newLabel, DieCutLabel origLabel, DieCutPaperInfo dcpi,
            Point origPrintableOrigin, double origPrintableWidth, double origPrintableHeight)
        {
            double newPrintableWidth = dcpi.PrintableSize.Width;
            double newPrintableHeight = dcpi.PrintableSize.Height;
            foreach (DieCutLabel.ObjectInfo info in origLabel.ObjectInfos)
            {
                // In landscape, an object's X runs along the paper's Y axis, so the printable
                // origin's coordinates are swapped before subtracting.
                Point oldLocation = new Point(info.Bounds.X - origPrintableOrigin.Y,
                                              info.Bounds.Y - origPrintableOrigin.X);
                // X and width scale along the paper's height axis and Y and height along its width
                // axis. A zero original printable size gives non-finite bounds.
                double newXCoord = oldLocation.X * (newPrintableHeight / origPrintableHeight);
                double newWidth = info.Bounds.Width * (newPrintableHeight / origPrintableHeight);
                double newYCoord = oldLocation.Y * (newPrintableWidth / origPrintableWidth);
                double newHeight = info.Bounds.Height * (newPrintableWidth / origPrintableWidth);

                // Positions are made relative to the new printable origin, using swapped
                // coordinates to match the landscape axes.
                DieCutLabel.ObjectInfo newInfo = new DieCutLabel.ObjectInfo(info.LabelObject.Clone() as LabelObject,
                                                                            new Rect(dcpi.PrintableOrigin.Y + newXCoord,
                                                                                     dcpi.PrintableOrigin.X + newYCoord,
                                                                                     newWidth, newHeight));

                newLabel.ObjectInfoCollection.Add(newInfo);
            }
        }

        /// <summary>
        /// Translates the size and position of all the objects of one label to be mapped to portrait mode on another.
        /// </summary>
        private static void TransformObjectsPortrait(DieCutLabel newLabel, DieCutLabel origLabel, DieCutPaperInfo dcpi,
            Point origPrintableOrigin, double origPrintableWidth, double origPrintableHeight)
        {
            foreach (DieCutLabel.ObjectInfo info in origLabel.ObjectInfos)
            {
                // Offsets are taken from the original printable origin, then each axis is scaled
                // by the ratio of new to original printable size. For example, 100 to 200 doubles
                // both position and size.
                Point oldLocation = new Point(info.Bounds.X - origPrintableOrigin.X,
                                              info.Bounds.Y - origPrintableOrigin.Y);
                double newXCoord = oldLocation.X * (dcpi.PrintableSize.Width / origPrintableWidth);
                double newWidth = info.Bounds.Width * (dcpi.PrintableSize.Width / origPrintableWidth);
                double newYCoord = oldLocation.Y * (dcpi.PrintableSize.Height / origPrintableHeight);
                double newHeight = info.Bounds.Height * (dcpi.PrintableSize.Height / origPrintableHeight);

                DieCutLabel.ObjectInfo newInfo = new DieCutLabel.ObjectInfo(info.LabelObject.Clone() as LabelObject,
                                                                            new Rect(dcpi.PrintableOrigin.X + newXCoord,
                                                                                     dcpi.PrintableOrigin.Y + newYCoord,
                                                                                     newWidth, newHeight));

                newLabel.ObjectInfoCollection.Add(newInfo);
            }
        }

        /// <summary>
        /// Translates the size and position of all the objects of a portrait label to be mapped to landscape mode.
        /// </summary>
        private static void TransformObjectsLandscapeFromPortrait(DieCutLabel newLabel, DieCutLabel origLabel, DieCutPaperInfo dcpi,
            Point origPrintableOrigin, double origPrintableWidth, double origPrintableHeight)
        {
            double newPrintableWidth = dcpi.PrintableSize.Width;
            double newPrintableHeight = dcpi.PrintableSize.Height;
            foreach (DieCutLabel.ObjectInfo info in origLabel.ObjectInfos)
            {
                Point oldLocation = new Point(info.Bounds.X - origPrintableOrigin.X,
                                              info.Bounds.Y - origPrintableOrigin.Y);
                // The portrait source's width axis maps onto the new paper's height axis, and its
                // height axis onto the new width axis.
                double newXCoord = oldLocation.X * (newPrintableHeight / origPrintableWidth);
                double newWidth = info.Bounds.Width * (newPrintableHeight / origPrintableWidth);
                double newYCoord = oldLocation.Y * (newPrintableWidth / origPrintableHeight);
                double newHeight = info.Bounds.Height * (newPrintableWidth / origPrintableHeight);

                DieCutLabel.ObjectInfo newInfo = new DieCutLabel.ObjectInfo(info.LabelObject.Clone() as LabelObject,
                                                                            new Rect(dcpi.PrintableOrigin.Y + newXCoord,
                                                                                     dcpi.PrintableOrigin.X + newYCoord,
                                                                                     newWidth, newHeight));

                newLabel.ObjectInfoCollection.Add(newInfo);
            }
        }

        /// <summary>
        /// Translates the size and position of all the objects of a landscape label to be mapped to portrait mode.
        /// </summary>
        private static void TransformObjectsPortraitFromLandscape(DieCutLabel newLabel, DieCutLabel origLabel, DieCutPaperInfo dcpi,
            Point origPrintableOrigin, double origPrintableWidth, double origPrintableHeight)
        {
            foreach (DieCutLabel.ObjectInfo info in origLabel.ObjectInfos)
            {
                // The source is landscape, so its origin is swapped. The result is placed against
                // the portrait printable origin without swapping.
                Point oldLocation = new Point(info.Bounds.X - origPrintableOrigin.Y,
                                              info.Bounds.Y - origPrintableOrigin.X);
                double newXCoord = oldLocation.X * (dcpi.PrintableSize.Width / origPrintableHeight);
                double newWidth = info.Bounds.Width * (dcpi.PrintableSize.Width / origPrintableHeight);
                double newYCoord = oldLocation.Y * (dcpi.PrintableSize.Height / origPrintableWidth);
                double newHeight = info.Bounds.Height * (dcpi.PrintableSize.Height / origPrintableWidth);

                DieCutLabel.ObjectInfo newInfo = new DieCutLabel.ObjectInfo(info.LabelObject.Clone() as LabelObject,
                                                                            new Rect(dcpi.PrintableOrigin.X + newXCoord,
                                                                                     dcpi.PrintableOrigin.Y + newYCoord,
                                                                                     newWidth, newHeight));

                newLabel.ObjectInfoCollection.Add(newInfo);
            }
        }
    }
}
