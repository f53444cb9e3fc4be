namespace DYMO.Rhino.ArcFlash.Models
{
    using System.Windows;
    using DYMO.Common;
    using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
    using DYMO.DLS.Runtime;
    using DYMO.Rhino.ArcFlash.Templates;
    using DYMO.Rhino.Common.EditorBaseClasses;
    using DYMO.Rhino.Common.Events;

    /// <summary>
    /// Arc Flash model: keeps the outline, the die-cut length, the label factory and the current
    /// template in step with the editor state and the cassette.
    /// </summary>
    public class ArcFlashEditorModel : ObjectLayoutEditorModel<ArcFlashEditorState>
    {
        #region Member Variables

        private object _consumableChangeInitiatedEventTicket;
        private object _editorStatePropertyChangedEventTicket;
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

            ConsumableChangeInitiatedEvent = EventAggregator.GetEvent<ConsumableChangeInitiatedEvent>();
            _consumableChangeInitiatedEventTicket = ConsumableChangeInitiatedEvent.Subscribe(HandleCassetteChanging);

            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            ConsumableChangeInitiatedEvent.Unsubscribe(_consumableChangeInitiatedEventTicket);
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
        }

        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            foreach (string property in changes.ChangedProperties)
            {
                switch (property)
                {
                    case "ShowOutline":
                        LabelHelper.OutlineLabel = EditorState.ShowOutline;
                        break;

                    // A die-cut label keeps the height of its SKU whatever length is edited.
                    case "LabelLength":
                        if (ConsumableService.CurrentSKU.IsDieCut)
                        {
                            EditorState.LabelLength = ConsumableService.CurrentSKU.Dimensions.Height;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Arc flash templates are laid out for die-cut rolls: another cassette leaves the template
        /// as it is. A new label size applies the current template again when it supports the
        /// cassette; otherwise the template service picks up the cassette.
        /// </summary>
        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            if (cassette != null)
            {
                if (!cassette.LabelLayoutType.ValueInCommon(ELabelLayoutType.ELL_RollDieCut))
                {
                    return;
                }

                var oldInfo = _previousCassette?.LabelInfo as DieCutLabelInfo;
                var newInfo = cassette.LabelInfo as DieCutLabelInfo;
                if (oldInfo != null && newInfo != null
                    && !oldInfo.PaperInfo.PrintableSize.Equals(newInfo.PaperInfo.PrintableSize)
                    && TemplateService.CurrentTemplate.SupportsDieCutCassette(cassette.LabelID))
                {
                    TemplateService.CurrentTemplate = TemplateService.CurrentTemplate;
                }
                else
                {
                    TemplateService.UpdateTemplate();
                }
            }
            OnPropertyChanged("LabelImageSource");
            _previousCassette = cassette;
        }

        protected override void OpenTemplateCreator()
        {
            var creator = new ArcFlashTemplateCreatorWindow("Arc Flash")
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            creator.ShowDialog();
        }

        /// <summary>
        /// Remembers the cassette in use before the first change, and picks the label factory
        /// for the incoming cassette.
        /// </summary>
        private void HandleCassetteChanging(IConsumable cassette)
        {
            if (_previousCassette == null)
            {
                _previousCassette = ConsumableService.RelatedDZSKU;
            }
            (LabelTypeService.CurrentLabelType as ArcFlashLabelType).SetCurrentLabelFactory(cassette.IsDieCut);
        }

        /// <summary>
        /// A die-cut label is exactly as long as its SKU is high.
        /// </summary>
        public override double MinLabelLength
        {
            get
            {
                if (!ConsumableService.CurrentSKU.IsDieCut)
                {
                    return base.MinLabelLength;
                }
                return ConsumableService.CurrentSKU.Dimensions.Height;
            }
        }

        protected override void UpdateLabelLayout()
        {
            if (CurrentLabel == null)
            {
                return;
            }

            LabelService.CurrentLabel.IsOutlined = EditorState.ShowOutline;

            base.UpdateLabelLayout();
        }

        #endregion
    }
}
