/*
 * Registers the heat-shrink label type for export as an ILabelType and sets its fixed metadata:
 * editor name, file extension, toolbox items, icon and group. It chooses a label factory from
 * whether the current SKU is die-cut, and chooses again on every Create. The non-die-cut factory
 * keeps the label length at or above the model's minimum distance.
 */
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.HeatShrink.Resources.LocalizationResources;
using DYMO.WPFCommon.DataSerialization;
using System;

using ImageSource = System.Windows.Media.ImageSource;
using BitmapImage = System.Windows.Media.Imaging.BitmapImage;
using UriKind = System.UriKind;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.HeatShrink
{
    [DYMOExport(typeof(ILabelType))]
    public class HeatShrinkLabelType : BaseLabelType<HeatShrinkEditorState>
    {
        public HeatShrinkLabelType()
        {
            this.MetadataName = "Heat Shrink";
            this.DisplayName = HeatShrinkEditorResources.LabelType;
            this.LabelLayout = DYMO.Common.ELabelLayoutType.Cable;
            this.Editor = "HeatShrinkEditor";
            this.FileExtension = ".HSTJob";
            // Initial choice only; Create repeats it against the SKU current at that time.
            SetCurrentLabelFactory(CurrentSKU.IsDieCut);
            this.DefaultDataSerializationDirection = ESerializationDirection.Down;
            this.TemplateType = ETemplateType.EditorState;
            this.ToolBoxItemList = DYMO.Common.ToolBoxItems.Text | DYMO.Common.ToolBoxItems.Date | DYMO.Common.ToolBoxItems.Graphics | DYMO.Common.ToolBoxItems.Barcode;
            this.EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.HeatShrink;component/Resources/Images/heat-shrink-tube.png"));
            this.GroupType = ELabelTypeGroup.Wraps;
            this.ToolBoxPosition.Add(55);
            this.ToolBoxPosition.Add(175);
            this.DataRecallType = DYMO.Common.DataRecallLauout.FIXED;
        }

        public void SetCurrentLabelFactory(bool isDieCut)
        {
            // Die-cut SKUs use the fixed-length factory, and all others use the clamped
            // object-layout factory below.
            LabelFactory = isDieCut ? new FixedLengthLabelFactory() : (ILabelFactory)new HeatShrinkObjectLayoutFactory();
        }

        public override Label Create()
        {
            // Re-evaluated here so that a SKU change after construction still yields a label from
            // the matching factory.
            SetCurrentLabelFactory(CurrentSKU.IsDieCut);
            return base.Create();
        }
    }

    public class HeatShrinkObjectLayoutFactory : ObjectLayoutLabelFactory
    {
        /// <summary>
        /// Takes the larger of the editor length and the minimum. A length below MIN_DISTANCE
        /// becomes MIN_DISTANCE, and a longer one is kept as is.
        /// </summary>
        protected override double LabelLengthWithMargins => Math.Max(EditorState.LabelLengthWithMargins, Models.HeatShrinkEditorModel.MIN_DISTANCE);
    }
}
