/*
 * Generic view model for breaker label editors. It exposes the breaker count, per-pole length and
 * pole totals, all computed from the editor state. It re-raises change notifications from the
 * model and from EditorStatePropertyChangedEvent so bound views refresh those derived values.
 * Initialize creates the lazy commands, runs base initialization, then builds a
 * BreakerPoleFormattingBarHelper whose bar binds back to this view model's properties and
 * commands. The poles popup opens through the show commands, takes the element's DataContext as
 * the selected breaker, and is suppressed while the main window is inactive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using DYMO.Common;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Settings;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.MVVM;


namespace DYMO.Rhino.Common.EditorBaseClasses
{
	/// <summary>
	/// T must have a parameterless constructor, and U is a model over T; both constraints require
	/// new().
	/// </summary>
	public class BaseBreakerEditorViewModel<T, U> : AutoLayoutEditorViewModel<T, U>
		where T : BaseBreakerEditorState, new()
		where U : BaseBreakerEditorModel<T>, new()
	{
		#region Fields

		private bool _suppressRender;
		private bool _showAllBreakers;
		private Lazy<DelegateCommand> _showAllBreakersCommand;
		private Lazy<DelegateCommand<BreakerDescriptor>> _setActiveBreakerCommand;
		private Lazy<DelegateCommand<double>> _setValueToAllBreakersCommand;

		private bool _suppressBreakerPoleBarPopup;
		private Lazy<DelegateCommand<object>> _showPolesPopupRelaxedCommand;
		private Lazy<DelegateCommand<object>> _showPolesPopupImmediateCommand;
		private Lazy<DelegateCommand> _hidePolesPopupCommand;

		private BreakerDescriptor _currentSelectedBreaker;
		private List<double> _validPoleSelectionList;
		#endregion

		#region Lifecycle Management

		public override void Initialize()
		{
			
			// The command fields are assigned before base.Initialize, so any command property read
			// during base initialization finds a Lazy rather than null; each command object is
			// created only on first read. Passing false makes this Lazy not thread-safe, so it
			// should be read on one thread.
			_setActiveBreakerCommand = 
				new Lazy<DelegateCommand<BreakerDescriptor>>(() => new DelegateCommand<BreakerDescriptor>(DoSetActiveBreaker), false);
			_showAllBreakersCommand = 
				new Lazy<DelegateCommand>(() => new DelegateCommand(DoShowAllBreakers));
			_setValueToAllBreakersCommand = 
				new Lazy<DelegateCommand<double>>(() => new DelegateCommand<double>(SetValueToAllBreakers));

			_showPolesPopupRelaxedCommand = 
				new Lazy<DelegateCommand<object>>(() => new DelegateCommand<object>(ShowPolesPopupRelaxed));
			_showPolesPopupImmediateCommand = 
				new Lazy<DelegateCommand<object>>(() => new DelegateCommand<object>(ShowPolesPopupImmediate));
			_hidePolesPopupCommand = 
				new Lazy<DelegateCommand>(() => new DelegateCommand(HidePolesPopup));
			
			base.Initialize();

			// Runs last because the bar's bindings target the command properties set up above.
			InitializeBreakerPoleFormattingBar();
		}

		public override void Dispose()
		{
			// PoleBarHelper is created in Initialize, so Initialize must have run before Dispose.
			PoleBarHelper.Dispose();
			base.Dispose();
		}

		protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }
		protected HomePageToggledEvent HomePageToggledEvent { get; set; }

		protected override void SubscribeToEvents()
		{
			base.SubscribeToEvents();
			_model.PropertyChanged += _model_PropertyChanged;
			// The event instances are kept in properties so UnsubscribeToEvents detaches from the
			// same objects.
			EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
			EditorStatePropertyChangedEvent.Subscribe(HandleEditorStatePropertyChanged);
			HomePageToggledEvent = EventAggregator.GetEvent<HomePageToggledEvent>();
			HomePageToggledEvent.Subscribe(HomePageToggled);
			
			// This event is not stored; UnsubscribeToEvents looks it up again from the aggregator.
			EventAggregator.GetEvent<ApplicationSettingChangedEvent>().Subscribe(OnApplicationSettingChanged);

			// MainWindow resolves lazily to the first open application window.
			MainWindow.Deactivated += MainWindow_Deactivated;
			MainWindow.Activated += MainWindow_Activated;
		}
		
		protected override void UnsubscribeToEvents()
		{
			base.UnsubscribeToEvents();

			// Each detach has its own try block, so a null reference in one step does not skip the
			// remaining detaches.
			try
			{
				_model.PropertyChanged -= _model_PropertyChanged;
			}
			catch (NullReferenceException) { }
			
			try
			{
				EditorStatePropertyChangedEvent.Unsubscribe(HandleEditorStatePropertyChanged);
			}
			catch (NullReferenceException) { }

			try
			{
				HomePageToggledEvent.Unsubscribe(HomePageToggled);
			}
			catch (NullReferenceException) { }

			try
			{
				EventAggregator.GetEvent<ApplicationSettingChangedEvent>().Unsubscribe(OnApplicationSettingChanged);
			}
			catch (NullReferenceException) { }
			
			try
			{
				MainWindow.Deactivated -= MainWindow_Deactivated;
			}
			catch (NullReferenceException) { }

			try
			{
				MainWindow.Activated -= MainWindow_Activated;
			}
			catch (NullReferenceException) { }
		}

		#endregion

		void _model_PropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			// A new current label can change every dimension-derived value, so all of them are
			// re-raised together.
			if (args.PropertyName == "CurrentLabel")
			{
				OnPropertyChanged("BreakerLength");
				OnPropertyChanged("BreakerNumberWithPoles");
				OnPropertyChanged("TotalLengthIncrement");
				OnPropertyChanged("PrintableArea");
				OnPropertyChanged("TotalBreakerLength");
				OnPropertyChanged("BreakerNumber");
				OnPropertyChanged("BreakerStackVisualData");
			}
		}

		void HandleEditorStatePropertyChanged(EditorStateChanges changes)
		{
			// Only breaker-list and breaker-length changes matter here; other names are ignored. A
			// name that appears twice raises its notifications twice.
			if (changes.ChangedProperties.Count > 0)
			{
				foreach (string change in changes.ChangedProperties)
				{
					if (change.Equals("BreakerList") || change.Equals("BreakerListString"))
					{
						OnPropertyChanged("BreakerNumberWithPoles");
						OnPropertyChanged("TotalLengthIncrement");
						OnPropertyChanged("BreakerStackVisualData");
						OnPropertyChanged("BreakerNumber");
						OnPropertyChanged("MinLabelLength");
						OnPropertyChanged("MaxLabelLength");
						OnPropertyChanged("TotalBreakerLength");
					}
					else if (change.Equals("BreakerLength"))
					{
						OnPropertyChanged("BreakerStackVisualData");
						OnPropertyChanged("TotalBreakerLength");
					}
				}
			}
		}

		protected virtual void HomePageToggled(bool status)
		{
			// The wait cursor shows for the whole call, whatever the value of status; only true
			// closes the bar.
			using(new WaitCursor())
			{
				if (status)
				{
					PoleBarHelper.CloseFormattingBar();
				}
			}
		}

		void MainWindow_Deactivated(object sender, EventArgs e)
		{
			// Suppression stops the hover commands from reopening the bar while another window has
			// focus; Activated clears it again.
			PoleBarHelper.CloseFormattingBar();
			SuppressBreakerPoleBarPopup = true;
		}

		void MainWindow_Activated(object sender, EventArgs e)
		{
			SuppressBreakerPoleBarPopup = false;
		}

		private Window MainWindow
		{
			// Null if the application has no windows open when this is first read.
			get { return _mainWindow.Value; }
		}


		public virtual Orientation AllBreakerPopupOrientation { get{ return Orientation.Horizontal;} }
		public virtual PlacementMode PopupPlacement { get { return PlacementMode.Bottom; } }

		#region Properties

		public int BreakerNumber
		{
			// Counts breaker descriptors, not poles; BreakerNumberWithPoles counts poles.
			get { return EditorState.BreakerList.Count; }
			set
			{
				Mouse.OverrideCursor = Cursors.Wait;
				// Values outside [MinNumberOfBreakers, MaxNumberOfBreakers] are ignored. With the
				// default limits of 0 and 0, only 0 is accepted.
				if (value >= MinNumberOfBreakers && value <= MaxNumberOfBreakers)
				{
					_model.AdjustNumber(value);
				}
				Mouse.OverrideCursor = null;
			}
		}

		public double BreakerNumberWithPoles
		{
			get
			{
				// Sums the poles over a temporary list built from the state. For example, breakers
				// with 1, 2 and 3 poles give 6.
				return EditorState.CreateTemporaryBreakerList().Sum(breaker => breaker.NumberOfPoles);
			}
		}

		public double BreakerLength
		{
			get { return EditorState.BreakerLength;}
			set
			{
				EditorState.BreakerLength = value;
				OnPropertyChanged("BreakerLength");
			}
		}

		public double TotalBreakerLength
		{
			// Total = poles × per-pole length. For example, 6 poles × 1440 gives 8640.
			get{ return BreakerNumberWithPoles*EditorState.BreakerLength; }
			set
			{
				// Inverse of the getter: 8640 / 6 gives 1440 per pole. With zero poles, the
				// division stores Infinity, or NaN for a value of 0.
				EditorState.BreakerLength = value/BreakerNumberWithPoles;
				OnPropertyChanged("TotalBreakerLength");
			}
		}

		public double TotalLengthIncrement
		{
			// Scales the base Increment by the pole count. It is re-raised when the measure unit
			// changes.
			get{ return Increment*BreakerNumberWithPoles;}
		}

		private void OnApplicationSettingChanged(string s)
		{
			// Only the measure-unit key re-raises TotalLengthIncrement; every other setting key is
			// ignored.
			if (s.Equals(SettingsKeys.MEASURE_UNIT))
			{
				OnPropertyChanged("TotalLengthIncrement");
			}
		}

		public bool SuppressRender
		{
			get { return _suppressRender; }
			set
			{
				_suppressRender = value;
				OnPropertyChanged("SuppressRender");
			}
		}

		public RangeObservableCollection<BreakerDescriptor> BreakerStackVisualData
		{
			// Returns the state's own collection instance, so bound views see in-place edits
			// without a property notification.
			get{ return EditorState.BreakerList; }
		}

		public bool SymmetricLabel
		{
			get{ return _model.SymmetricLabel; }
			set
			{
				_model.SymmetricLabel = value;
				OnPropertyChanged("SymmetricLabel");
			}
		}
		
		public bool ShowAllBreakers
		{
			get{ return _showAllBreakers; }
			set
			{
				_showAllBreakers = value;
				OnPropertyChanged("ShowAllBreakers");
			}
		}
		#endregion

		#region Commands

		public ICommand ShowAllBreakersCommand
		{
			get { return _showAllBreakersCommand.Value; }
		}
		private void DoShowAllBreakers()
		{
			ShowAllBreakers = true;
		}

		public ICommand SetActiveBreakerCommand 
		{
			get { return _setActiveBreakerCommand.Value; }
		}

		private void DoSetActiveBreaker(BreakerDescriptor b)
		{
			CurrentSelectedBreaker = b;
		}


		public ICommand SetValueToAllBreakersCommand
		{
			get { return _setValueToAllBreakersCommand.Value; }
		}

		private void SetValueToAllBreakers(double value)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				// SuppressRender stays true for the whole bulk update. The finally block restores
				// it and the cursor even if ApplyValueToAllBreakers throws.
				SuppressRender = true;
				_model.ApplyValueToAllBreakers(value);
			}
			finally
			{
				SuppressRender = false;
				Mouse.OverrideCursor = null;
			}
		}
		#endregion
	
		public BreakerPoleFormattingBarHelper  PoleBarHelper { get; set;}
		private void InitializeBreakerPoleFormattingBar()
		{
			// The list must exist before the binding below reads it. Derived editors override
			// InitValidPoleSelectionValues to fill it.
			InitValidPoleSelectionValues();

			PoleBarHelper = new BreakerPoleFormattingBarHelper();
			PoleBarHelper.InitializeBreakerPoleBar(AllBreakerPopupOrientation);
			// DataContext is the breaker collection. The selected breaker and ShowAllBreakers are
			// bound TwoWay so the bar can write them back.
			PoleBarHelper.SetFormatBarBinding(FrameworkElement.DataContextProperty, "BreakerStackVisualData", this, BindingMode.Default);
			PoleBarHelper.SetFormatBarBinding(BreakerPoleFormattingBar.BreakerSelectedProperty, "CurrentSelectedBreaker", this, BindingMode.TwoWay);
			PoleBarHelper.SetFormatBarBinding(BreakerPoleFormattingBar.ValidPoleSelectionListProperty, "ValidPoleSelectionList", this, BindingMode.Default);
			PoleBarHelper.SetFormatBarBinding(BreakerPoleFormattingBar.ShowAllBreakersProperty, "ShowAllBreakers", this, BindingMode.TwoWay);
			PoleBarHelper.SetFormatBarBinding(BreakerPoleFormattingBar.ShowAllBreakersCommandProperty, "ShowAllBreakersCommand", this, BindingMode.Default);
			PoleBarHelper.SetFormatBarBinding(BreakerPoleFormattingBar.SetActiveBreakerCommandProperty, "SetActiveBreakerCommand", this, BindingMode.Default);
			PoleBarHelper.SetFormatBarBinding(BreakerPoleFormattingBar.SetValueToAllBreakersCommandProperty, "SetValueToAllBreakersCommand", this, BindingMode.Default);
		}

		protected bool SuppressBreakerPoleBarPopup
		{
			get { return _suppressBreakerPoleBarPopup; }
			set { _suppressBreakerPoleBarPopup = value; }
		}


		#region Commands
		

		public ICommand ShowPolesPopupRelaxedCommand 
		{
			get { return _showPolesPopupRelaxedCommand.Value; }
		}

		public ICommand ShowPolesPopupImmediateCommand 
		{
			get { return _showPolesPopupImmediateCommand.Value; }
		}

		public ICommand HidePolesPopupCommand 
		{
			get { return _hidePolesPopupCommand.Value; }
		}

		private void ShowPolesPopupRelaxed(object param)
		{
			ShowPolesPopup(param, true);
		}

		private void ShowPolesPopupImmediate(object param)
		{
			ShowPolesPopup(param, false);
		}

		private void ShowPolesPopup(object param, bool relaxed)
		{ 
			// Any parameter that is not a FrameworkElement is ignored. If the element's
			// DataContext is not a BreakerDescriptor, the selection becomes null.
			if(!SuppressBreakerPoleBarPopup && param is FrameworkElement)
			{
				CurrentSelectedBreaker = (param as FrameworkElement).DataContext as BreakerDescriptor;
				PoleBarHelper.ShowFormattingBar(param as FrameworkElement, relaxed);
			}
		}

		private void HidePolesPopup()
		{
			PoleBarHelper.HideFormattingBar(true);
		}
		#endregion

		public BreakerDescriptor CurrentSelectedBreaker
		{
			get { return _currentSelectedBreaker; }
			set
			{
				_currentSelectedBreaker = value;
				OnPropertyChanged("CurrentSelectedBreaker");
			}
		}

		protected virtual void InitValidPoleSelectionValues()
		{
			// Empty by default. The setter raises no notification, so assign the list before the
			// bar binds to it.
			ValidPoleSelectionList = new List<double>();
		}

		public List<double> ValidPoleSelectionList
		{
			get { return _validPoleSelectionList; }
			set { _validPoleSelectionList = value; }
		}

		public virtual int MinNumberOfBreakers { get { return 0; } }
		public virtual int MaxNumberOfBreakers { get { return 0; } }
		public virtual double MinBreakerLength { get { return 0; } }
		public virtual double MaxBreakerLength { get { return 0; } }
		public virtual double MinLabelLength { get { return 0; } }
		public virtual double MaxLabelLength { get { return 0; } }

		private Lazy<Window> _mainWindow = new Lazy<Window>(() => Application.Current.Windows.Cast<Window>().FirstOrDefault());
	}
}
