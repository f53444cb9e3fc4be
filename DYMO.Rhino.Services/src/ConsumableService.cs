/*
 * Tracks which label cassette is selected for the current printer and label type, which cassettes
 * the editor may offer, the margin that goes with the selection, and a short recent list kept in
 * application settings. MEF property imports and Prism event subscriptions drive it. Setting the
 * printer or label-type service rebuilds the available list, and setting the settings service
 * loads the recent list and restores the saved selection. Printer, label-type, print, save and
 * inserted-cassette events refresh the matching state. Assigning CurrentSKU wraps its update of
 * the related DZ cassette and margin in the current strategy's pre and post hooks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using DYMO.DLS.Runtime;
using Microsoft.Practices.Prism.Events;


using DYMO.Prism.Common.Interfaces;
using DYMO.Printer.Communication.Base;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Cassettes;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Labels.LabelFactories;
using DYMO.Rhino.Common.Settings;
using DYMO.Rhino.Services.ConsumableServiceStrategies;


namespace DYMO.Rhino.Services
{
	/// <summary>
	/// The Consumable service handles all aspects of the business logic dealing with cassette.
	/// The main tasks being deciding if a cassette is in stock and also what the cassette's 
	/// characteristics (size, region, margins) are
	/// </summary>

	[Export(typeof(ISKUService))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class ConsumableService : ISKUService
	{
		#region Fields
		/// <summary>
		/// Cap on RecentSKUs; when a new entry would push the count past six, the oldest entry at
		/// index 0 is dropped first.
		/// </summary>
		private const int MAX_RECENT_CASSETTES = 6;

		/// <summary>
		/// Backing field for RelatedDZSKU: either CurrentSKU itself when it is a DZ cassette, or
		/// the first DZ cassette in AllSKUs sharing its LabelID.
		/// </summary>
		private IDZConsumable _DZsku;
		private IConsumable _currentsku;
		/// <summary>
		/// Replaced with a new instance rather than edited, so a reference taken earlier from
		/// AvailableSKUs keeps showing the old list.
		/// </summary>
		private ObservableCollection<IConsumable> _availableSKUs = new ObservableCollection<IConsumable>();
		private IConsumableServiceStrategy _currentStrategy;
		private IEventAggregator _eventAggregator;
		private IPrinterService _printerService;
		private ILabelTypeService _labelTypeService;
		private IApplicationSettings _appSettingsService;
		private ObservableCollection<IConsumable> _recentSKUs;
		/// <summary>
		/// Zero unless both a cassette and a printer service are set; recomputed only by
		/// SetCurrentMargin.
		/// </summary>
		private DYMO.DLS.Runtime.Thickness _currentMargin;
		private IDZConsumable _cassetteInPrinter;
		#endregion

		#region Constructor


		/// <summary>
		/// With no importing constructor, MEF uses this one and then fills the imported properties,
		/// whose setters do the remaining wiring.
		/// </summary>
		public ConsumableService()
		{
			LoadAllSKUs();
		}

		/// <summary>
		/// For manual construction: only the standard strategy is registered, and assigning
		/// EventAggregator through its setter makes the event subscriptions here too.
		/// </summary>
		public ConsumableService(IDYMOLogging logger, IEventAggregator aggregator)
		{
			Logger = logger;
			EventAggregator = aggregator;
			LoadAllSKUs();

			Strategies = new List<IConsumableServiceStrategy>();
			Strategies.Add(new StandardStrategy(logger, aggregator));

		}
		#endregion

		#region Properties
		[ImportMany]
		List<IConsumableServiceStrategy> Strategies { get; set; }

		[Import]
		IDYMOLogging Logger { get; set; }

		/// <summary>
		/// Every assignment subscribes all five handlers on the new aggregator.
		/// </summary>
		[Import]
		IEventAggregator EventAggregator
		{
			get { return _eventAggregator; }
			set
			{
				_eventAggregator = value;
				_eventAggregator.GetEvent<PrinterChangedEvent>().Subscribe(HandlePrinterChanged);
				_eventAggregator.GetEvent<LabelPrintedEvent>().Subscribe(HandleLabelPrinted);
				_eventAggregator.GetEvent<DYMO.Rhino.Common.Events.JobFileSavedEvent>().Subscribe(HandleJobFileSaved);

				_eventAggregator.GetEvent<LabelTypeChangedEvent>().Subscribe(HandleLabelTypeChanged);

				_eventAggregator.GetEvent<InsertedCassetteChangedEvent>().Subscribe(HandleInsertedCassetteChanged);
			}
		}

		/// <summary>
		/// This setter and the label-type setter both call SetAvailableSKUs, which does nothing
		/// until both services are set, so the list is built by whichever import arrives second.
		/// </summary>
		[Import]
		IPrinterService PrinterService
		{
			get { return _printerService; }
			set
			{
				_printerService = value;
				SetAvailableSKUs();
			}
		}

		[Import]
		ILabelTypeService LabelTypeService
		{
			get { return _labelTypeService; }
			set 
			{
				_labelTypeService = value;
				SetAvailableSKUs(); 			
			}
		}

		/// <summary>
		/// The recent list is loaded before the saved cassette is restored; SetSavedSKU acts only
		/// while CurrentSKU is still null.
		/// </summary>
		[Import]
		IApplicationSettings AppSettingsService
		{
			get { return _appSettingsService; }
			set
			{
				_appSettingsService = value;
				LoadRecentSKUs();
				SetSavedSKU();
			}
		}

		void HandlePrinterChanged(IGenericPrinter<IConsumable> printer)
		{
			//This method is called BEFORE the printer properties are set so we can't count on the printer
			// object being in a good state (properties aren'tset yet)
			SetAvailableSKUs();
			// Reads PrinterService.CurrentPrinter rather than the event argument.
			SetCassetteInPrinter();
			// A cassette the new printer cannot use is replaced by the printer's default, which
			// goes through CurrentSKU's setter and the strategy hooks.
			if (CurrentSKU != null && 
				!printer.CompatibleConsumables.IsSKUCompatible(CurrentSKU.SKU))
			{
				CurrentSKU = printer.DefaultConsumable;
			}
			// Runs even when the selection was kept, because the setter recomputes the margin only
			// on an actual change.
			SetCurrentMargin();
		}

		/// <summary>
		/// to add the cassette to the internal list of Recently use cassettes when the label just be saved
		/// </summary>
		/// <param name="jf"></param>
		private void HandleJobFileSaved(DYMO.Rhino.Common.JobFile.JobFile jf)
		{
			UpdateRecentCassettes();
		}


		/// <summary>
		/// to add the recently use cassettes to the list when the  label just be printed 
		/// </summary>
		/// <param name="printer"></param>
		private void HandleLabelPrinted(IGenericPrinter<IConsumable> printer)
		{
			UpdateRecentCassettes();
		}

		private void HandleLabelTypeChanged(ILabelType type)
		{
			SetAvailableSKUs();
		}

		/// <summary>
		/// Takes the cassette from the event instead of querying the printer, as
		/// SetCassetteInPrinter does.
		/// </summary>
		private void HandleInsertedCassetteChanged(DZConsumable cassette)
		{
			CassetteInPrinter = cassette;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Moves CurrentSKU to the end of the recent list, then saves the whole list. Example:
		/// entries A B C D E F with C selected gives five after removal, no trim, then A B D E F C;
		/// with a new G, A is dropped to give B C D E F G.
		/// </summary>
		private void UpdateRecentCassettes()
		{
			// With no cassette chosen there is nothing to remember.
			if (CurrentSKU == null)
				return;
			if (RecentSKUs.Contains(CurrentSKU))
			{
				RecentSKUs.Remove(CurrentSKU);
			}
			if (RecentSKUs.Count >= MAX_RECENT_CASSETTES)
			{
				RecentSKUs.RemoveAt(0);
			}
			RecentSKUs.Add(CurrentSKU);

			// Saved as SKU strings; LoadRecentSKUs maps them back by SKU, falling back to LabelID.
			StringCollection cassettes = new StringCollection();
			foreach (IConsumable item in RecentSKUs)
			{
				cassettes.Add(item.SKU);
			}

			AppSettingsService.SetValue(SettingsKeys.RECENTLY_USED_CASSETTES, cassettes);
		}
		#endregion

		#region ISKUService members

		/// <summary>
		/// Filled by LoadAllSKUs from a fixed set of names.
		/// </summary>
		public ConsumableList<IConsumable> AllSKUs {get; private set;}

        public ObservableCollection<IConsumable> AvailableSKUs
        {
            get
            {
                _availableSKUs.OrderBy(p => p.LabelID);
                return _availableSKUs;
            }
        }


		/// <summary>
		/// Created on first access, so the loading and updating code never sees null.
		/// </summary>
		public ObservableCollection<IConsumable> RecentSKUs
		{
			get
			{
				if (_recentSKUs == null)
				{
					_recentSKUs = new ObservableCollection<IConsumable>();
				}
				return _recentSKUs;
			}
		}


		public ObservableCollection<ISheetConsumable> AllSheet { get; private set; }

		/// <summary>
		/// Until both services are set, the previous list stays. When both are set, the list comes
		/// from the current strategy through the two-argument overload.
		/// </summary>
		private void SetAvailableSKUs()
		{
			if (this.PrinterService == null || this.LabelTypeService == null)
			{
				return;
			}
			_availableSKUs = GetAvailableSKUsForEditor(this.LabelTypeService.CurrentLabelType, this.PrinterService.CurrentPrinter);
		}

		public IDZConsumable RelatedDZSKU
		{
			get
			{
				return _DZsku;
			}
			set
			{
				if (_DZsku != value)
				{
					_DZsku = value;
				}
			}
		}

		public IConsumable CurrentSKU
		{
			get
			{
				return _currentsku;
			}
			set
			{
				//The current strategy can be null so we first need to make sure someone fixes this
				//situation before continuing
				if (_currentStrategy == null)
				{
					SetCurrentStrategy(DYMO.Rhino.Common.Enums.EConsumableStrategyType.Standard);
                }

                // PreCassetteChanged runs even when the value is unchanged.
                _currentStrategy.PreCassetteChanged(value);
				
				if (_currentsku != value)
				{
					_currentsku = value;
					if (value is IDZConsumable)
					{
						RelatedDZSKU = _currentsku as IDZConsumable;
					}
					else
					{
						// A non-DZ cassette is paired with the first DZ cassette in AllSKUs having
						// the same LabelID, or null when none matches.
						RelatedDZSKU = AllSKUs.OfType<IDZConsumable>().Where(sku => sku.LabelID == _currentsku.LabelID).FirstOrDefault();
					}

					SetCurrentMargin();
				}
				// Runs on every assignment; the strategy receives SetCurrentMargin so it can
				// refresh the margin itself.
				_currentStrategy.PostCassetteChanged(value, new Action(this.SetCurrentMargin));
			}
		}

		public DYMO.DLS.Runtime.Thickness CurrentMargin
		{
			get
			{
				return _currentMargin;
			}
		}

		public ObservableCollection<IConsumable> GetAvailableSKUsForEditor(ILabelType type, IGenericPrinter<IConsumable> printer)
		{
			return GetAvailableSKUsForEditor(type, printer, true);
		}

		/// <summary>
		/// With no printer, every cassette in AllSKUs is returned. With a printer but no label
		/// type, every cassette compatible with that printer is returned. Otherwise a strategy
		/// decides.
		/// </summary>
		public ObservableCollection<IConsumable> GetAvailableSKUsForEditor(ILabelType type, IGenericPrinter<IConsumable> printer, bool useCurrentStrategy)
		{
            ObservableCollection<IConsumable> newList = new ObservableCollection<IConsumable>();
			if (printer == null)
			{
				_availableSKUs = new ObservableCollection<IConsumable>();
                foreach (IConsumable consumable in AllSKUs)
                {
                    newList.Add(consumable);
                }
				return newList;
			}
			else if (type == null)
			{
				_availableSKUs = new ObservableCollection<IConsumable>();
                foreach (IConsumable consumable in printer.CompatibleConsumables)
                {
                    newList.Add(consumable);
                }
				return newList;
			}
			// Passing false forces the standard strategy even when another one is current.
			if (useCurrentStrategy)
			{
				// Until a cassette has been chosen no strategy is current, and the standard one
				// answers, as it does for the first cassette.
				newList = (_currentStrategy ?? Strategies.First(p => p.StrategyType == EConsumableStrategyType.Standard)).GetAvailableSKUsForEditor(type, printer);
			}
			else
			{
                // First throws InvalidOperationException if no standard strategy is registered.
                newList = Strategies.Where((p => p.StrategyType == EConsumableStrategyType.Standard)).First().GetAvailableSKUsForEditor(type, printer);
			}
			return newList;
        }

        /// <summary>
        /// Keeps the printer's compatible cassettes that have paper info. When a label type is
        /// given, each must also have a layout matching a flag of layoutType and a LabelID the type
        /// does not exclude, and the type must not exclude the printer's driver name. Example: a
        /// layoutType with flags A and B keeps a cassette whose layout is B.
        /// </summary>
        public ObservableCollection<IConsumable> GetAvailableSKUsForEditor(ILabelType type, DYMO.Common.ELabelLayoutType layoutType, IGenericPrinter<IConsumable> printer)
        {
            IEnumerable<IConsumable> sublist = printer.CompatibleConsumables.Cast<IConsumable>().Where(
                 sku => sku.InternalPaperInfo != null && (type == null
                    || layoutType.HasFlag(sku.LabelLayoutType))
                    && (type == null || !type.ExcludedSKUs.Contains(sku.LabelID))
                    && (type == null || !type.ExcludedPrinters.Contains(printer.DriverName)));
            ObservableCollection<IConsumable> newList = new ObservableCollection<IConsumable>();
            foreach (IConsumable consumable in sublist)
            {
                newList.Add(consumable);
            }

            return newList;
        }
		/// <summary>
		/// An unmatched type leaves _currentStrategy null, and the next CurrentSKU assignment then
		/// falls back to Standard.
		/// </summary>
		public void SetCurrentStrategy(EConsumableStrategyType strategyType)
		{
			_currentStrategy = Strategies.Cast<IConsumableServiceStrategy>().Where(strat => strat.StrategyType == strategyType).FirstOrDefault();
			SetAvailableSKUs();
		}

		/// <summary>
		/// Selects the standard strategy and rebuilds the list before restoring the saved cassette,
		/// so the restore searches the fresh list.
		/// </summary>
		public void Ininitialize()
		{
			SetCurrentStrategy(EConsumableStrategyType.Standard);
			SetSavedSKU();
		}

		/// <summary>
		/// Resetting to zero first means the margin is zero when there is no selection or no
		/// printer service.
		/// </summary>
		private void SetCurrentMargin()
		{
			_currentMargin = new DYMO.DLS.Runtime.Thickness(0);
			if (CurrentSKU != null && PrinterService != null)
			{
				// RelatedDZSKU may be null when no DZ cassette shares the selected LabelID.
				_currentMargin = LabelFactoryHelper.GetCurrentMargin(RelatedDZSKU);

			}
		}

		/// <summary>
		/// This property stores the cassette that is currently inserted in the printer (if any)
		/// </summary>
		public IDZConsumable CassetteInPrinter
		{
			get
			{
				return _cassetteInPrinter;
			}
			private set
			{
				_cassetteInPrinter = value;
			} 
		}

		# endregion
		#region Consumable List helper
		/// <summary>
		/// Cleared first, so a printer without a communication library leaves it null;
		/// PrinterService must be set.
		/// </summary>
		void SetCassetteInPrinter()
		{
			CassetteInPrinter  = null;
			if(PrinterService.CurrentPrinter is IPrinterCommunication &&
				(PrinterService.CurrentPrinter as IPrinterCommunication).CommunicationLibrary != null)
			{
				CassetteInPrinter = (PrinterService.CurrentPrinter as IPrinterCommunication).CommunicationLibrary.InsertedCassette;
			}
		}


        void LoadAllSKUs()
		{
			AllSKUs = new ConsumableList<IConsumable>(new string[] { "DYMO XTL 500", "DYMO XTL 300", "DYMO LabelWriter 4XL", "RHINO 6000" });
		}

		void LoadRecentSKUs()
		{

			// Each stored string is matched by SKU first, then by LabelID; strings matching
			// neither are skipped.
			StringCollection recentCassettes = AppSettingsService.GetValue(SettingsKeys.RECENTLY_USED_CASSETTES) as StringCollection;
			if (recentCassettes != null)
			{
				foreach (string sku in recentCassettes)
				{
					// find cassettes by SKU
					IConsumable loadToRecentSKUs = AllSKUs.Where(p => p.SKU == sku).FirstOrDefault();
					// if not found, try LabelID
					if (loadToRecentSKUs == null)
					{
						loadToRecentSKUs = AllSKUs.Where(p => p.LabelID == sku).FirstOrDefault();
					}
					if (loadToRecentSKUs != null)
					{
						RecentSKUs.Add(loadToRecentSKUs);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing once a cassette is selected.
		/// </summary>
		void SetSavedSKU()
		{
			if (CurrentSKU == null)
			{
				// With an empty value, the first label cassette in the available list is chosen.
				// If none exists, First throws, the exception is swallowed and the selection stays
				// null.
				string _savedSKU = (string)AppSettingsService.GetValue(SettingsKeys.INI_CASSETTE_SELECTION);
				//if cassette settings value from INI file or database is empty
				// --> select first AVAILABLE cassette from the Label.Weight 2 or 3 list
				if (string.IsNullOrEmpty(_savedSKU))
				{
					if (_availableSKUs.Count > 0)
					{
						// [MSD-1858] Cannot restore previous cassette after crash
						try
						{
							CurrentSKU = _availableSKUs.Where(s => s.ConsumableType == EConsumableType.LabelCassette).First() as IDZConsumable;
						}
						catch (InvalidOperationException)
						{
						}
					}
                    else
                    {
                        CurrentSKU = null;
                        return;
                    }
				}
				else
				{
					//label service section - label size setting was restored
					// --> cassette settings value looks for NOT IN label factory list
					// --> restores ALL cassette list (from the Label.Weight 2 or 3 list)
					if (LabelTypeService != null)
					{
                        try
                        {
                            if (_availableSKUs != null || _availableSKUs.Count == 0)
							{
								// A saved value is matched against the available list by LabelID.
								CurrentSKU = _availableSKUs.Where(p => p.LabelID == _savedSKU).First();
							}
                        }
						catch (InvalidOperationException)
						{
							// With no match, AllSKUs is reloaded and its first label cassette is
							// chosen; the as-cast yields null for a cassette that is not DZ.
							try
							{
								LoadAllSKUs();
								CurrentSKU = AllSKUs.Where(s => s.ConsumableType == EConsumableType.LabelCassette).First() as IDZConsumable;
							}
							catch (InvalidOperationException)
							{
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null rather than an empty list when AllSKUs is empty or nothing is selected;
		/// otherwise looks up by the current cassette's LabelID.
		/// </summary>
		public List<T> GetLinkedComsumableListWithCurrentCassette<T>() where T : IConsumable
		{
			if (AllSKUs == null || AllSKUs.Count <= 0)
				return null;

			if (CurrentSKU == null)
				return null;

			return AllSKUs.GetLinkedComsumableListWithCurrentCassette<T>(CurrentSKU.LabelID);
		}

		/// <summary>
		/// Returns null rather than an empty list when AllSKUs is null or empty.
		/// </summary>
		public IConsumableList<T> GetComsumableListbyDriverName<T>(string drivername) where T : IConsumable
		{
			if (AllSKUs == null || AllSKUs.Count <= 0)
				return null;

			return AllSKUs.GetComsumableListbyDriverName<T>(drivername);
		}

		#endregion
	}
}
