/*
 * Runs the right-to-know label editor on top of the shared object layout editor. It gets two
 * events from the event aggregator, one for a consumable change that has started and one for a
 * changed editor state, and reacts to each. When a change starts, HandleCassetteChanging records
 * the outgoing cassette if none is known and switches the label factory between die-cut and
 * non-die-cut. HandleCassetteChanged then uses that remembered cassette to choose between
 * re-applying the current template and only updating it. On die-cut stock the label length is held
 * to the SKU height, and ShowOutline is pushed to LabelHelper and to the current label.
 */
using System.Windows;
using DYMO.WPFCommon.MVVM;
using DYMO.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.RightToKnow.Templates;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Templates;

namespace DYMO.Rhino.RightToKnow.Models
{
	public class RightToKnowEditorModel : ObjectLayoutEditorModel<RightToKnowEditorState>
	{
		#region Member Variables

		/// <summary>
		/// Tokens returned by Subscribe, kept so UnSubscribeToEvents can detach exactly these
		/// handlers.
		/// </summary>
		private object _consumableChangeInitiatedEventTicket;
		private object _editorStatePropertyChangedEventTicket;
		/// <summary>
		/// Last cassette handled. It is null until the first change, and then
		/// HandleCassetteChanging seeds it from the related SKU.
		/// </summary>
		private IConsumable _previousCassette;
		
		#endregion

		#region Event Store

		protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }
		protected ConsumableChangeInitiatedEvent ConsumableChangeInitiatedEvent { get; set; }

		#endregion

		#region Methods

		protected override void SubscribeToEvents()
		{
			base.SubscribeToEvents();

			this.ConsumableChangeInitiatedEvent = this.EventAggregator.GetEvent<ConsumableChangeInitiatedEvent>();
			this._consumableChangeInitiatedEventTicket = this.ConsumableChangeInitiatedEvent.Subscribe(HandleCassetteChanging);

			this.EditorStatePropertyChangedEvent = this.EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
			_editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(this.HandleStatePropertyChanged);
		}

		protected override void UnSubscribeToEvents()
		{
			// Both event properties are assigned only in SubscribeToEvents, so this must run after
			// it.
			base.UnSubscribeToEvents();
			ConsumableChangeInitiatedEvent.Unsubscribe(this._consumableChangeInitiatedEventTicket);
			this.EditorStatePropertyChangedEvent.Unsubscribe(this._editorStatePropertyChangedEventTicket);
		}

		private void HandleStatePropertyChanged(EditorStateChanges changes)
		{
			foreach ( string s in changes.ChangedProperties )
			{
				switch ( s )
				{
					case "ShowOutline":
						LabelHelper.OutlineLabel = EditorState.ShowOutline;
						break;
					case "LabelLength":
						// On die-cut stock the length is fixed, so any edit is overwritten with
						// the SKU height.
						if ( this.ConsumableService.CurrentSKU.IsDieCut)
						{
							this.EditorState.LabelLength = this.ConsumableService.CurrentSKU.Dimensions.Height;
						}
						break;
				}
			}
		}

		protected override void HandleCassetteChanged(IConsumable cassette)
		{
			if ( cassette != null )
			{
				// A non-null cassette that is not roll die-cut returns here, so the image
				// notification does not fire and _previousCassette keeps its old value.
				if(!cassette.LabelLayoutType.ValueInCommon(ELabelLayoutType.ELL_RollDieCut))
				{
					return;
				}
				if ( _previousCassette != null)
				{
					//Only force Template removal & Apply default if new size
					var oldInfo = _previousCassette.LabelInfo as DieCutLabelInfo;
					var newInfo = cassette.LabelInfo as DieCutLabelInfo;
					// Example: if the new cassette's printable size differs from the old one and
					// the current template supports the new LabelID, the template is assigned to
					// itself so it is re-applied. A swap to the same size, or a template without
					// that support, only calls UpdateTemplate.
					if(!oldInfo.PaperInfo.PrintableSize.Equals(newInfo.PaperInfo.PrintableSize) && TemplateService.CurrentTemplate.SupportsDieCutCassette(cassette.LabelID))
					{
						TemplateService.CurrentTemplate = TemplateService.CurrentTemplate;
					}
					else
					{
						TemplateService.UpdateTemplate();
					}
				}
				else
				{
					TemplateService.UpdateTemplate();
				}
			}
			// Also reached for a null cassette, which skips the template work and clears
			// _previousCassette.
			OnPropertyChanged("LabelImageSource");
			_previousCassette = cassette;
		}

		protected override void OpenTemplateCreator()
		{
			// Modal window with the label type fixed to "Safety", centred over the main window.
			var tc = new RTKTemplateCreatorWindow("Safety") { Owner = Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner };
			tc.ShowDialog();
		}

		private void HandleCassetteChanging(IConsumable cassette)
		{
			if(_previousCassette == null)
			{
				_previousCassette = ConsumableService.RelatedDZSKU;
			}
			(LabelTypeService.CurrentLabelType as RightToKnowLabelType).SetCurrentLabelFactory(cassette.IsDieCut);
		}

		public override double MinLabelLength
		{
			get
			{
				// On non-die-cut stock the base minimum applies. On die-cut stock the SKU height
				// is the minimum, matching the length lock above.
				if(!ConsumableService.CurrentSKU.IsDieCut)
				{
					return base.MinLabelLength;
				}
				return ConsumableService.CurrentSKU.Dimensions.Height;
			}
		}
		protected override void UpdateLabelLayout()
		{
			if ( CurrentLabel == null )
				return;

			// Sets the outline flag before the base layout runs so that the layout uses the
			// current ShowOutline value.
			this.LabelService.CurrentLabel.IsOutlined = this.EditorState.ShowOutline;

			base.UpdateLabelLayout();
		}

		#endregion

	}
}
