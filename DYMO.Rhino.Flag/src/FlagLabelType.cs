/*
 * Registers the flag label type, exported as an ILabelType that cannot be reassigned. Its
 * constructor sets the type's names, layout, editor, file extension, icon, group and toolbox
 * positions, and gives it a FlagLabelFactory to build and update labels.
 */
using System.Windows.Media.Imaging;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.WPFCommon.DataSerialization;

namespace DYMO.Rhino.Flag
{
	using System;

	using DYMO.Common;
	using DYMO.Rhino.Common;
	using DYMO.Rhino.Flag.Resources;

	[DYMOExport(typeof(ILabelType), canBeReassigned: false)]
	public class FlagLabelType : BaseLabelType<FlagEditorState>
	{
		public FlagLabelType()
		{
			this.MetadataName      = "Flag";
			this.DisplayName       = Resources.LocalizationResources.FlagLabelLoc.LabelType;
			this.LabelLayout       = ELabelLayoutType.PaperSplit;
			this.Editor            = "FlagEditor";
			this.FileExtension     = ".FlagJob";
			// The factory is created once per label type instance, and it keeps _previousCenterGap
			// across its own calls.
			this.LabelFactory      = new FlagLabelFactory();
			this.DefaultDataSerializationDirection    = ESerializationDirection.FromObject;
			this.TemplateType      = ETemplateType.EditorState;
			this.DataRecallType    = DataRecallLauout.Auto;
			this.EditorIcon        = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.Flag;component/Resources/Images/flag.png"));
			this.GroupType         = ELabelTypeGroup.Wraps;
            // Set a second time; the later assignment is the one that counts.
            this.TemplateType      = ETemplateType.EditorState;
			this.ToolBoxPosition.Add(60);
			this.ToolBoxPosition.Add(235);
		}
    }
}
