// Stand-in for the maker's DYMO.DLS.Runtime label engine: the cell tree of continuous labels (held values only; no layout is computed).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DYMO.DLS.Runtime.CellLayoutManager
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// How a cell's length along its parent is decided.
    /// </summary>
    public enum LengthMode
    {
        Fixed,
        Dynamic,
        Proportional,
        Fit,
        MaximumFromSiblings,
        AutoLength,
        Automatic
    }

    /// <summary>
    /// A cell of a continuous label: an optional object and sub-cells laid out in one direction.
    /// </summary>
    public class Cell : ICloneable
    {
        public Cell(Orientation orientation, LengthMode lengthMode, double length, LabelObject labelObject)
        {
            Orientation = orientation;
            LengthMode = lengthMode;
            Length = length;
            LabelObject = labelObject;
            SubcellsOrientation = Orientation.Horizontal;
        }

        public Orientation Orientation { get; set; }

        public LengthMode LengthMode { get; set; }

        public double Length { get; set; }

        public LabelObject LabelObject { get; set; }

        public Orientation SubcellsOrientation { get; set; }

        public List<Cell> Subcells { get; } = new List<Cell>();

        internal IEnumerable<LabelObject> AllObjects()
        {
            if (LabelObject != null)
            {
                yield return LabelObject;
            }
            foreach (LabelObject labelObject in Subcells.SelectMany(c => c.AllObjects()))
            {
                yield return labelObject;
            }
        }

        /// <summary>
        /// A deep copy of the cell, its object and its sub-cells.
        /// </summary>
        public object Clone()
        {
            return CloneCell();
        }

        internal Cell CloneCell()
        {
            var copy = new Cell(Orientation, LengthMode, Length, (LabelObject)LabelObject?.Clone())
            {
                SubcellsOrientation = SubcellsOrientation
            };
            copy.Subcells.AddRange(Subcells.Select(c => c.CloneCell()));
            return copy;
        }

        internal XElement ToXml()
        {
            var element = new XElement(nameof(Cell),
                new XAttribute("Orientation", Orientation),
                new XAttribute("LengthMode", LengthMode),
                new XAttribute("Length", LabelXml.Format(Length)),
                new XAttribute("SubcellsOrientation", SubcellsOrientation));
            if (LabelObject != null)
            {
                element.Add(new XElement("Content", LabelObject.ToXml()));
            }
            element.Add(Subcells.Select(c => c.ToXml()));
            return element;
        }

        internal static Cell FromXml(XElement element)
        {
            XElement content = element.Element("Content");
            var cell = new Cell(
                LabelXml.ParseEnum<Orientation>(element.Attribute("Orientation")),
                LabelXml.ParseEnum<LengthMode>(element.Attribute("LengthMode")),
                LabelXml.ParseDouble(element.Attribute("Length")),
                content == null ? null : LabelObject.FromXml(content.Elements().First()));
            cell.SubcellsOrientation = LabelXml.ParseEnum<Orientation>(element.Attribute("SubcellsOrientation"));
            cell.Subcells.AddRange(element.Elements(nameof(Cell)).Select(FromXml));
            return cell;
        }
    }
}
