/*
 * Loads label template packs from assemblies in a TemplatePacks folder beside the executable, then
 * picks and applies templates for the label type the user is editing. TemplatePackReader opens one
 * assembly, deserializes its embedded pack XML and translates each template's text through the
 * assembly's string resources. TemplateService, a shared MEF export, gathers the packs in its
 * constructor. When a label type change event arrives, it selects the matching pack, which sets
 * the current template, which is applied to the editor state or the current label and announced
 * through Prism events. The user's saved defaults live in a SaveAsDefaultList that is cached and
 * reloaded from storage after each save.
 */
namespace DYMO.Rhino.Services.TemplateService
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel.Composition;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Resources;
	using System.Windows;
	using System.Windows.Forms;
	using System.Windows.Media;
	using DYMO.Common;
	using DLS.Runtime;
	using Microsoft.Practices.Prism.Events;
	using DYMO.Rhino.Main.Misc;
	using Prism.Common.Interfaces;
	using Rhino.Common.EditorBaseClasses;
	using Rhino.Common.Enums;
	using Rhino.Common.Events;
	using Rhino.Common.Interfaces;
	using Rhino.Common.Interfaces.Services;
	using Rhino.Common.Misc;
	using Rhino.Common.Templates;
	using WPFCommon.DataSourceClasses;
	using Path = System.IO.Path;

	public class TemplatePackReader
	{
		/// <summary>
		/// Returns null when the assembly has no resource named after the assembly plus
		/// ".TemplatePack.xml"; for an assembly named Packs.Tape, that is
		/// Packs.Tape.TemplatePack.xml, with strings in Packs.Tape.TemplateStrings. Exceptions from
		/// Assembly.LoadFile are not caught here.
		/// </summary>
		public ITemplatePack ReadTemplatePack(string assemblyLocation)
		{
			ITemplatePack templatePack = null;
			Assembly assembly = Assembly.LoadFile(assemblyLocation);

			string assemblyName = assembly.GetName().Name;

			using (Stream packResxStream = assembly.GetManifestResourceStream(string.Format("{0}.TemplatePack.xml", assemblyName)))
			{
				if (packResxStream != null)
				{
					TemplatePack tPack;
					// Only the XML deserialization runs inside the ScopeUSLocale scope; the scope
					// is disposed before the culture lookup and translation below.
					using (new ScopeUSLocale())
					{
						tPack = XMLSerializationHelpers.Deserialize<TemplatePack>(packResxStream);
					}

					// A ResourceManager does not read resources when it is built, so a missing
					// TemplateStrings resource only surfaces when a string is first looked up.
					var templateStrings = new ResourceManager(
						string.Format("{0}.TemplateStrings", assemblyName),
						assembly);

					// The manager is kept on the pack so its strings can be looked up after
					// loading.
					tPack.ResourceManager = templateStrings;
					var resourceProvider = new ResourceManagerProvider(templateStrings);

					foreach (LabelTemplate template in tPack.Templates)
					{
						// The UI culture is read at load time, so templates stay translated for
						// the culture active when the pack was read.
						string currentCulture = CultureInfo.CurrentUICulture.Name;
						TemplateHelpers.TranslateTemplateProperties(
							template,
							currentCulture,
							resourceProvider);
						TemplateHelpers.TranslateLabelObjects(
							template,
							currentCulture,
							resourceProvider);
					}

					templatePack = tPack;
				}
			}

			return templatePack;
		}
	}

	/// <summary>
	/// Shared creation means one instance per container, so every importer sees the same packs,
	/// current pack and current template.
	/// </summary>
	[Export(typeof(ITemplateService))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class TemplateService : ITemplateService
	{
		#region fields

		private LabelTemplate _currentTemplate;
		private IEventAggregator _eventAggregator;
		/// <summary> 
		/// True if SaveAsDefault was just recently requested.
		/// This is used to force a refresh of the user's defaults since they have changed
		/// since the user changed the default template.
		/// </summary>
		bool isRecentlySaved = false;
		#endregion

		#region constructor

		/// <summary>
		/// With an importing constructor, MEF sets the property imports after this runs, so Logger
		/// and the Prism events cannot be used here.
		/// </summary>
		[ImportingConstructor]
		public TemplateService()
		{
			TemplatePacks = new List<ITemplatePack>();

			var reader = new TemplatePackReader();

			const string PackDirectory = "TemplatePacks";
			// The folder is found from the executable's path, not from the working directory.
			var templatesDir = Path.Combine(
				Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), PackDirectory);
			try
			{
				// Check for TemplatePack dlls
				foreach (string file in Directory.GetFiles(templatesDir, "*.dll"))
				{
					// Assemblies without a pack resource yield null and are skipped.
					// Directory.GetFiles does not guarantee an order, and lookups below return the
					// first pack whose LabelType matches.
					var pack = reader.ReadTemplatePack(file);
					if (pack != null)
					{
						TemplatePacks.Add(pack);
					}
				}
			}
			catch (DirectoryNotFoundException)
			{
				// A missing folder is created so later runs find it; TemplatePacks stays empty for
				// this run.
				Directory.CreateDirectory(templatesDir);
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Matches packs by exact string equality between the pack's LabelType and the label type's
		/// MetadataName.
		/// </summary>
		public bool AreTemplatesAvailable(ILabelType labelType)
		{
			foreach (var pack in TemplatePacks)
			{
				if (pack.LabelType == labelType.MetadataName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first matching pack, or null if none matches; CaptureLabelTypeChanged relies
		/// on that null.
		/// </summary>
		public ITemplatePack GetTemplates(ILabelType labelType)
		{
			foreach (var pack in TemplatePacks)
			{
				if (pack.LabelType == labelType.MetadataName)
				{
					return pack;
				}
			}
			return null;
		}

		public Version GetTemplateVersion(string labelTypeName)
		{
            var first = TemplatePacks
                .Cast<ITemplatePack>()
                .Where(pack => pack.LabelType == labelTypeName)
                .FirstOrDefault();
            if (first != null)
            {
                return new Version(first.Version);
            }
            return null;
		}

		#endregion

		#region public/protected properties and fields

		public List<ITemplatePack> TemplatePacks { get; set; }
		#endregion

		#region Imports

		[Import]
		IDYMOLogging Logger { get; set; }

		/// <summary>
		/// Setting this import also subscribes to label type changes and caches the two events.
		/// Both setters below publish through those cached events, so this import must be set
		/// before either setter runs.
		/// </summary>
		[Import]
		IEventAggregator EventAggregator
		{
			get
			{
				return _eventAggregator;
			}

			set
			{
				_eventAggregator = value;

				_eventAggregator.GetEvent<LabelTypeChangedEvent>().Subscribe(CaptureLabelTypeChanged);
				TemplateChangedEvent = _eventAggregator.GetEvent<TemplateChangedEvent>();
				TemplatePackChangedEvent = _eventAggregator.GetEvent<TemplatePackChangedEvent>();
			}
		}

		TemplateChangedEvent TemplateChangedEvent { get; set; }

		TemplatePackChangedEvent TemplatePackChangedEvent { get; set; }
		#endregion

		#region services

		[Import]
		ILabelTypeService LabelTypeService { get; set; }

		[Import]
		ILabelService LabelService { get; set; }

		[Import]
		IEditorStateService EditorStateService { get; set; }

		/// <summary>
		/// CurrentSKU supplies the die-cut flag, label ID, width, paper info and colors that drive
		/// sizing and coloring below.
		/// </summary>
		[Import]
		ISKUService CassetteService { get; set; }

		[Import]
		IDataMappingService DataMappingService { get; set; }
		#endregion

		#region private methods

		/// <summary>
		/// A null label type is ignored. A missing pack becomes an empty TemplatePack, and the
		/// default template that pack returns becomes the current template.
		/// </summary>
		private void CaptureLabelTypeChanged(ILabelType labelType)
		{
			if (labelType == null)
			{
				return;
			}
			var templates = GetTemplates(labelType);
			if (templates != null)
				AvailableTemplates = templates as TemplatePack;
			else
				AvailableTemplates = new TemplatePack();
		}
		#endregion

		private ObservableCollection<ITemplatePack> _allTemplates;
		public ObservableCollection<ITemplatePack> AllTemplates
		{
			get { return _allTemplates; }
		}

		private TemplatePack _currentTemplatePack;
		public TemplatePack AvailableTemplates
		{
			get
			{
				return _currentTemplatePack;
			}
			// Keeps the current template if it already belongs to the new pack's label type.
			// Otherwise it takes the pack default, which applies it and publishes
			// TemplateChangedEvent before TemplatePackChangedEvent. Switching from type A to type
			// B therefore applies B's default first.
			private set
			{
				_currentTemplatePack = value;
				if (value != null)
				{
					if (CurrentTemplate == null ||
						CurrentTemplate.LabelType != value.LabelType)
					{
						CurrentTemplate = value.GetDefaultTemplate();
					}
					string info = string.Format("TemplatePack changed to:{0}", value.DisplayType.ToString());
					Logger.Info(info);
				}
				else
					CurrentTemplate = null;
				TemplatePackChangedEvent.Publish(value);
			}
		}

		/// <summary>
		/// Save the current job as the default for the current label type the user is editing.
		/// </summary>
		public void SaveAsDefault()
		{
			// Reading this property throws NotSupportedException for label types whose
			// TemplateType is None, so nothing is saved for them.
			var template = this.TemplateFromCurrentLabel;
			string labelType = LabelTypeService.CurrentLabelType.MetadataName;
			// The defaults are keyed by MetadataName and store the live editor state.
			SaveAsDefaultList.AddTemplate(labelType, EditorStateService.CurrentEditorState);
			string info = string.Format("New default for label type {0} saved", labelType);
			Logger.Info(info);
			// The flag makes the next read of SaveAsDefaultList reload from storage rather than
			// use the cached list.
			isRecentlySaved = true;
		}
		/// <summary>
		/// Reset custom defaults for the current labelType.
		/// </summary>
		public void ResetCustomDefaults(ILabelType labelType)
		{
			// When no saved default exists for the type, deleteItem is null; storage is rewritten
			// only if Remove reports that something was removed.
			var deleteItem = SaveAsDefaultList.Where(p => p.LabelType == labelType.MetadataName).FirstOrDefault();
			if (SaveAsDefaultList.Remove(deleteItem))
			{
				SaveAsDefaultList.StoreTemplateList(SaveAsDefaultList);
			}
		}
		/// <summary>
		/// Gets the current editorState of the LabelType. Returns null if the 
		/// current label type has not been customized by the user.
		/// </summary>
		public EditorState SaveAsDefaultItem
		{
			get
			{
				// Returns whatever the list holds for the current label type's MetadataName.
				return SaveAsDefaultList.GetTemplate(LabelTypeService.CurrentLabelType.MetadataName);
			}
		}
		private SaveAsDefaultList _defaultSaveList;
		/// <summary>
		/// This property is getter only.  Any update to the saved defaults
		/// is via the methods SaveAsDefault and ResetCustomDefaults.
		/// </summary>
		protected SaveAsDefaultList SaveAsDefaultList
		{
			get
			{
				if (_defaultSaveList == null || isRecentlySaved)
				{
					// GetFromStorage is called on the SaveAsDefaultList type. The cache is
					// replaced on first use and after a save, and the flag is cleared.
					_defaultSaveList = SaveAsDefaultList.GetFromStorage();
					isRecentlySaved = false;
				}
				return _defaultSaveList;
			}
		}

		public LabelTemplate TemplateFromCurrentLabel
		{
			get
			{
				// Each read builds a new template with a fresh GUID and a fixed version. Layout
				// templates carry the label that LabelService currently reports.
				ILabelType labelType = LabelTypeService.CurrentLabelType;

				if (labelType.TemplateType == ETemplateType.None)
				{
					throw new NotSupportedException();
				}

				LabelTemplate template = new LabelTemplate();
				template.TemplateType = labelType.TemplateType;
				template.LabelType = labelType.MetadataName;
				template.Version = "1.0.0.0";
				template.GUID = Guid.NewGuid();
				template.EditorState = EditorStateService.CurrentEditorState;
				if (template.TemplateType == ETemplateType.Layout)
				{
					template.Labels.Add(LabelService.CurrentLabel);
				}
				return template;
			}
		}

		public void ApplySetAsDefaultTemplate(EditorState editorState)
		{
			// Force the reset of the default properties
			var firstState = LabelTypeService.CurrentLabelType.StateConverter(editorState);
			EditorStateService.ReplaceEditorState(firstState);
		}

		/// <summary>
		/// A non-null value is logged and applied immediately. Any value, including null, is
		/// published to TemplateChangedEvent afterwards.
		/// </summary>
		public LabelTemplate CurrentTemplate
		{
			get
			{
				return _currentTemplate;
			}
			set
			{
				_currentTemplate = value;
				if (_currentTemplate != null)
				{
					string info = string.Format("Template changed to: {0}", value.GUID.ToString());
					Logger.Info(info);

					ApplyTemplate();
				}
				TemplateChangedEvent.Publish(value);
			}
		}

		/// <summary>
		/// Checks the current template against the SKU, by label ID for die-cut and by width for
		/// continuous. If it fits, it either reapplies the template or keeps the label and only
		/// fixes length and colors. If it does not fit, it falls back to the pack default, which
		/// the setter applies.
		/// </summary>
		public void UpdateTemplate()
		{
			bool isSizeOk = false;

			if (CassetteService.CurrentSKU.IsDieCut)
			{
				isSizeOk = CurrentTemplate.SupportsDieCutCassette(CassetteService.CurrentSKU.LabelID);
			}
			else
			{
				isSizeOk = CurrentTemplate.SupportsContinuousWidth(CassetteService.CurrentSKU.LabelWidth);
			}

			if (isSizeOk)
			{
				if (ShouldApply())
				{
					ApplyTemplate();
				}
				else
				{
					var label = GetLabelFromCurrentTemplate();
					// The editor state is expected to be a TemplateObjectLayoutEditorState; the
					// length below is written to it.
					var templEditorState = EditorStateService.CurrentEditorState as TemplateObjectLayoutEditorState;

					if (CassetteService.CurrentSKU.IsDieCut)
					{
						templEditorState.LabelLength = label.LabelInfo.GetLabelShapeSize().Height;
					}
					else
					{
						//convert DIPs to twips
						double labelHeight = LengthConverters.DipsToTwips(label.LabelInfo.CustomPaperInfo.Size.Height);
						templEditorState.LabelLength = labelHeight;
					}

					// The colors are updated in the existing data mapping before the label is
					// refreshed.
					DataMappingService.CurrentDataMapping.UpDateColors(CassetteService.CurrentSKU.Colors.ForegroundColor, CassetteService.CurrentSKU.Colors.BackgroundColor);
					LabelService.UpdateLabel();
				}
			}
			else
			{
				CurrentTemplate = AvailableTemplates.GetDefaultTemplate();
			}
		}

		/// <summary>
		/// True when the current label is a DieCutLabel and its IsCustomPaper flag equals the SKU's
		/// IsDieCut, meaning the paper kind is switching. Also true when the label stays on die-cut
		/// paper and either the old or new paper is wider than tall; for example, a 300 by 100 old
		/// paper gives true. Any other label type gives false.
		/// </summary>
		private bool ShouldApply()
		{
			bool retVal = false;

			DieCutLabel label = LabelService.CurrentLabel as DieCutLabel;
			if (label != null)
			{
				if (label.LabelInfo.IsCustomPaper == CassetteService.CurrentSKU.IsDieCut)
				{
					retVal = true;
				}
				else
				{
					if (CassetteService.CurrentSKU.IsDieCut)
					{
						DieCutPaperInfo paperInfo = label.LabelInfo.PaperInfo;
						DieCutPaperInfo newPaperInfo = (CassetteService.CurrentSKU.LabelInfo as DieCutLabelInfo).PaperInfo;
						if (paperInfo.Size.Width > paperInfo.Size.Height ||
							newPaperInfo.Size.Width > newPaperInfo.Size.Height)
						{
							retVal = true;
						}
					}
				}
			}

			return retVal;
		}

		private void ApplyTemplate()
		{
			// EditorState templates only replace the editor state; every other template type is
			// sized to the SKU and applied as a label.
			if (CurrentTemplate.TemplateType == ETemplateType.EditorState)
			{
				EditorState editorState = LabelTypeService.CurrentLabelType.StateConverter(CurrentTemplate.EditorState);

				EditorStateService.ReplaceEditorState(editorState, true);
			}
			else
			{
				var sizedTemplate = GetLabelFromCurrentTemplate();
				ApplyLabelTemplate(sizedTemplate);
			}
		}

		/// <summary>
		/// For die-cut SKUs it matches a non-custom label by PaperName; for continuous SKUs it
		/// matches a custom label by Id. Both compare against the SKU's InternalPaperInfo.Name.
		/// </summary>
		private DieCutLabel GetLabelFromCurrentTemplate()
		{
			DieCutLabel toUse = null;
			if (CassetteService.CurrentSKU.IsDieCut)
			{
				toUse = CurrentTemplate.Labels.Cast<DieCutLabel>().Where(label => !label.LabelInfo.IsCustomPaper && label.LabelInfo.PaperName.Equals(CassetteService.CurrentSKU.InternalPaperInfo.Name)).FirstOrDefault();
			}
			else
			{
				toUse = CurrentTemplate.Labels.Cast<DieCutLabel>().Where(label => label.LabelInfo.IsCustomPaper && label.LabelInfo.Id.Equals(CassetteService.CurrentSKU.InternalPaperInfo.Name)).FirstOrDefault();
			}

			if (toUse == null)
			{
				// Only this fallback is cloned here. First throws if the template has no labels.
				toUse = CurrentTemplate.Labels.First().Clone() as DieCutLabel;
			}

			return LabelTransformer.TransformLabel(toUse, CassetteService.CurrentSKU);
		}

		/// <summary>
		/// Text that is black in the template takes the SKU foreground and any other color takes
		/// the SKU background. The exception is white text on a transparent background, which stays
		/// white. With a white-on-blue SKU, black template text turns white and white template text
		/// turns blue.
		/// </summary>
		private void ApplyLabelTemplate(DieCutLabel toUse)
		{
			var foreground = CassetteService.CurrentSKU.Colors.ForegroundColor;
			var background = CassetteService.CurrentSKU.Colors.BackgroundColor;

			DataMappingListCollection datamapping = new DataMappingListCollection();
			foreach (LabelObject obj in toUse.LabelObjects)
			{
				if (obj is TextObject)
				{
					TextObject textObject = obj as TextObject;
					StyledText templateText = obj.TextData.StyledText;

					// The names are split on commas with no trimming, so "A, B" yields " B", which
					// does not match an object named "B".
					var fixedObjects = CurrentTemplate.Properties["FixedObjectNames"].Split(',');
					System.Windows.Media.Color newTextForegroundColor;
					if (background == System.Windows.Media.Colors.Transparent && textObject.ForegroundColor == System.Windows.Media.Colors.White)
					{
						newTextForegroundColor = System.Windows.Media.Colors.White;
					}
					else
					{
						newTextForegroundColor = textObject.ForegroundColor == System.Windows.Media.Colors.Black ? foreground : background;
					}
					// Fixed objects keep their template text through the data mapping, with the
					// color blended by the first element's hue scale. Other non-empty text only
					// gets a style override, and empty text gets a fallback style.
					if (fixedObjects.Contains(obj.Name))
					{
						int hueScale = templateText.Elements.First().Attributes.HueScale;
						Color adjustedColor = Tools.BlendWithColor(newTextForegroundColor, background, hueScale);
						TextStyle newTextStyle = new TextStyle(templateText.FontInfo, adjustedColor, hueScale);
						// First, transfer the fit mode from the TextObject
						newTextStyle.setFitmode(textObject.DymoTextBlock.FitMode);
						templateText = new StyledText(templateText.String, newTextStyle);
						datamapping.Add(new DataMapping(textObject.Name, new List<DataMappingItem>() { new DataMappingTextItem(new TextData(templateText)) }));
						textObject.ForegroundColor = newTextForegroundColor;
					}
					else if (string.IsNullOrEmpty(templateText.String) == false)
					{
						int hueScale = templateText.Elements.First().Attributes.HueScale;
						TextStyle newTextStyle = new TextStyle(templateText.FontInfo, newTextForegroundColor, hueScale);
						textObject.DefaultTextStyleOverride = newTextStyle;
						textObject.ForegroundColor = newTextForegroundColor;
					}
					else
					{
						// Keeps the default font's family and style but uses the fixed size value
						// 11. The hue scale is taken only when styled elements exist.
						FontInfo fallbackFont = new FontInfo(textObject.DefaultTextStyle.FontInfo.FontFamily, 11, textObject.DefaultTextStyle.FontInfo.CompositStyle, true);
						TextStyle newTextStyle = templateText.Elements.Any()
							? new TextStyle(fallbackFont, newTextForegroundColor, templateText.Elements.First().Attributes.HueScale)
							: new TextStyle(fallbackFont, newTextForegroundColor);
						textObject.DefaultTextStyleOverride = newTextStyle;
						textObject.ForegroundColor = newTextForegroundColor;
					}
				}
				else if (obj is BarcodeObject)
				{
					BarcodeObject barcodeObj = obj as BarcodeObject;

					// Barcodes keep their template text through the data mapping.
					datamapping.Add(new DataMapping(barcodeObj.Name, new List<DataMappingItem>() { new DataMappingTextItem(new TextData(barcodeObj.BarcodeText)) }));
				}
				else if (obj is ShapeObject)
				{
					// Shape fills follow the same rule as text: black becomes the SKU foreground
					// and anything else becomes the SKU background.
					if (((ShapeObject)obj).FillColor == System.Windows.Media.Colors.Black)
						((ShapeObject)obj).FillColor = foreground;
					else
						((ShapeObject)obj).FillColor = background;
				}
				else if (obj is ImageObject)
				{
					obj.BackgroundColor = System.Windows.Media.Colors.Transparent;
				}
			}

			// The mapping is built over all objects and replaced in a single call.
			DataMappingService.ReplaceDataMapping(datamapping);

			TemplateObjectLayoutEditorState templEditorState = EditorStateService.CurrentEditorState as TemplateObjectLayoutEditorState;

			templEditorState.Orientation = toUse.PaperOrientation;

			// The clone becomes the current label, so toUse keeps the template paper; for die-cut
			// SKUs only the clone receives the cassette's paper info. The length below is still
			// read from toUse.
			DieCutLabel labelCopy = toUse.Clone() as DieCutLabel;

			if (CassetteService.CurrentSKU.IsDieCut)
			{
				//Transfer paper info from the cassette...
				labelCopy.LabelInfo.PaperInfo = CassetteService.CurrentSKU.InternalPaperInfo as DieCutPaperInfo;
			}

			LabelService.CurrentLabel = labelCopy;

			//Set length based on the template
			if (CassetteService.CurrentSKU.IsDieCut)
			{
				templEditorState.LabelLength = toUse.LabelInfo.GetLabelShapeSize().Height;
			}
			else
			{
				//convert DIPs to twips
				double labelHeight = LengthConverters.DipsToTwips(toUse.LabelInfo.CustomPaperInfo.Size.Height);
				templEditorState.LabelLength = labelHeight;
			}

			// After the refresh, UpdateColors replaces each text override with one built from the
			// object's ForegroundColor and default font, with no hue scale argument.
			LabelService.UpdateLabel();
			UpdateColors();

			// The template ID is recorded last, once the label and colors are in place.
			templEditorState.TemplateID = CurrentTemplate.GUID.ToString();
		}

		/// <summary>
		/// Acts only when the current label is a DieCutLabel.
		/// </summary>
		public void UpdateColors()
		{
			DieCutLabel label = LabelService.CurrentLabel as DieCutLabel;
			if (label != null)
			{
				foreach (LabelObject obj in LabelService.CurrentLabel.LabelObjects)
				{
					if (obj is TextObject)
					{
						((TextObject)obj).DefaultTextStyleOverride = new TextStyle(((TextObject)obj).DefaultTextStyle.FontInfo, ((TextObject)obj).ForegroundColor);
					}
				}
			}
		}

		/// <summary>
		/// Only text objects with no styled elements get a new color. It blends the SKU colors with
		/// the hue scale of the template text object that has the same name, and objects with no
		/// same-named template object are left as they are.
		/// </summary>
		public void UpdateColorsAfterCassetteChange()
		{
			DieCutLabel label = LabelService.CurrentLabel as DieCutLabel;
			if (label != null)
			{
				DieCutLabel templateLabel = GetLabelFromCurrentTemplate();

				if (templateLabel != null)
				{
					foreach (var obj in LabelService.CurrentLabel.LabelObjects)
					{
						if (obj is TextObject && ((TextObject)obj).StyledText.Elements.Count() == 0)
						{
							var templateObject = templateLabel.LabelObjects.Where(o => o is TextObject && o.Name == ((TextObject)obj).Name).FirstOrDefault();

							if (templateObject != null)
							{
								int hueScale = ((TextObject)templateObject).StyledText.Elements.First().Attributes.HueScale;
								((TextObject)obj).DefaultTextStyleOverride = new TextStyle(((TextObject)obj).DefaultTextStyle.FontInfo, Tools.BlendWithColor(CassetteService.CurrentSKU.Colors.ForegroundColor, CassetteService.CurrentSKU.Colors.BackgroundColor, hueScale), hueScale);
							}
						}
					}
				}
			}
		}
	}
}
