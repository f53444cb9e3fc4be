/*
 * Keeps the label types imported through MEF, narrows them to those usable with the current
 * printer and consumable, and tracks the selected type. The printer and consumable import setters
 * and four event subscriptions all call SetAvailableTypes, which rebuilds the available list.
 * Setting CurrentLabelType logs, may prompt to save work, moves off a printer the type excludes,
 * and publishes LabelTypeChangedEvent. Lookup helpers map editors, names and file extensions back
 * to a label type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using DYMO.Common;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Services.Properties;

namespace DYMO.Rhino.Services
{
	/// <summary>
	/// One shared instance is exported, so every importer sees the same current and available label
	/// types.
	/// </summary>
	[PartCreationPolicy(CreationPolicy.Shared)]
	[Export(typeof(ILabelTypeService))]
	public class LabelTypeService : ILabelTypeService
	{
		#region Constructors

		/// <summary>
		/// Used by MEF, which then fills the [Import] properties; their setters subscribe to events
		/// and rebuild the list as each dependency arrives.
		/// </summary>
		public LabelTypeService()
		{ }

		/// <summary>
		/// The aggregator is assigned before the printer service so subscriptions exist first. The
		/// rebuild that the printer setter triggers returns early until CassetteService is also
		/// set, and AllLabelTypes is not filled here.
		/// </summary>
		public LabelTypeService(IDYMOLogging logger, IEventAggregator aggregator
			, IJobFileService jobfileservice, IApplicationSettings appSettingsService
			, IPrinterService printerService, ISKUService consumableService)
		{
			Logger = logger;
			EventAggregator = aggregator;
			JobFileService = jobfileservice;
			AppSettingsService = appSettingsService;
			PrinterService = printerService;
			CassetteService = consumableService;
		}

		#endregion // Constructors

		#region Public Properties

		[Import]
		private IDYMOLogging Logger { get; set; }

		/// <summary>
		/// MEF fills this with every exported ILabelType; all filtering, extension lists and
		/// lookups read it.
		/// </summary>
		[ImportMany]
		public System.Collections.ObjectModel.ObservableCollection<ILabelType> AllLabelTypes { get; private set; } = new System.Collections.ObjectModel.ObservableCollection<ILabelType>();

		[Import]
		private IPrinterService PrinterService
		{
			get { return _printer; }
			set
			{
				_printer = value;
				SetAvailableTypes();
			}
		}

		[Import]
		private IApplicationSettings AppSettingsService { get; set; }


		/// <summary>
		/// Subscribes the rebuild to four events and caches the event that CurrentLabelType
		/// publishes, so it must be set before any label type is assigned.
		/// </summary>
		[Import]
		private IEventAggregator EventAggregator
		{
			get { return _aggregator; }
			set
			{
				_aggregator = value;
				_aggregator.GetEvent<PrinterChangedEvent>().Subscribe(SetAvailableTypes);
				_aggregator.GetEvent<ConsumableChangedEvent>().Subscribe(SetAvailableTypes);
				_aggregator.GetEvent<AppSelectionCassetteChangedEvent>().Subscribe(SetAvailableTypes);
				_aggregator.GetEvent<JobFileLoadedEvent>().Subscribe(SetAvailableTypes);
				LabelTypeChangedEvent = _aggregator.GetEvent<LabelTypeChangedEvent>();
			}
		}

		private LabelTypeChangedEvent LabelTypeChangedEvent { get; set; }

		#endregion // Public Properties


		#region Private Properties

		[Import]
		private ISKUService CassetteService
		{
			get { return _cassetteService; }
			set
			{
				_cassetteService = value;
				SetAvailableTypes();
			}
		}

		[Import]
		private IJobFileService JobFileService 
		{ 
			get { return _jobfileService; } 
			set 
			{ 
				_jobfileService = value; 
			} 
		}

		#endregion // Private Properties

		#region Notificatin Handlers

		/// <summary>
		/// Adapters that let event payloads of different types trigger the same rebuild; the
		/// payload is ignored.
		/// </summary>
		private void SetAvailableTypes(IGenericPrinter<DLS.Runtime.IConsumable> printer)
		{
			SetAvailableTypes();
		}

		private void SetAvailableTypes(DLS.Runtime.IConsumable cassette)
		{
			SetAvailableTypes();
		}

		private void SetAvailableTypes(bool loaded)
		{
			SetAvailableTypes();
		}

		private void SetAvailableTypes()
		{
			// Nothing can be filtered until both services are imported.
			if (CassetteService == null || PrinterService == null)
				return;
			var printer = PrinterService.CurrentPrinter;
			DLS.Runtime.IConsumable consumable = CassetteService.CurrentSKU;

			// With no printer or consumable no type is usable, so the list is emptied but
			// CurrentLabelType is kept.
			if (printer == null || consumable == null)
			{
				_availableTypes.Clear();
				return;
			}

			ILabelType currentType = CurrentLabelType;

			_availableTypes.Clear();
			foreach (var type in AllLabelTypes)
			{
				// A type qualifies when its layout shares a value with the consumable's layout
				// type, the printer accepts the SKU, and neither the label ID nor the printer
				// driver is excluded. The SKU test does not depend on the type, so an incompatible
				// SKU leaves the list empty.
				if (type.LabelLayout.ValueInCommon(consumable.LabelLayoutType)
					&& printer.CompatibleConsumables.IsSKUCompatible(consumable.SKU)
					&& !type.ExcludedSKUs.Contains(consumable.LabelID)
					&& !type.ExcludedPrinters.Contains(printer.DriverName))
				{
					_availableTypes.Add(type);
				}
			}

			// The previous type is re-applied only if it passed the filter; otherwise
			// CurrentLabelType stays as it was even though it is no longer listed.
			if (AvailableLabelTypes.Contains(currentType))
			{
				if (!currentType.Equals(CurrentLabelType))
				{
					CurrentLabelType = currentType;
				}
			}
		}

		#endregion // Notificatin Handlers

		#region Interface methods/properties

        /// <summary>
        /// Used when opening/saving job files
        /// </summary>
		public string FileDialogFilter
		{
			get
			{
				// For a single extension E the result is the JobFiles resource text followed by "
				// (*E)|*E;", where the text before the pipe is shown and the text after it holds
				// the patterns.
				string filter = Properties.Resources.JobFiles;
				string extensions = "(";
				string values = "";

				foreach (var ext in JobFileExtensions)
				{
					string pattern = string.Format("*{0};", ext);
					extensions += pattern;
					string space = ";";
					if (string.IsNullOrEmpty(values))
						space = "";

					values += string.Format("{0}{1}", space, pattern);
				}
				
				// Drops the separator left after the last pattern inside the parentheses.
				extensions = extensions.TrimEnd(new[] {';' });
				extensions += ")";

				filter += string.Format(" {0}|{1}", extensions, values);
				return filter;
			}
		}

		/// <summary>
		/// Gets the job file extensions
		/// </summary>
		public List<string> JobFileExtensions
		{
			get
			{
				// Built once from AllLabelTypes and cached, so label types imported later are not
				// listed.
				if (_jobFileExtensions == null)
				{
					_jobFileExtensions = new List<string>();
					foreach (var type in AllLabelTypes)
					{
						_jobFileExtensions.Add(type.FileExtension);
					}
				}
				return _jobFileExtensions;
			}
		}

		public ILabelType CurrentLabelType
		{
			get { return _labelType; }
			set
			{
				if( value != null )
				{
                    //only update when we change label types
					if ( value != _labelType )
					{
						// Logging and the save prompt run only for a different instance, compared
						// by reference; assigning the same type again still runs the printer check
						// and publishes the event.
						string message = string.Format("LabelType changed to: {0}", value.DisplayName);
						Logger.Info(message);

						//Only prompt if there is no file being loaded
						if (!JobFileService.IsJobFileLoading())
						{
							JobFileService.PromptUserToSaveWork(false);
						}
					}

					_labelType = value;

					//ensure we don't stay on an excluded printer
					// When no other printer takes the layout, the printer stays (a null printer is
					// ignored) and the change is still announced.
					if (PrinterService.CurrentPrinter != null
						&& _labelType.ExcludedPrinters.Contains(PrinterService.CurrentPrinter.DriverName))
					{
						// Picks the first printer whose supported layouts include every flag of
						// the new layout and that the type does not exclude; FirstOrDefault yields
						// null when none match.
						PrinterService.CurrentPrinter =
							PrinterService.Printers.Where(p => p.CompatibleConsumables.LabelLayoutTypesSupported.HasFlag(_labelType.LabelLayout)
								&& !_labelType.ExcludedPrinters.Contains(p.DriverName)).FirstOrDefault();
					}

					LabelTypeChangedEvent.Publish(value);
				}
			}
		}

		/// <summary>
		/// When save is true and no job file is loading, the user is prompted, and a false result
		/// cancels the change before the dirty count is updated. When save is false, the setter can
		/// still prompt.
		/// </summary>
		public void SetLabelType(ILabelType type, bool save)
		{
			if (type != null)
			{
				if (save)
				{
					if (!JobFileService.IsJobFileLoading())
					{
						bool saved = JobFileService.PromptUserToSaveWork(true);
						if (!saved)
							return;
					}
				}

                //Only mark dirty if the user selected to mark dirty
				if (save)
				{
					JobFileService.UpdateDirtyFlagCount();
				}

				CurrentLabelType = type;
			}
		}

		public System.Collections.ObjectModel.ObservableCollection<ILabelType> AvailableLabelTypes
		{
			get { return _availableTypes; }
		}

		/// <summary>
		/// Throws InvalidOperationException when no type has the name.
		/// </summary>
		private ILabelType LabelTypeFromMetadataName(string name)
		{
			return AllLabelTypes.First(s => s.MetadataName == name);
		}

		public ToolBoxItems GetToolBoxItemList
		{
			get
			{
				if(_labelType != null)
					return _labelType.ToolBoxItemList;
				return 0;
			}
		}

		#region Import by string

		/// <summary>
		/// Returns null when the editor matches no type or more than one; the display and metadata
		/// name lookups below follow the same rule.
		/// </summary>
		public ILabelType GetLabelTypeFromString(string editor)
		{
			var list = AllLabelTypes.Cast<ILabelType>().Where(type => type.Editor == editor);
			if (list.Count() != 1)
				return null;

			return list.First();
		}

		public ILabelType GetLabelTypeFromDisplayName(string displayName)
		{
			var list = AllLabelTypes.Cast<ILabelType>().Where(type => type.DisplayName == displayName);
			if (list.Count() != 1)
				return null;

			return list.First();
		}

		public ILabelType GetLabelTypeFromMetadataName(string metadataName)
		{
			var list = AllLabelTypes.Cast<ILabelType>().Where(type => type.MetadataName == metadataName);
			if (list.Count() != 1)
				return null;

			return list.First();
		}

		/// <summary>
		/// Matches ignoring case under the current culture; it throws InvalidOperationException
		/// when nothing matches and returns the first of several matches.
		/// </summary>
		public ILabelType GetLabelTypeFromJobFileExtension(string jobFileExtension)
		{
			return AllLabelTypes.First(type =>
				type.FileExtension.Equals(jobFileExtension, StringComparison.CurrentCultureIgnoreCase));
		}

		public ILabelType GetLabelTypeFromTemplateFileExtension(string templateFileExtension)
		{
			return AllLabelTypes.First(type =>
				type.TemplateExtension.Equals(templateFileExtension, StringComparison.CurrentCultureIgnoreCase));
		}

		#endregion

		#endregion // Interface methods/properties

		#region Private Member Variables

		private ILabelType _labelType;

		private IEventAggregator _aggregator;

		private IPrinterService _printer;

		private ISKUService _cassetteService;

		private IJobFileService _jobfileService;

		private System.Collections.ObjectModel.ObservableCollection<ILabelType> _availableTypes = new System.Collections.ObjectModel.ObservableCollection<ILabelType>();
		private List<string> _jobFileExtensions;

		#endregion // Variables
	}
}
