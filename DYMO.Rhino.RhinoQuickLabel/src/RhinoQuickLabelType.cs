/*
 * Describes the quick label type to the label editor and is exported as an ILabelType. The
 * constructor fills in its metadata: the name, the QUICK layout, the editor key, the job file
 * extension, the factory, the icon, the allowed toolbox items and the printers it is excluded
 * from. The editor key is the same string that the editor state passes to its base and that the
 * view model's export attribute names.
 */
using System;
using System.Windows.Media.Imaging;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.RhinoQuickLabel.Resources.LocalizationResources;

namespace DYMO.Rhino.RhinoQuickLabel
{
    /// <summary>
    /// ILabelType class >>>>metadata for LabelEditor application and define behaviour of the LabelEditor
    /// </summary>
    [DYMOExport(typeof(ILabelType), false)]
    public class RhinoQuickLabelType : BaseLabelType<RhinoQuickLabelEditorState>
    {
        #region Constructor

        public RhinoQuickLabelType()
        {
            MetadataName = "Rhino Quick";
            DisplayName = RhinoQuickLabelLoc.LabelType;
            LabelLayout = DYMO.Common.ELabelLayoutType.QUICK;
            // Matches the key in LabelEditorExport on RhinoQuickLabelEditorViewModel and the name
            // passed by RhinoQuickLabelEditorState's constructor.
            Editor = "RhinQuickLabelEditor";
            FileExtension = ".RQuickJob";
            TemplateType = ETemplateType.EditorState;
            //factory to create new label label 
            LabelFactory = new RhinoQuickLabelFactory();
            SupportsDataGrid = false;
            // A pack URI loads the icon from this assembly's resources when the type is
            // constructed.
            EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.RhinoQuickLabel;component/Resources/Images/quick-label.png"));
            GroupType = ELabelTypeGroup.Generic;
            IsAutoLayout = false;//using the utility in rhino and this label doesn't support it 
            // These flags combine bitwise to set which tools the toolbox offers for this label.
            ToolBoxItemList = ToolBoxItems.TEXT | ToolBoxItems.LINE | ToolBoxItems.SHAPE | ToolBoxItems.DATE_TIME | ToolBoxItems.IMAGE | ToolBoxItems.BARCODE;
            ExcludedPrinters.Add("DYMO XTL 300");
            ExcludedPrinters.Add("DYMO XTL 500");
            ExcludedPrinters.Add("DYMO XTL 500");
            ToolBoxPosition.Add(40d);
            ToolBoxPosition.Add(170d);
        }

        #endregion
    }
}
