using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

using Res = DYMO.Rhino.General.Resources.LocalizationResources.GeneralEditorResources;
using M = DYMO.DLS.Runtime;

namespace DYMO.Rhino.General
{
    using DYMO.Common;
    using DYMO.CrossPlatform.Common.ServiceLocator;
    using DYMO.WPFCommon.DataSerialization;

    /// <summary>
    /// Represents a general label type with metadata attributes.
    /// </summary>
    [DYMOExport(typeof(ILabelType))]
    public class GeneralLabelType : BaseLabelType<GeneralEditorState>
    {
        /// <summary>
        /// Initializes a new instance of the `GeneralLabelType` class.
        /// </summary>
        public GeneralLabelType() : base()
        {
            MetadataName = "General";

            DisplayName = Res.LabelType;

            LabelLayout = ELabelLayoutType.CommonLabels | ELabelLayoutType.GenericLabels | ELabelLayoutType.ObjectLayout | ELabelLayoutType.WIFIQRCode;

            Editor = "GeneralEditor";

            FileExtension = ".GenJob";

            // Picks the factory from the cartridge loaded at construction; Create and Update pick
            // again because the cartridge may change afterwards.
            SetCurrentLabelFactory(CurrentSKU.IsDieCut);

            DefaultDataSerializationDirection = ESerializationDirection.Symmetrical;

            DataRecallType = DataRecallLauout.None;

            EditorIcon = new BitmapImage(new Uri($"pack://application:,,,/{this.GetType().Assembly.GetName().Name};component/Resources/Images/general.png"));

            GroupType = ELabelTypeGroup.Generic;

            TemplateType = ETemplateType.EditorState;

            //Set Order of Labeltype in Toolbox
            ToolBoxPosition.Add(44); //Position for portrait LabelLayouts
            ToolBoxPosition.Add(246); //Position for landscape LabelLayouts
        }

        /// <summary>
        /// set up the Labelfactory depending on the label to be created.
        /// </summary>
        /// <param name="isDieCut"></param>
        public void SetCurrentLabelFactory(bool isDieCut)
        {
            // Pre-cut labels get a fixed-length factory; continuous tape gets the object layout
            // factory, which lets the length change.
            if (isDieCut)
                LabelFactory = new FixedLengthLabelFactory();
            else
                LabelFactory = new ObjectLayoutLabelFactory();
        }

        /// <summary>
        /// Creates a `DLS.Runtime.Label`. Initialization depends of the current cartridge
        /// </summary>
        /// <returns></returns>
        public override M.Label Create()
        {
            // Re-selects the factory so a label created after a cartridge swap matches the
            // cartridge now loaded.
            SetCurrentLabelFactory(CurrentSKU.IsDieCut);
            return base.Create();
        }

        /// <summary>
        /// Updates the label depending on the current cartridge.
        /// </summary>
        /// <param name="label"></param>
        public override void Update(M.Label label)
        {
            // Same as Create: the factory must follow the current cartridge before the base class
            // updates the label.
            SetCurrentLabelFactory(CurrentSKU.IsDieCut);
            base.Update(label);
        }
    }
}
