/*
 * Describes the Quick label type and exports it as an ILabelType. It uses auto layout with auto
 * length and is saved with the .QuickJob extension. It is edited by the editor named
 * "QuickLabelEditor" that the view model exports and is built by its own QuickLabelFactory. Its
 * templates are stored as editor state, it offers no toolbox items or data grid, and one printer
 * is excluded by name.
 */
using System;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.QuickLabel.Resources.LocalizationResources;
using DYMO.Common;
using System.Windows.Media.Imaging;

namespace DYMO.Rhino.QuickLabel
{
    [DYMOExport(typeof(ILabelType), false)]
    public class QuickLabelType : BaseLabelType<QuickLabelEditorState>
    {
        #region Constructors

        public QuickLabelType()
        {
            MetadataName = "Quick";
            DisplayName = QuickLabelLoc.LabelType;
            LabelLayout = ELabelLayoutType.AutoLayoutWithAutoLength;
            Editor = "QuickLabelEditor";
            FileExtension = ".QuickJob";
            ToolBoxItemList = ToolBoxItems.None;
            // QL Specific LabelType
            IsAutoLayout = true;
            TemplateType = ETemplateType.EditorState;

            LabelFactory = new QuickLabelFactory();
            SupportsDataGrid = false;
            EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.QuickLabel;component/Resources/Images/quick-label.png"));
            GroupType = ELabelTypeGroup.Generic;

            ExcludedPrinters.Add("RHINO 6000");
        }

        #endregion Constructors
    }
}
