/*
 * Cuts a built patch-panel label into one label per group, using the transparent LabelGapLine
 * markers as group ends. Split sorts the non-image objects by X and finds marker indices with
 * GetGaps. It sizes each new paper from the span up to the first marker plus the trailing space
 * after the last object, then fills a fresh DieCutLabel per group with cloned objects; objects
 * after the last marker form a final label. GetGapDistance measures spacing around the first
 * marker from a similar sorted list. The margin comes from the SKU service, resolved through the
 * service locator on each access.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces.Services;
using System.Linq;
using Thickness = DYMO.DLS.Runtime.Thickness;

namespace DYMO.Rhino.PatchPanel
{
    public static class PatchPanelLabelSplitter
    {
        private static ISKUService ConsumableService
        {
            get
            {
                // Resolved again on every read; the service is not kept in a field.
                return ServiceLocator.Instance.CreateServiceFromInterface<ISKUService>().Value;
            }
        }

        private static Thickness Margin
        {
            get { return ConsumableService.CurrentMargin; }
        }

        /// <summary>
        /// Returns an empty sequence when no marker object is found.
        /// </summary>
        public static IEnumerable<Label> Split(DieCutLabel label)
        {
            var objects = label.ObjectInfos.Where(info => !(info.LabelObject is ImageObject)).OrderBy(p => p.Bounds.X).ToList();
            var gaps = GetGaps(objects);

            if (gaps.Count == 0)
            {
                return Enumerable.Empty<Label>();
            }

            var labels = new List<Label>();

            Size size = label.LabelInfo.CustomPaperInfo.Size;
            string paperName = label.LabelInfo.CustomPaperInfo.Name;

            // The paper's Height serves as the length along X. Each label gets the distance up to
            // the first marker plus the space left after the last object on the source paper.
            size.Height = objects[gaps.First()].Bounds.X + (label.LabelInfo.CustomPaperInfo.Size.Height - objects.Last().Bounds.X);
            Size printableSize = new Size(label.LabelInfo.CustomPaperInfo.PrintableSize.Width, size.Height);
            List<IDrawCommand> drawCommands = new List<IDrawCommand>();

            // One outline command is shared by every produced label. Its length is extended by the
            // left and right margins, it is offset by minus the left margin, and all values are
            // converted from DIPs to twips.
            double height = (size.Height + Margin.Left + Margin.Right);
            drawCommands.Add(new RoundRectangleDrawCommand(0d, -(LengthConverters.DipsToTwips(Margin.Left)), LengthConverters.DipsToTwips(size.Width), LengthConverters.DipsToTwips(height), 0d, 0d));

            // lastStart is the index of the first object in the current group. The Union drops
            // objects.Count - 1 when that index is already a marker, so a full last group does not
            // produce an extra empty label.
            int lastStart = 0;

            // The ports after the last delimiter (a partial group) make the last label.
            foreach (var end in gaps.Union(new[] { objects.Count - 1 }))
            {
                var paperInfo = new DieCutPaperInfo(paperName, size, printableSize, label.LabelInfo.CustomPaperInfo.PrintableOrigin, label.LabelInfo.CustomPaperInfo.Offset , false);
                //We assume that the paper orientation is landscape because we have to parse it from left to right.
                var labelInfo = new DieCutLabelInfo(label.LabelInfo.Id, paperInfo, drawCommands);
                var newLabel = new DieCutLabel(label.PaperOrientation, labelInfo, new DieCutObjectInfoCollection())
                {
                    IsOutlined = label.IsOutlined
                };

                // Copies objects from lastStart through end inclusive, passing each label object
                // through Clone() before adding it.
                for (int i = lastStart; i < end + 1; i++)
                {
                    newLabel.Add(
                        new DieCutLabel.ObjectInfo(objects[i].LabelObject.Clone() as LabelObject, objects[i - lastStart].Bounds));
                }

                lastStart = end + 1;

                labels.Add(newLabel);
            }

            return labels;
        }

        /// <summary>
        /// Returns 0 when there is no marker or the first marker is the last object. Otherwise it
        /// subtracts from the X step after the first marker the trailing distance after the last
        /// object and the first object's X.
        /// </summary>
        public static double GetGapDistance(DieCutLabel label)
        {
            double gapDistamce = 0;
            // Unlike Split, image objects are kept in this sort.
            var objects = label.ObjectInfos.OrderBy(p => p.Bounds.X).ToList();
            var gaps = GetGaps(objects);

            if (gaps.Count != 0 && gaps.First() + 1 < objects.Count)
            {
                gapDistamce = (objects[gaps.First() + 1].Bounds.X -
                                         objects[gaps.First()].Bounds.X) - ((label.LabelInfo.CustomPaperInfo.Size.Height - objects.Last().Bounds.X)+1) - objects.First().Bounds.X +1;
            }

            return gapDistamce;
        }

        private static IList<int> GetGaps(List<DieCutLabel.ObjectInfo> objects)
        {
            // Because the list is already sorted by X, the indices returned by IndexOf come out in
            // ascending X order.
            return objects.Where(gapObject => gapObject.LabelObject.Name.StartsWith("LabelGapLine"))
                .Select(gapObject => objects.IndexOf(gapObject)).ToList();
        }
    }
}
