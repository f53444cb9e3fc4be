/*
 * Describes the continuous self-lamination label type, which is exported as an ILabelType. Its
 * constructor sets the type's names, layout, editor key and ".ContSelfLamJob" file extension. It
 * also sets the label factory that reshapes the printable area, binary data serialization,
 * schema-based data recall, the toolbox icon and group, and the toolbox positions.
 */
using System;

using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Common;
using System.Windows.Media.Imaging;
using DYMO.WPFCommon.DataSerialization;

#region ContinuousSelfLamLabelType

namespace DYMO.Rhino.ContinuousSelfLam
{
    /// <summary>
    /// Contains the label type for a continous self lamination tape label 
    /// </summary>    
    [DYMOExport(typeof(Rhino.Common.Interfaces.ILabelType), false)]
    public class ContinuousSelfLamLabelType :
        BaseLabelType<ContinuousSelfLamEditorState>
    {

        #region Constructor

        public ContinuousSelfLamLabelType()
        {

            MetadataName = "Continuous Self Lam";
            DisplayName = Resources.LocalizationResources.ContSelfLamEditorResources.LabelType;
            LabelLayout = ELabelLayoutType.ContinuousSelfLamination;
            // This key is the same one the editor state passes to its base class and the one the
            // view model's export attribute uses.
            Editor = "ContinuousSelfLamEditor";
            FileExtension = ".ContSelfLamJob";
            LabelFactory = new ContinuousSelfLamLabelFactory();
            DefaultDataSerializationDirection = ESerializationDirection.Binary;
            DataRecallType = DataRecallLauout.UseSchema;
            EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.ContinuousSelfLam;component/Resources/Images/contselflam.png"));
            GroupType = ELabelTypeGroup.Wraps;
            TemplateType = ETemplateType.EditorState;
            ToolBoxPosition.Add(44);
            ToolBoxPosition.Add(246);

        }

        #endregion Constructor       

    }
}

#endregion ContinuousSelfLamLabelType
