/*
 * Keeps the patch panel editor's labels in step with its editor state. DisplayLabels is derived
 * from CurrentLabel: it holds either that one label or the pieces PatchPanelLabelSplitter cuts it
 * into. It listens to editor state, bulk change and application setting events through tickets
 * saved in SubscribeToEvents and released in UnSubscribeToEvents. A change to NumberOfPorts
 * resizes the data table and rebuilds the ports-per-group choices before the layout is
 * regenerated. PreLabelInitialization must create the collections before labels exist, and
 * PostLabelInitialization then sizes the data table.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.PatchPanel.TemplateAdaptor;
using DYMO.Rhino.PatchPanel.TemplateCreator;
using DYMO.Rhino.Common.Settings;
using System.Diagnostics.CodeAnalysis;
using DYMO.WPFCommon.Controls.FilterControl;
using DYMO.Rhino.PatchPanel.Resources.LocalizationResources;

namespace DYMO.Rhino.PatchPanel.Models
{
    public class PatchPanelEditorModel : AutoLayoutEditorModel<PatchPanelEditorState>
    {
        /// <summary>
        /// Each ticket is the value returned by Subscribe, kept so UnSubscribeToEvents can detach
        /// exactly the handler that was attached.
        /// </summary>
        private object _applicationSettingChangedEventTicket;
        private object _editorStateBulkChangeBeginTicket;
        private object _editorStateBulkChangeEndTicket;
        private object _editorStatePropertyChangedEventTicket;

        private ObservableCollection<Label> _displayLabels;
        private double _labelGapDistance;
        /// <summary>
        /// Built lazily by GetCurrentTemplateData; null means the next call builds a new adapter,
        /// and both ClearTemplateDataCache and a measure unit change reset it to null.
        /// </summary>
        private IFilterData _cachedTemplateData;
        private bool _bulkChangeInProcess;
        private bool _showPortChangeHelp;

        protected override void PreLabelInitialization()
        {
            base.PreLabelInitialization();

            // Created before the labels exist, so MapData and layout updates that run during
            // initialization find a collection rather than null.
            DisplayLabels = new ObservableCollection<Label>();
            NumberPortsPerGroupList = new ObservableCollection<Int32>();
            // Fills the divisor choices from the port count the editor state starts with.
            SetNewListForPortsPerGroup(EditorState.NumberOfPorts);
        }

        protected override void PostLabelInitialization()
        {
            base.PostLabelInitialization();
            // Runs after labels exist, so the data table gets one structure sized to the current
            // port count.
            DataService.UpdateDataTableStructure(EditorState.NumberOfPorts);
        }

        protected override void OpenTemplateCreator()
        {
            var templateCreatorView = new DummyTemplateCreatorView();
            templateCreatorView.ShowDialog();
        }

        public override Rect PrintableArea
        {
            get
            {
                var printableArea = Rect.Empty;
                // Only the first display label is read, so DisplayLabels must hold at least one
                // label here; a label that is not a DieCutLabel, or has no custom paper info,
                // leaves the result as Rect.Empty.
                var currLabel = DisplayLabels[0] as DieCutLabel;
                if (currLabel != null && currLabel.LabelInfo.CustomPaperInfo != null)
                {
                    printableArea = currLabel.LabelInfo.CustomPaperInfo.GetPrintableArea(
                                currLabel.PaperOrientation);
                }
                return printableArea;
            }
        }

        public ObservableCollection<Label> DisplayLabels
        {
            get { return _displayLabels; }
            // The setter swaps the whole collection and raises the change, which is how
            // CheckMultiLabelCollection publishes a new set of labels to bindings.
            set { _displayLabels = value; OnPropertyChanged("DisplayLabels"); }
        }

        /// <summary>
        /// This is gap VALUE, a float that is based on what the user selects in the dropdown.
        /// If the user has selected "1 mm", GapDistance will be 1.0, if this is not copied
        /// over to the template object, all the "manual entry" stuff does not work on print especially
        /// with the AutomationData class.
        /// </summary>
        public double LabelGapDistance
        {
            get
            {
                return _labelGapDistance;
            }
            set
            {
                _labelGapDistance = value;
                OnPropertyChanged("LabelGapDistance");
                // LabelGapWithMargins is computed from this value, so it must be raised too or
                // bound padding keeps the old gap.
                OnPropertyChanged("LabelGapWithMargins");
            }
        }

        public IFilterData GetCurrentTemplateData()
        {
            if (_cachedTemplateData == null)
            {
                _cachedTemplateData = new PatchPanelTemplateAdapter(TemplateService.AvailableTemplates);
            }
            return _cachedTemplateData;
        }

        public override void ClearTemplateDataCache()
        {
            _cachedTemplateData = null;
        }

        /// <summary>
        /// Width of the smaller label, but with margins added in, ends up being padding properties in the DesignerControl.xaml.
        /// </summary>
        public double LabelGapWithMargins
        {
            // For example, a gap of 1.0 with left and right printer margins of 2 and 3 gives 6.
            get { return LabelGapDistance + CurrentPrinterMargin.Left + CurrentPrinterMargin.Right; }
        }

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }
        protected EditorStateBulkChangeBegin EditorStateBulkChangeBegin { get; set; }
        protected EditorStateBulkChangeEnd EditorStateBulkChangeEnd { get; set; }
        protected JobFileLoadingEvent JobFileLoadingEvent { get; set; }
        protected JobFileLoadedEvent JobFileLoadedEvent { get; set; }
        protected ApplicationSettingChangedEvent AppSettingChangedEvent { get; set; }

        protected override void MapData()
        {
            // DisplayLabels is null before PreLabelInitialization runs, so mapping is skipped
            // then.
            if (DisplayLabels == null)
            {
                return;
            }

            foreach (var label in DisplayLabels)
            {
                DataMappingService.MapData(label, DataService.CurrentRow);
            }

            // After each display label gets the current row, the row overload of MapData is called
            // with the same row.
            MapData(DataService.CurrentRow);
        }

        /// <summary>
        /// Handle the change of a Setting
        /// </summary>
        private void SettingChanged(string settingName)
        {
            if (settingName == SettingsKeys.MEASURE_UNIT)
            {
                // Template data depends on the measure unit, so the cache is dropped and the next
                // GetCurrentTemplateData call builds a new adapter.
                _cachedTemplateData = null;
            }
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            // Each subscription stores its ticket; UnSubscribeToEvents relies on these having been
            // set, so it must run only after this method.
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);

            EditorStateBulkChangeEnd = EventAggregator.GetEvent<EditorStateBulkChangeEnd>();
            _editorStateBulkChangeEndTicket = EditorStateBulkChangeEnd.Subscribe(HandleStateBulkChangeEnd);

            EditorStateBulkChangeBegin = EventAggregator.GetEvent<EditorStateBulkChangeBegin>();
            _editorStateBulkChangeBeginTicket = EditorStateBulkChangeBegin.Subscribe(HandleStateBulkChangeBegin);

            AppSettingChangedEvent = EventAggregator.GetEvent<ApplicationSettingChangedEvent>();
            _applicationSettingChangedEventTicket = AppSettingChangedEvent.Subscribe(SettingChanged);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
            EditorStateBulkChangeEnd.Unsubscribe(_editorStateBulkChangeEndTicket);
            EditorStateBulkChangeBegin.Unsubscribe(_editorStateBulkChangeBeginTicket);
            AppSettingChangedEvent.Unsubscribe(_applicationSettingChangedEventTicket);
        }

        private void HandleStateBulkChangeBegin(bool bValue)
        {
            // The bool argument is ignored; begin and end events only toggle the flag, so nested
            // begins are not counted.
            StateBulkChangeInProcess = true;
        }

        private void HandleStateBulkChangeEnd(bool bValue)
        {
            StateBulkChangeInProcess = false;
        }

        public bool StateBulkChangeInProcess
        {
            get
            {
                return _bulkChangeInProcess;
            }
            set
            {
                _bulkChangeInProcess = value;
                OnPropertyChanged("StateBulkChangeInProcess");
            }
        }

        public bool ShowPortChangeHelp
        {
            get
            {
                return _showPortChangeHelp;
            }
            set
            {
                _showPortChangeHelp = value;
                OnPropertyChanged("ShowPortChangeHelp");
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            // Only core properties are acted on, and each one in the change set is handled in
            // turn, so one event can regenerate the layout several times.
            var coreProps = changes.ChangedProperties.Where(change => EditorState.IsCoreProperty(change));
            foreach (var coreProp in coreProps)
            {
                if (coreProp == "NumberOfPorts")
                {
                    //update datatable row when the number of ports changes
                    DataService.UpdateDataTableStructure(EditorState.NumberOfPorts);
                    SetNewListForPortsPerGroup(EditorState.NumberOfPorts);

                    // While a job file loads, the stored NumberOfPortsPerGroup is kept and no help
                    // is shown; otherwise it is reset to the full port count, making one group.
                    if (!JobFileService.IsJobFileLoading())
                    {
                        EditorState.NumberOfPortsPerGroup = EditorState.NumberOfPorts; //reset this value
                        ShowPortChangeHelp = true;  //this have to be the last line here
                    }

                    // NumberOfPorts is not in the list below, so after this the second branch
                    // still runs, usually UpdateAutoLayoutLabel, unless the single-label case
                    // applies.
                    UpdateLabelLayout();
                }

                if (coreProp == "SingleLabel" || coreProp == "GroupGap" ||
                    coreProp == "OutlineLabel" || coreProp == "CenterToCenterDistance" ||
                    coreProp == "NumberOfPortsPerGroup" || coreProp == "Separators" ||
                    (EditorState.SingleLabel && DisplayLabels != null && DisplayLabels.Count > 1)
                    )
                {
                    UpdateLabelLayoutNoAutoMap();
                }
                else
                {
                    UpdateAutoLayoutLabel(DisplayLabels);
                }
            }
        }

        /// <summary>
        /// Updates the label layout with a GenerateFromParameters call (based on property changes) and then maps data
        /// </summary>
        protected override void UpdateLabelLayout()
        {
            // With no current label there is nothing to regenerate or split, so DisplayLabels
            // stays as it was.
            if (CurrentLabel == null)
            {
                return;
            }

            base.UpdateLabelLayout();
            CheckMultiLabelCollection();
        }

        /// <summary>
        /// Regenerate a label with a GenerateFromParameters call (based on property changes) without automapping the data from memory.
        /// </summary>
        protected override void UpdateLabelLayoutNoAutoMap()
        {
            if (CurrentLabel == null)
            {
                return;
            }
            base.UpdateLabelLayoutNoAutoMap();
            CheckMultiLabelCollection();
        }

        /// <summary>
        /// Rebuilds DisplayLabels from CurrentLabel: with SingleLabel on or only one group it holds
        /// just that label, otherwise the pieces from the splitter plus a new gap distance. In the
        /// single case LabelGapDistance keeps its previous value.
        /// </summary>
        private void CheckMultiLabelCollection()
        {
            var labels = new ObservableCollection<Label>();
            if (EditorState.SingleLabel || EditorState.NumberOfGroups == 1)
            {
                labels.Add(CurrentLabel);
            }
            else
            {
                // CurrentLabel is passed as a DieCutLabel, so a label of another type reaches the
                // splitter as null.
                var splits = PatchPanelLabelSplitter.Split(CurrentLabel as DieCutLabel);
                foreach (var split in splits)
                {
                    labels.Add(split);
                }
                LabelGapDistance = PatchPanelLabelSplitter.GetGapDistance(CurrentLabel as DieCutLabel);
            }

            DisplayLabels = labels;
        }

        private ObservableCollection<int> _numberPortsPerGroupList;

        public ObservableCollection<Int32> NumberPortsPerGroupList
        {
            get
            {
                return _numberPortsPerGroupList;
            }
            set
            {
                _numberPortsPerGroupList = value;
                OnPropertyChanged("NumberPortsPerGroupList");
            }
        }

        /// <summary>
        /// Fills the ports-per-group choices with every divisor of selectedValue in ascending
        /// order; 12 gives 1, 2, 3, 4, 6, 12, and 7 gives 1, 7. The existing collection is cleared
        /// and reused when present, so bindings keep the same instance.
        /// </summary>
        private void SetNewListForPortsPerGroup(int selectedValue)
        {
            if (NumberPortsPerGroupList == null)
                NumberPortsPerGroupList = new ObservableCollection<Int32>();

            NumberPortsPerGroupList.Clear();
            NumberPortsPerGroupList.Add(1);
            // No divisor other than the value itself exceeds half of it, so the loop stops at
            // selectedValue / 2; 12 checks 2 through 6.
            for (int i = 2; i <= selectedValue / 2; i++)
            {
                if (selectedValue % i == 0)
                {
                    NumberPortsPerGroupList.Add(i);
                }
            }

            // 1 is already first in the list, so this check keeps it from being added twice when
            // the port count is 1.
            if (selectedValue != 1)
                NumberPortsPerGroupList.Add(selectedValue);
        }

    }
}
