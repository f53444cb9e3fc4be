/*
 * Lets the user pick a saved job file, previews its label transformed onto each listed continuous
 * tape width and die-cut cassette, and writes the chosen options out as an XML layout template.
 * Choosing a file through the browse command sets SelectedFile, whose setter parses the job, keeps
 * its die-cut label as the seed, regenerates every preview and rebuilds the list of label objects
 * the user may mark as fixed. The constructor must fill the tape widths and die cuts before
 * building the combined preview list. Its consumable map's keys must match the tape width names.
 * Saving records the checked widths, cassettes and fixed objects alongside the untransformed seed
 * label.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.JobFile;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.Main.Misc;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.MVVM;
using Microsoft.Win32;

namespace DYMO.Rhino.AssetTracking.Templates
{
    public partial class AssetTemplateCreatorWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Maps each tape width name used in TapeWidths to the cassette that TransformLabel uses
        /// for that width; the keys must match TapeWidthWrapper.TapeWidth exactly, or the lookup
        /// there throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, IDZConsumable> _consumables = new Dictionary<string, IDZConsumable>();
        /// <summary>
        /// Resolved on first use of ConsumableService, so the service locator is first queried when
        /// the constructor's init calls need the SKU list.
        /// </summary>
        private readonly Lazy<ISKUService> _consumableService = ServiceLocator.Instance.CreateServiceFromInterface<ISKUService>();
        /// <summary>
        /// Label from the most recently parsed job file; it is saved into the template unchanged,
        /// while the preview wrappers hold transformed copies.
        /// </summary>
        private DieCutLabel _seedLabel;
        /// <summary>
        /// Label type supplied by the caller and written into each saved template.
        /// </summary>
        private readonly string _labelType;

        private DelegateCommand _browseCommand;
        public DelegateCommand BrowseCommand
        {
            // Each command is created on first access and the same instance is returned
            // afterwards.
            get { return _browseCommand ?? (_browseCommand = new DelegateCommand(Browse)); }
        }

        private DelegateCommand _saveCommand;
        public DelegateCommand SaveCommand
        {
            // Whether Save may run is decided by CanSave.
            get { return _saveCommand ?? (_saveCommand = new DelegateCommand(Save, CanSave)); }
        }

        private DelegateCommand _cancelCommand;
        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new DelegateCommand(Cancel)); }
        }

        private DelegateCommand _fixedObjectChangedCommand;
        public ICommand FixedObjectChangedCommand
        {
            get { return _fixedObjectChangedCommand ?? (_fixedObjectChangedCommand = new DelegateCommand(HandleFixedLabelObjectChanged)); }
        }

        private ISKUService ConsumableService
        {
            get { return _consumableService.Value; }
        }

        private string _selectedFile;
        public string SelectedFile
        {
            get { return _selectedFile; }
            set
            {
                _selectedFile = value;
                OnPropertyChanged("SelectedFile");
                OnPropertyChanged("IsItemSelected");
                ParseSelectedFile();
                // Raised after parsing, so bindings read the ignore list from the label objects of
                // the newly loaded file.
                OnPropertyChanged("PreviewIgnoreObjects");
            }
        }

        private DieCutLabel _previewLabel;
        public DieCutLabel PreviewLabel
        {
            get { return _previewLabel; }
            set
            {
                _previewLabel = value;
                OnPropertyChanged("PreviewLabel");
                OnPropertyChanged("IsContinuous");
                // Recomputes the displayed length for the new label; a null label leaves the
                // previous length in place.
                UpdateLabelLength();
            }
        }

        private double _previewLabelLength;
        public double PreviewLabelLength
        {
            get { return _previewLabelLength; }
            set
            {
                _previewLabelLength = value;
                OnPropertyChanged("PreviewLabelLength");
            }
        }

        private ObservableCollection<LabelObjectWrapper> _labelObjects;
        public ObservableCollection<LabelObjectWrapper> LabelObjects
        {
            get { return _labelObjects; }
            set
            {
                _labelObjects = value;
                OnPropertyChanged("LabelObjects");
            }
        }
        private string _selectedLabelObjectName;
        public string SelectedLabelObjectName
        {
            get { return _selectedLabelObjectName; }
            set
            {
                _selectedLabelObjectName = value;
                OnPropertyChanged("SelectedLabelObjectName");
                HighlightSelectedTextObject();
            }
        }

        private List<TapeWidthWrapper> _tapeWidths;
        public List<TapeWidthWrapper> TapeWidths
        {
            get { return _tapeWidths; }
            set
            {
                _tapeWidths = value;
                OnPropertyChanged("TapeWidths");
            }
        }

        private List<DieCutWrapper> _dieCuts;
        public List<DieCutWrapper> DieCuts
        {
            get { return _dieCuts; }
            set
            {
                _dieCuts = value;
                OnPropertyChanged("DieCuts");
            }
        }

        private List<ILabelPreview> _previewLabels;
        public List<ILabelPreview> PreviewLabels
        {
            get { return _previewLabels; }
            set
            {
                _previewLabels = value;
                OnPropertyChanged("PreviewLabels");
            }
        }

        /// <summary>
        /// Names of the label objects checked as fixed, built as a new collection on every read;
        /// bindings only see changes when PreviewIgnoreObjects is raised, which happens after
        /// parsing and from FixedObjectChangedCommand.
        /// </summary>
        public ObservableCollection<String> PreviewIgnoreObjects
        {
            get
            {
                var temp = new ObservableCollection<string>();
                foreach (var item in this.LabelObjects)
                {
                    if (item.IsSelected)
                    {
                        temp.Add(item.Name);
                    }
                }

                return temp;
            }
        }

        private bool _hasHeaders;
        public bool HasHeaders
        {
            get { return _hasHeaders; }
            set
            {
                _hasHeaders = value;
                OnPropertyChanged("HasHeaders");
            }
        }

        private bool _isDefault;
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                _isDefault = value;
                OnPropertyChanged("IsDefault");
            }
        }

        public bool IsContinuous
        {
            // A label counts as continuous when its label info carries custom paper info.
            get { return PreviewLabel != null && PreviewLabel.LabelInfo.CustomPaperInfo != null; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        public AssetTemplateCreatorWindow(string labelType)
        {
            InitializeComponent();
            _labelType = labelType;
            // The init calls run in dependency order: InitPreviewLabels copies from TapeWidths and
            // DieCuts, so both must be filled first.
            InitTapeWidths();
            InitDieCuts();
            InitPreviewLabels();
            InitConsumables();
        }


        private void InitTapeWidths()
        {
            // Each entry pairs a display name, which is also the key into _consumables, with a
            // label width; the third value is handed to TapeWidthWrapper as is.
            TapeWidths = new List<TapeWidthWrapper>
                            {
                                new TapeWidthWrapper("6mm", ELabelWidth.OneQuarter, 340), 
                                new TapeWidthWrapper("9mm", ELabelWidth.ThreeEighths, 510), 
                                new TapeWidthWrapper("12mm", ELabelWidth.OneHalf, 680), 
                                new TapeWidthWrapper("19mm", ELabelWidth.ThreeQuarters, 1077),
                                new TapeWidthWrapper("24mm", ELabelWidth.One, 1361), 
                                new TapeWidthWrapper("41.1mm", ELabelWidth.OneAndNineSixteenths, 2330), 
                                new TapeWidthWrapper("53.8mm", ELabelWidth.TwoAndEighteenths, 3050), 
                            };
        }

        private void UpdateLabelLength()
        {
            if (PreviewLabel == null)
            {
                return;
            }
            // Continuous labels take their length from the custom paper height in DIPs, others
            // from the label shape height in twips; either is converted to inches and rounded to
            // two decimals, so 1.2345 becomes 1.23. The field is set directly and the notification
            // raised by hand, bypassing the property setter.
            _previewLabelLength = Math.Round((PreviewLabel.LabelInfo.CustomPaperInfo != null)
                                                 ? LengthConverters.FromDIPS(PreviewLabel.LabelInfo.CustomPaperInfo.Dimensions.Size.Height, MeasureUnits.Inch)
                                                 : LengthConverters.FromTWIPS(PreviewLabel.LabelInfo.GetLabelShapeSize().Height, MeasureUnits.Inch), 2);
            OnPropertyChanged("PreviewLabelLength");
        }


        private void InitDieCuts()
        {
            DieCuts = new List<DieCutWrapper>();
            // Keeps die-cut cassette SKUs except three badge layouts; OfType then drops any SKU
            // that is not an IDZConsumable instead of failing on a cast.
            var temp = ConsumableService.AllSKUs
                .Where(p =>
                       p.IsDieCut &&
                       p.LabelLayoutType != ELabelLayoutType.BadgeARRF5 &&
                       p.LabelLayoutType != ELabelLayoutType.ARRF5 &&
                       p.LabelLayoutType != ELabelLayoutType.BadgeARRF5NametagPlusSpacing)
                .Where(s => s.ConsumableType == EConsumableType.Cassette)
                .OfType<IDZConsumable>();
            
            foreach (IDZConsumable consumable in temp)
            {
                var wrapper = new DieCutWrapper(consumable);
                DieCuts.Add(wrapper);
            }
        }

        private void InitPreviewLabels()
        {
            // Combines both kinds behind ILabelPreview, tape widths first and die cuts after them,
            // in the order they were built.
            PreviewLabels = new List<ILabelPreview>();
            PreviewLabels.AddRange(TapeWidths);
            PreviewLabels.AddRange(DieCuts);
        }

        private void InitConsumables()
        {
            // Looks up one black-on-white cassette per tape width; a SKU that is not found yields
            // null, which is still stored in the map.
            IDZConsumable cassette3_8 = FindDzConsumable("PolyBlkOnWht6mm");
            IDZConsumable cassette1_2 = FindDzConsumable("PolyBlkOnWht9mm");
            IDZConsumable cassette3_4 = FindDzConsumable("PolyBlkOnWht12mm");
            IDZConsumable cassette1 = FindDzConsumable("VinylBlkOnWht19mm");
            IDZConsumable cassette1_1_2 = FindDzConsumable("VinylBlkOnWht24mm");
            IDZConsumable cassette2 = FindDzConsumable("VinylBlkOnWht41_1mm");
            IDZConsumable cassette3 = FindDzConsumable("VinylBlkOnWht53_8mm");
            
            // Dictionary.Add throws on a repeated key, so this map is filled once, from the
            // constructor.
            _consumables.Add("6mm", cassette3_8);
            _consumables.Add("9mm", cassette1_2);
            _consumables.Add("12mm", cassette3_4);
            _consumables.Add("19mm", cassette1);
            _consumables.Add("24mm", cassette1_1_2);
            _consumables.Add("41.1mm", cassette2);
            _consumables.Add("53.8mm", cassette3);
        }

        private IDZConsumable FindDzConsumable(string labelInfoId)
        {
            // Returns the first cassette SKU whose label info ID matches; the as cast yields null
            // both when nothing matches and when the match is not an IDZConsumable.
            return ConsumableService.AllSKUs
                .FirstOrDefault(p => p.LabelInfo.Id == labelInfoId &&
                                     p.ConsumableType == EConsumableType.Cassette)
                                   as IDZConsumable;
        }

        private void HandleFixedLabelObjectChanged()
        {
            // Only re-raises PreviewIgnoreObjects, making bindings read a fresh list of checked
            // object names.
            OnPropertyChanged("PreviewIgnoreObjects");
        }

        private void ParseSelectedFile()
        {
            // An empty path, a missing file or a deserialization failure below shows a message and
            // returns early, keeping the previously loaded seed, previews and object list.
            if (string.IsNullOrEmpty(SelectedFile) || !File.Exists(SelectedFile))
            {
                MessageBox.Show("There was an error loading the file");
                return;
            }
            JobFile temp;
            try
            {
                temp = XMLSerializationHelpers.Deserialize<JobFile>(SelectedFile);
            }
            catch (Exception)
            {
                MessageBox.Show("There was an error loading the file");
                return;
            }
            // Every preview is cleared first because TransformLabel only fills wrappers whose
            // PreviewLabel is null; without this, loading a second file would keep the first
            // file's previews.
            foreach (TapeWidthWrapper tapeWidth in TapeWidths)
            {
                tapeWidth.PreviewLabel = null;
            }

            foreach (DieCutWrapper dieCut in DieCuts)
            {
                dieCut.PreviewLabel = null;
            }
            // The seed is kept untransformed for SaveTemplate.
            _seedLabel = temp.LabelLayout.DieCutLabel;
            TransformLabel(temp.LabelLayout.DieCutLabel);
            // Selects a fixed entry in the preview combo box once the previews are rebuilt.
            previewCmb.SelectedIndex = 5;

            // The collection is created on the first load and cleared in place afterwards, so
            // bindings to it stay attached.
            if (LabelObjects == null)
            {
                LabelObjects = new ObservableCollection<LabelObjectWrapper>();
            }
            else
            {
                LabelObjects.Clear();
            }
            // One wrapper per object in the label; shape objects start checked as fixed and every
            // other object starts unchecked.
            foreach (LabelObject labelObject in temp.LabelLayout.DieCutLabel.LabelObjects)
            {
                LabelObjects.Add(new LabelObjectWrapper(labelObject.Name)
                                 {IsSelected = labelObject is ShapeObject});
            }
        }

        private void TransformLabel(DieCutLabel label)
        {
            // Transforms the label once per tape width using the cassette mapped to that width's
            // name, and once per die cut using its own consumable, skipping any wrapper that
            // already has a preview.
            foreach (TapeWidthWrapper tapeWidth in TapeWidths.Where(p => p.PreviewLabel == null))
            {
                var sku = _consumables[tapeWidth.TapeWidth];
                tapeWidth.PreviewLabel = LabelTransformer.TransformLabel(label, sku);
            }

            foreach (var dieCut in DieCuts.Where(p => p.PreviewLabel == null))
            {
                dieCut.PreviewLabel =  LabelTransformer.TransformLabel(label, dieCut.Consumable);
            }
        }

        private void HighlightSelectedTextObject()
        {
            // The canvas is cleared first so at most one highlight is shown; an empty name or an
            // unmatched object leaves it empty.
            highlightCanvas.Children.Clear();
            if (string.IsNullOrEmpty(SelectedLabelObjectName))
            {
                return;
            }
            // Matches by object name in the current preview, so the highlight follows that
            // preview's layout bounds.
            var foundObject = PreviewLabel.ObjectInfos.FirstOrDefault(p => p.LabelObject.Name == SelectedLabelObjectName);
            if (foundObject == null)
            {
                return;
            }
            var bounds = foundObject.Bounds;
            // A half-transparent blue rounded rectangle is laid over the object's bounds,
            // positioned through the Canvas attached properties.
            var border = new Border {Width = bounds.Width, Height = bounds.Height, Background = Brushes.Blue, CornerRadius = new CornerRadius(3), Opacity = .5};
            Canvas.SetLeft(border, bounds.X);
            Canvas.SetTop(border, bounds.Y);

            highlightCanvas.Children.Add(border);
        }

        #region Command Logic

        private void Save()
        {
            var dialog = new SaveFileDialog {Filter = "XML (.xml)|*.xml", FilterIndex = 0 , FileName = "AssetTemplate.xml"};

            // The template is written and the window closed only when the user confirms the
            // dialog; cancelling it leaves this window open.
            if (dialog.ShowDialog(this) == true)
            {
                SaveTemplate(dialog.FileName);
                Close();
            }
        }

        private bool CanSave()
        {
            // Saving needs a chosen file and at least one checked tape width or die cut.
            return TapeWidths != null && !string.IsNullOrEmpty(SelectedFile) && (TapeWidths.Any(p=>p.IsSelected) || DieCuts.Any(p=>p.IsSelected) );
        }

        private void Cancel()
        {
            Close();
        }

        private void Browse()
        {
            // FilterIndex is one-based, so 4 picks the combined filter covering all three job
            // types.
            var dialog = new OpenFileDialog {Filter = "General (.GenJob)|*.GenJob|Asset Tracking (.ATJob)|*.ATJob|Materials Management (.MMJob)|*.MMJob|All (.GenJob, .ATJob)|*.GenJob;*.ATJob;*.MMJob", FilterIndex = 4, Multiselect = false};
            if (dialog.ShowDialog(this) == true)
            {
                // Setting SelectedFile parses the chosen file immediately through the property
                // setter.
                SelectedFile = dialog.FileName;
            }
        }

        #endregion

        #region save Template

        private void SaveTemplate(String fileName)
        {
            // Each save gets a fresh GUID, so saving twice produces two templates with different
            // IDs.
            LabelTemplate info = new LabelTemplate()
            {
                GUID = Guid.NewGuid(),
                LabelType = _labelType,
                TemplateType = ETemplateType.Layout,
                Version = "1.0.0.0"
            };
            // HasHeaders is always recorded, IsDefault only when it is true.
            info.Properties.Add("HasHeaders", HasHeaders.ToString());

            if (IsDefault)
            {
                info.Properties.Add("IsDefault", IsDefault.ToString());
            }
            
            string temp = string.Empty;

            // Lists are stored as entries each followed by a comma, so checked objects Logo and
            // Title give "Logo,Title," and no selection gives an empty string.
            foreach(LabelObjectWrapper labelObject in LabelObjects)
            {
                if(!labelObject.IsSelected)
                    continue;
                temp += labelObject.Name + ",";
            }

            info.Properties.Add("FixedObjectNames", temp);

            temp = string.Empty;

            foreach(TapeWidthWrapper tw in TapeWidths)
            {
                if(!tw.IsSelected)
                    continue;
                // The enum name of each checked tape width's label width is written.
                temp += tw.LabelWidth + ",";
            }

            info.Properties.Add("SupportedContinuousWidths", temp);
  
             // Several checked die cuts can share a label width; Distinct keeps one entry per
             // width, while the cassette ID list below keeps every checked die cut.
             var validDieCutWidths = from DieCutWrapper wrapper in DieCuts
                                     where wrapper.IsSelected
                                     select wrapper.Consumable.LabelWidth;
            //distinct
            var distinctSet = validDieCutWidths.Distinct();

            //turn into csv
            temp = string.Empty;

            foreach (ELabelWidth l in distinctSet)
            {
                temp += l + ",";
            }

            info.Properties.Add("SupportedDieCutWidths", temp);


            var dieCutSKus = from DieCutWrapper wrapper in DieCuts
                             where wrapper.IsSelected
                             select wrapper.Consumable.LabelID;
            temp = string.Empty;
            
            foreach(string id in dieCutSKus)
            {
                temp += id + ",";
            }

            info.Properties.Add("SupportedDieCutCassettes", temp);

            // The seed label, not a transformed preview, is stored, so the template carries the
            // layout as read from the job file.
            info.Labels.Add(_seedLabel);
            XMLSerializationHelpers.Serialize(fileName, info);
        }

        #endregion
    }
}
