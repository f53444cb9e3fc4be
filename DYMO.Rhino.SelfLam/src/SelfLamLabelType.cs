/*
 * Exports two label types with the metadata name "Self Lam". One uses a die-cut layout with the
 * "SelfLamEditor" editor; the other uses a sheet layout with the "SheetEditor" editor. Both share
 * the file extension, icon, group, template type and XML serialization direction. These editor
 * names match the ones set in the editor states and in the view-model export attribute.
 */
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.SelfLam.Resources.LocalizationResources;
using DYMO.WPFCommon.DataSerialization;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DYMO.Rhino.SelfLam
{
	[DYMOExport(typeof(ILabelType), false)]
	public class SelfLamLabelType : BaseLabelType<SelfLamEditorState>
	{
		#region Constructors

		public SelfLamLabelType()
		{
			MetadataName = "Self Lam";
			DisplayName = SelfLamLoc.LabelType;
			LabelLayout = ELabelLayoutType.DieCut;
			Editor = "SelfLamEditor";
			FileExtension = ".SLJob";
			// Each type gets its own factory instance, so the EditorState and LabelInfo that
			// Update reads are not shared between the two layouts.
			LabelFactory = new SelfLamLabelFactory();
			DefaultDataSerializationDirection = ESerializationDirection.ObjectToXml;
			EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.SelfLam;component/Resources/Images/self-laminating-cable-wrap.png"));
			GroupType = ELabelTypeGroup.Wraps;
			TemplateType = ETemplateType.EditorState;
			DataRecallType = DataRecallLauout.Doc;
			ToolBoxPosition.Add(44);
			ToolBoxPosition.Add(356);
		}
		#endregion

	}

	[DYMOExport(typeof(ILabelType), false)]
	public class SheetSelfLamLabelType :BaseLabelType<SheetSelfLamEditorState>
	{
		public SheetSelfLamLabelType()
		{
			// The metadata name and extension are the same as the die-cut type; the two types
			// differ only in LabelLayout, Editor and editor-state type.
			MetadataName = "Self Lam";
			DisplayName = SelfLamLoc.LabelType;
			LabelLayout = ELabelLayoutType.SheetLabel;
			Editor = "SheetEditor";
			FileExtension = ".SLJob";
			LabelFactory = new SelfLamLabelFactory();
			DefaultDataSerializationDirection = ESerializationDirection.ObjectToXml;
			EditorIcon = new BitmapImage(new Uri("pack://application:,,,/DYMO.Rhino.SelfLam;component/Resources/Images/self-laminating-cable-wrap.png"));
			GroupType = ELabelTypeGroup.Wraps;
			TemplateType = ETemplateType.EditorState;
			DataRecallType = DataRecallLauout.Doc;
			ToolBoxPosition.Add(44);
			ToolBoxPosition.Add(356);
		}


	}
}
