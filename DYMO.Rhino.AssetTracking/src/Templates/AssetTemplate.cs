/*
 * Wraps one label template and records which content and media it offers, so the template list can
 * filter and sort on it. ParseTemplate sets the flags from the template's properties and labels,
 * and SortIndex is derived from the label widths.
 */
using DYMO.Rhino.Common.Templates;
using DYMO.DLS.Runtime;
using DYMO.Common;
using System.Collections.Generic;
using System;
using System.Linq;

namespace DYMO.Rhino.AssetTracking.Templates
{
    public class AssetTemplate : BaseTemplate
    {
        #region Properties

        public int SortIndex
        {
            get
            {
                // The smallest width wins; for example, enum values 3 and 5 give 3. Min throws if
                // AllLabelWidths is empty.
                return this.AllLabelWidths.Select(width => (int)width).Min();
            }
        }

        public bool HasHeader
        {
            get;
            private set;
        }

        public bool Has1DBarcode
        {
            get;
            private set;
        }

        public bool Has2DBarcode
        {
            get;
            private set;
        }

        public bool HasText
        {
            get;
            private set;
        }

        public bool HasImage
        {
            get;
            private set;
        }

        public bool SupportsDieCut
        {
            get;
            private set;
        }

        public bool SupportsContinuous
        {
            get;
            private set;
        }
        #endregion

        #region Constructors

        public AssetTemplate(LabelTemplate template, IDZConsumable currentCassette)
        {
            Initialize(template, currentCassette);
        }

        #endregion

        #region Methods

        protected override void ParseTemplate(LabelTemplate template)
        {
            string hasHeader = template.GetProperty("HasHeaders");
            // A missing or empty property means no header; any other text must parse as true or
            // false, or bool.Parse throws.
            HasHeader = !string.IsNullOrEmpty(hasHeader) && bool.Parse(hasHeader);

            // The content flags look only at the first label, and First throws if the template has
            // no labels.
            List<LabelObject> objects = template.Labels.First().LabelObjects.ToList();

            Has1DBarcode = objects.OfType<BarcodeObject>().Any(
                barcodeObject => barcodeObject.BarcodeType != BarcodeType.TWO_DIMENSIONAL_QR &&
                barcodeObject.BarcodeType != BarcodeType.TWO_DIMENSIONAL_UQR);

            Has2DBarcode = objects.OfType<BarcodeObject>().Any(
                barcodeObject => barcodeObject.BarcodeType == BarcodeType.TWO_DIMENSIONAL_QR || 
                barcodeObject.BarcodeType == BarcodeType.TWO_DIMENSIONAL_UQR);

            HasText = objects.OfType<TextObject>().Any();

            HasImage = objects.OfType<ImageObject>().Any();

            // Labels with custom paper info count as continuous. With three labels of which one
            // has it, both flags are true; when all three have it, only SupportsContinuous is
            // true.
            var dieCutCount =  template.Labels.Cast<DieCutLabel>().Count(label => (label.Info as DieCutLabelInfo).CustomPaperInfo != null);
            SupportsContinuous = dieCutCount > 0;
            SupportsDieCut = dieCutCount < template.Labels.Count;
            
        }
        #endregion


    }
}
