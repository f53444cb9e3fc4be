/*
 * Dialog that turns a saved job file into a layout template for several die-cut cassettes.
 * Browsing sets SelectedFile, which deserializes the job and copies its object infos onto a
 * freshly built preview label for every roll die-cut SKU. It then lists the label's objects so the
 * user can mark fixed ones. Save writes a LabelTemplate to XML containing clones of the selected
 * previews, the comma-joined fixed object names and the supported cassette LabelIDs.
 * PreviewIgnoreObjects is recomputed from LabelObjects on each read, so the setters and
 * FixedObjectChangedCommand raise its notification whenever the selection may have changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.JobFile;
using DYMO.WPFCommon.MVVM;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.Common.Enums;
using System.Windows.Controls;
using Microsoft.Win32;

namespace DYMO.Rhino.RightToKnow.Templates
{
    public partial class RTKTemplateCreatorWindow : Window, INotifyPropertyChanged
    {
        #region Data

        private readonly string _labelType;
        private DelegateCommand _browseCommand;
        private DelegateCommand _saveCommand;
        private DelegateCommand _cancelCommand;
        private DelegateCommand _fixedObjectChangedCommand;

        private string _selectedFile;
        private DieCutLabel _previewLabel;
        private double _previewLabelLength;
        private ObservableCollection<LabelObjectWrapper> _labelObjects;
        private string _selectedLabelObjectName;
        
        private List<DieCutWrapper> _dieCuts;
        private List<ILabelPreview> _previewLabels;
        private bool _isDefault;
        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first access and reused afterwards.
        /// </summary>
        public DelegateCommand BrowseCommand { get { return _browseCommand ?? (_browseCommand = new DelegateCommand(Browse)); } }
        public DelegateCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new DelegateCommand(Save, CanSave)); } }
        public ICommand CancelCommand { get { return _cancelCommand ?? (_cancelCommand = new DelegateCommand(Cancel)); } }
        public ICommand FixedObjectChangedCommand { get { return _fixedObjectChangedCommand ?? (_fixedObjectChangedCommand = new DelegateCommand(HandleFixedLabelObjectChanged)); } }

        #endregion

        #region Properties

        public string SelectedFile { 
            get { return _selectedFile; } 
            set 
            {
                _selectedFile = value;
                OnPropertyChanged("SelectedFile");
                // Parsing runs before PreviewIgnoreObjects is announced, so bindings re-read it
                // only after LabelObjects has been rebuilt. If parsing fails, a message is shown
                // and the old objects stay.
                OnPropertyChanged("IsItemSelected");
                ParseSelectedFile();
                OnPropertyChanged("PreviewIgnoreObjects");
            }
        }
        
        public DieCutLabel PreviewLabel 
        {
            get { return _previewLabel; }
            // IsContinuous depends on the preview label, so it is announced together with it.
            set { _previewLabel = value; OnPropertyChanged("PreviewLabel"); OnPropertyChanged("IsContinuous");}
        }

        public double PreviewLabelLength
        {
            get { return _previewLabelLength; }
            set { _previewLabelLength = value; OnPropertyChanged("PreviewLabelLength"); }
        }

        public ObservableCollection<LabelObjectWrapper> LabelObjects
        {
            get { return _labelObjects; }
            set { _labelObjects = value; OnPropertyChanged("LabelObjects"); }
        }

        public string SelectedLabelObjectName
        {
            get { return _selectedLabelObjectName; }
            // Setting a name redraws the highlight at once. An empty name only clears it.
            set { _selectedLabelObjectName = value; OnPropertyChanged("SelectedLabelObjectName"); HighlightSelectedTextObject(); }
        }

        public List<DieCutWrapper> DieCuts
        {
            get { return _dieCuts; }
            set { _dieCuts = value; OnPropertyChanged("DieCuts"); }
        }
        public List<ILabelPreview> PreviewLabels
        {
            get { return _previewLabels; }
            set { _previewLabels = value; OnPropertyChanged("PreviewLabels"); }
        }

        public ObservableCollection<string> PreviewIgnoreObjects
        {
            get
            {
                // A new collection is built on every read, holding the names of the objects marked
                // as selected. It is empty when no file has been loaded.
                var result = new ObservableCollection<string>();

                if ( LabelObjects != null )
                {
                    foreach ( var labelObject in LabelObjects )
                    {
                        if ( labelObject.IsSelected )
                        {
                            result.Add(labelObject.Name);
                        }
                    }
                }

                return result;
            }
        }

        public bool IsDefault
        {
            get { return this._isDefault; }
            set { this._isDefault = value; OnPropertyChanged("IsDefault"); }
        }

        public bool IsContinuous 
        { 
            get 
            { 
                // True only when the preview label exists and its LabelInfo carries custom paper
                // info.
                return PreviewLabel?.LabelInfo.CustomPaperInfo != null;
            } 
        }

        /// <summary>
        /// The service is resolved on first use, which is InitDieCuts during construction.
        /// </summary>
        private readonly Lazy<ISKUService> _consumableService = ServiceLocator.Instance.CreateServiceFromInterface<ISKUService>();

        #endregion

        #region Constructor

        public RTKTemplateCreatorWindow(string labelType)
        {
            InitializeComponent();
            this._labelType = labelType;
            // DieCuts must be built before InitPreviewLabels copies them into PreviewLabels.
            InitDieCuts();
            InitPreviewLabels();
        }

        #endregion

        #region Properties

        private ISKUService ConsumableService { get { return _consumableService.Value; } }

        #endregion

        #region Methods

        private void InitDieCuts()
        {
            DieCuts = new List<DieCutWrapper>();
            // Keeps roll die-cut SKUs whose consumable type is a SKU and that implement
            // IDZConsumable. Each one becomes a wrapper that later holds its preview.
            var diecuts = ConsumableService.AllSKUs
                .Where(p => p.LabelLayoutType == ELabelLayoutType.ELL_RollDieCut)
                .Where(l => l.ConsumableType == EConsumableType.ECT_SKU)
                .OfType<IDZConsumable>();
            foreach (var diecutCassette in diecuts)
            {
                //Create a preview label for the die cut size
                var dieCutLabel = new DieCutWrapper(diecutCassette);
                DieCuts.Add(dieCutLabel);
            }
        }
        private void InitPreviewLabels()
        {
            PreviewLabels = new List<ILabelPreview>();
            // DieCutWrapper implements ILabelPreview, so the die-cut wrappers are the preview list
            // entries.
            PreviewLabels.AddRange(DieCuts);
        }

        private void HandleFixedLabelObjectChanged()
        {
            OnPropertyChanged("PreviewIgnoreObjects");
        }

        private void ParseSelectedFile()
        {
            // Empty, missing and unreadable files all give the same message and leave the previews
            // untouched.
            if ( string.IsNullOrEmpty(SelectedFile) || !File.Exists(SelectedFile) )
            {
                MessageBox.Show("There was an error loading the file");
                return;
            }

            // deserialize the file
            JobFile jobFile;
            try
            {
                jobFile = XMLSerializationHelpers.Deserialize<JobFile>(SelectedFile);
            }
            catch (Exception)
            {
                MessageBox.Show("There was an error loading the file");
                return;
            }

            // Clearing every preview first makes TransformLabel rebuild all of them from the new
            // job.
            foreach (DieCutWrapper diec in DieCuts)
            {
                //Remove any existing preview label
                diec.PreviewLabel = null;
            }

            TransformLabel(jobFile.LabelLayout.DieCutLabel);
            previewCmb.SelectedIndex = 5;

            if ( LabelObjects == null )
            {
                LabelObjects = new ObservableCollection<LabelObjectWrapper>();
            }
            else
            {
                LabelObjects.Clear();
            }

            // populate labelobjects to allow for the user to select which one is non removable
            foreach ( var labelObject in jobFile.LabelLayout.DieCutLabel.LabelObjects )
            {
                // Shape objects start out marked as fixed. The user can change each mark.
                var llo = new LabelObjectWrapper(labelObject.Name) { IsSelected = labelObject is ShapeObject };

                LabelObjects.Add(llo);
            }
        }

        private void TransformLabel(DieCutLabel label)
        {
            // Only wrappers without a preview are filled. Each one gets a blank label sized to its
            // cassette, with the source label's object infos added unchanged, and keeps the job's
            // paper orientation.
            foreach (var diec in DieCuts.Where(p => p.PreviewLabel == null))
            {
                var newLabel = CreateDieCutLabel(diec.Consumable, label.PaperOrientation);
                var paperInfo = diec.Consumable.InternalPaperInfo;
                foreach ( var obj in label.ObjectInfos )
                {
                    newLabel.ObjectInfoCollection.Add(obj);
                }
                diec.PreviewLabel = newLabel;
            }
        }

        private DieCutLabel CreateDieCutLabel(IDZConsumable consumable, PaperOrientation orientation)
        {
            // The only draw command is a rounded rectangle covering the cassette's full width and
            // height.
            var drawCommands = new List<IDrawCommand>
            {
                new RoundRectangleDrawCommand(0, 0, consumable.Dimensions.Width, consumable.Dimensions.Height, 85, 85),
            };
            var labelInfo = new DieCutLabelInfo( string.Empty, consumable.InternalPaperInfo.Name, drawCommands);
            return new DieCutLabel( orientation, labelInfo );
        }

        private void HighlightSelectedTextObject()
        {
            // Any earlier highlight is removed, so at most one is shown.
            highlightCanvas.Children.Clear();

            if ( !string.IsNullOrEmpty(SelectedLabelObjectName) )
            {
                var objInfo = PreviewLabel.ObjectInfos.FirstOrDefault(p => p.LabelObject.Name == SelectedLabelObjectName);
                var bounds = objInfo.Bounds;
                // A semi-transparent blue box the size of the object's bounds, placed at their X
                // and Y on the overlay canvas.
                var highlighter = new Border
                {
                    Background = Brushes.Blue,
                    Opacity = 0.5,
                    CornerRadius = new CornerRadius(3),
                    Width = bounds.Width,
                    Height = bounds.Height,
                };

                Canvas.SetLeft(highlighter, bounds.X);
                Canvas.SetTop(highlighter, bounds.Y);

                highlightCanvas.Children.Add(highlighter);
            }
        }
        #endregion

        #region Save & Cancel

        private void Save()
        {
            var sfd = new SaveFileDialog
            {
                Filter = "XML (.xml)|*.xml",
                FilterIndex = 0,
                FileName = "AssetTemplate.xml",
            };
            // If the dialog is cancelled, nothing is written and the window stays open.
            if ( sfd.ShowDialog(this) == true )
            {
                SaveTemplate(sfd.FileName);
                Close();
            }
        }

        private bool CanSave()
        {
            // Saving needs a selected file path. The path's parse result is not checked.
            return !string.IsNullOrEmpty(SelectedFile);
        }

        private void Cancel()
        {
            Close();
        }
        #endregion

        #region File related

        private void Browse()
        {
            var ofd = new OpenFileDialog 
            { 
                Filter = "General (.GenJob)|*.GenJob|RightToKnow (.RTKJob)|*.RTKJob|All (.GenJob, .RTKJob)|*.GenJob;*.RTKJob", 
                FilterIndex = 4, 
                Multiselect = false 
            };
            if ( ofd.ShowDialog(this) == true )
            {
                SelectedFile = ofd.FileName;
            }
        }

        private void SaveTemplate(string fileName)
        {
            var template = new LabelTemplate
            {
                GUID = Guid.NewGuid(),
                LabelType = _labelType,
                TemplateType = ETemplateType.Layout,
                Version = "1.0.0.0",
            };
            // The IsDefault property is written only when true.
            if ( IsDefault ) { template.Properties.Add("IsDefault", IsDefault.ToString()); }
            var objectNames = string.Empty;
            foreach ( var labelObject in LabelObjects )
            {
                if ( labelObject.IsSelected )
                {
                    // Names are joined with a trailing comma, so marking "A" and "B" gives "A,B,".
                    objectNames += labelObject.Name + ",";
                }
            }
            template.Properties.Add("FixedObjectNames", objectNames);
            //Loop through the preview labels and create a label project for each by taking the DrawCommands
            foreach (DieCutWrapper dw in DieCuts.Where(p => p.IsSelected))
            {
                // Each selected cassette contributes a clone of its preview, so the dialog's own
                // preview labels are not altered.
                var newLabel = (DieCutLabel)dw.PreviewLabel.Clone();
                //Ignore Image Commands
                IEnumerable<IDrawCommand> toRemove = newLabel.LabelInfo.DrawCommands.Where(idc => !(idc is ImageDrawCommand));

                List<IDrawCommand> listToRemove = new List<IDrawCommand>();
                listToRemove.AddRange(toRemove);
                // The list named toRemove holds every command that is not an ImageDrawCommand. It
                // becomes the clone's draw commands, so image commands are dropped.
                newLabel.LabelInfo.DrawCommands = listToRemove;

                template.Labels.Add(newLabel);

            }
            string diecuts = string.Empty;
            foreach (DieCutWrapper dc in DieCuts.Where(p => p.IsSelected))
            {
                // Same trailing-comma format as the fixed names, with one LabelID for each
                // selected cassette.
                diecuts += dc.Consumable.LabelID + ",";
            }
            template.Properties.Add("SupportedDieCutCassettes", diecuts);
            XMLSerializationHelpers.Serialize(fileName, template);
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propName)
        {
            if ( PropertyChanged != null )
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
