// Stand-in for the maker's DYMO.DLS.Runtime label engine: its paper catalogue, the consumables each printer driver takes, read from Resources/Papers.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DYMO.Common;

namespace DYMO.DLS.Runtime
{
    /// <summary>
    /// The consumables of the catalogue, one object each whichever printer takes it, with the
    /// printer drivers that take them. The file gives millimetres; a consumable keeps twips, its
    /// paper DIPs.
    /// </summary>
    internal static class PaperCatalog
    {
        private const double TWIPS_PER_MM = 1440 / 25.4;
        private const double DIPS_PER_MM = 96 / 25.4;

        private static readonly Lazy<List<KeyValuePair<DZConsumable, string[]>>> _entries =
            new Lazy<List<KeyValuePair<DZConsumable, string[]>>>(Load);

        public static IEnumerable<DZConsumable> Consumables
        {
            get { return _entries.Value.Select(entry => entry.Key); }
        }

        public static IEnumerable<string> DriversOf(DZConsumable consumable)
        {
            return _entries.Value.Where(entry => entry.Key == consumable).SelectMany(entry => entry.Value);
        }

        /// <summary>
        /// The papers listed for a driver whose name is part of this one, so "RHINO 6000+" takes
        /// what "RHINO 6000" takes.
        /// </summary>
        public static IEnumerable<DZConsumable> PapersOf(string driverName)
        {
            return _entries.Value
                .Where(entry => entry.Value.Any(listed => (driverName ?? string.Empty).IndexOf(listed, StringComparison.OrdinalIgnoreCase) >= 0))
                .Select(entry => entry.Key);
        }

        private static List<KeyValuePair<DZConsumable, string[]>> Load()
        {
            XElement root;
            using (Stream stream = typeof(PaperCatalog).Assembly.GetManifestResourceStream("DYMO.DLS.Runtime.Papers.xml"))
            {
                root = XDocument.Load(stream).Root;
            }
            double margin = (double)root.Attribute("Margin");
            return root.Elements("Paper")
                .Select(paper => new KeyValuePair<DZConsumable, string[]>(
                    CreateConsumable(paper, margin),
                    ((string)paper.Attribute("Printers")).Split(',')))
                .ToList();
        }

        /// <summary>
        /// A paper with a label length is die-cut: its labels have the die-cut paper's size. A
        /// continuous tape runs along its length, so its labels are landscape.
        /// </summary>
        private static DZConsumable CreateConsumable(XElement paper, double margin)
        {
            string id = (string)paper.Attribute("Id");
            double tape = (double)paper.Attribute("Tape");
            bool isDieCut = paper.Attribute("Length") != null;
            double width = isDieCut ? (double)paper.Attribute("Width") : tape;
            double length = isDieCut ? (double)paper.Attribute("Length") : 0;
            string[] colors = ((string)paper.Attribute("Colors")).Split(',');

            var consumable = new DZConsumable
            {
                SKU = id,
                LabelID = id,
                DisplayName = (string)paper.Attribute("Name"),
                ConsumableType = (EConsumableType)Enum.Parse(typeof(EConsumableType), (string)paper.Attribute("Type")),
                LabelLayoutType = (ELabelLayoutType)Enum.Parse(typeof(ELabelLayoutType), (string)paper.Attribute("Layout")),
                IsDieCut = isDieCut,
                ForegroundColorText = colors[0],
                BackgroundColorText = colors[1],
                TapeWidth = tape * TWIPS_PER_MM,
                CassetteWidth = tape * TWIPS_PER_MM,
                TapeWidthPixels = tape * DIPS_PER_MM,
                LabelWidth = (ELabelWidth)Enum.Parse(typeof(ELabelWidth), (string)paper.Attribute("LabelWidth")),
                DefaultOrientation = isDieCut ? PaperOrientation.Portrait : PaperOrientation.Landscape
            };
            consumable.SetDimensions(width * TWIPS_PER_MM, length * TWIPS_PER_MM);

            if (isDieCut)
            {
                var paperInfo = new DieCutPaperInfo(id, width * DIPS_PER_MM, length * DIPS_PER_MM,
                    (width - 2 * margin) * DIPS_PER_MM, (length - 2 * margin) * DIPS_PER_MM,
                    margin * DIPS_PER_MM, margin * DIPS_PER_MM, 0, true);
                consumable.InternalPaperInfo = paperInfo;
                consumable.LabelInfo = new DieCutLabelInfo(id, id,
                    new[] { new RoundRectangleDrawCommand(0, 0, width * TWIPS_PER_MM, length * TWIPS_PER_MM, 85, 85) })
                {
                    PaperInfo = paperInfo
                };
            }
            else
            {
                consumable.InternalPaperInfo = new ContinuousPaperInfo(id, tape * DIPS_PER_MM, (tape - 2 * margin) * DIPS_PER_MM,
                    margin * DIPS_PER_MM, margin * DIPS_PER_MM, 0);
                consumable.LabelInfo = new ContinuousLabelInfo(id, id, ECassettePlatform.Rhinoceros);
            }
            return consumable;
        }
    }
}
