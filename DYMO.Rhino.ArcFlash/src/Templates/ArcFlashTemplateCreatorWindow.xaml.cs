/*
 * A window that builds an arc flash layout template from an existing job file. Browse sets
 * SelectedFile, whose setter deserializes the job and clones its label onto every die cut cassette
 * preview. The same setter lists the job's label objects for the user to mark as fixed. Save asks
 * for a target path and writes a LabelTemplate holding the selected cassettes' cleaned labels, the
 * fixed object names and the default flag. DieCuts and PreviewLabels hold the same wrapper
 * objects, so giving a die cut a new preview label is seen through both lists.
 */
using System.IO;
using DYMO.DLS.Runtime;
using System.Linq;
using DYMO.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System;
using System.Windows.Input;
using DYMO.WPFCommon.MVVM;
using System.ComponentModel;
using Microsoft.Win32;
using DYMO.Rhino.Common.JobFile;
using System.Collections.ObjectModel;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.Common.Enums;

namespace DYMO.Rhino.ArcFlash.Templates
{
    public partial class ArcFlashTemplateCreatorWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Copied into the saved template's LabelType; it is set once in the constructor.
        /// </summary>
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

        public DelegateCommand BrowseCommand
        {
            get { return _browseCommand ?? (_browseCommand = new DelegateCommand(Browse)); }
        }

        /// <summary>
        /// Save is only enabled once a job file has been chosen, as CanSave checks.
        /// </summary>
        public DelegateCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new DelegateCommand(Save, CanSave)); }
        }

        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new DelegateCommand(Cancel)); }
        }

        /// <summary>
        /// Runs when a fixed object checkbox changes, so that bindings read PreviewIgnoreObjects
        /// again.
        /// </summary>
        public ICommand FixedObjectChangedCommand
        {
            get { return _fixedObjectChangedCommand ?? (_fixedObjectChangedCommand = new DelegateCommand(HandleFixedLabelObjectChanged)); }
        }

        /// <summary>
        /// Order matters in the setter: the file is parsed before PreviewIgnoreObjects is raised,
        /// because parsing rebuilds LabelObjects. If parsing fails, a message is shown and the
        /// previous LabelObjects and previews are left as they were.
        /// </summary>
        public string SelectedFile
        {
            get { return _selectedFile; }
            set
            {
                _selectedFile = value;
                OnPropertyChanged("SelectedFile");
                OnPropertyChanged("IsItemSelected");

                ParseSelectedFile();

                OnPropertyChanged("PreviewIgnoreObjects");
            }
        }

        public DieCutLabel PreviewLabel
        {
            get { return _previewLabel; }
            set
            {
                _previewLabel = value;
                OnPropertyChanged("PreviewLabel");
                OnPropertyChanged("IsContinuous");
            }
        }

        public double PreviewLabelLength
        {
            get { return _previewLabelLength; }
            set
            {
                _previewLabelLength = value;
                OnPropertyChanged("PreviewLabelLength");
            }
        }

        public ObservableCollection<LabelObjectWrapper> LabelObjects
        {
            get { return _labelObjects; }
            set
            {
                _labelObjects = value;
                OnPropertyChanged("LabelObjects");
            }
        }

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

        public List<DieCutWrapper> DieCuts
        {
            get { return _dieCuts; }
            set
            {
                _dieCuts = value;
                OnPropertyChanged("DieCuts");
            }
        }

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
        /// A new collection is built on each read, holding the names of the label objects marked as
        /// fixed, in label order. Changes to IsSelected alone raise no change for this property,
        /// which is why FixedObjectChangedCommand raises it.
        /// </summary>
        public ObservableCollection<string> PreviewIgnoreObjects
        {
            get
            {
                var previewIgoreObjects = new ObservableCollection<string>();
                if (LabelObjects != null)
                {
                    foreach (var labelObject in LabelObjects)
                    {
                        if (labelObject.IsSelected)
                        {
                            previewIgoreObjects.Add(labelObject.Name);
                        }
                    }
                }

                return previewIgoreObjects;
            }
        }

        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                _isDefault = value;
                OnPropertyChanged("IsDefault");
            }
        }

        /// <summary>
        /// True when the preview label's info has custom paper info, and false when there is no
        /// preview label.
        /// </summary>
        public bool IsContinuous
        {
            get { return PreviewLabel?.LabelInfo.CustomPaperInfo != null; }
        }

        /// <summary>
        /// The SKU service is only resolved on first use, which happens in InitDieCuts during
        /// construction.
        /// </summary>
        private readonly Lazy<ISKUService> _consumableService = ServiceLocator.Instance.CreateServiceFromInterface<ISKUService>();
        public ArcFlashTemplateCreatorWindow(string labelType)
        {
            // InitDieCuts has to run before InitPreviewLabels, because the preview list is filled
            // from DieCuts.
            InitializeComponent();
            _labelType = labelType;
            InitDieCuts();
            InitPreviewLabels();
        }

        private ISKUService ConsumableService => _consumableService.Value;

        /// <summary>
        /// Keeps only SKUs whose layout type is DPD, that implement IDZConsumable and that are
        /// cassettes, and wraps each one for selection and preview.
        /// </summary>
        private void InitDieCuts()
        {
            DieCuts = ConsumableService.AllSKUs.Where(p => p.LabelLayoutType == ELabelLayoutType.DPD)
                .OfType<IDZConsumable>()
                .Where(s => s.ConsumableType == EConsumableType.Cassette)
                .Select(dc => new DieCutWrapper(dc)).ToList();
        }

        /// <summary>
        /// The preview list holds the same DieCutWrapper instances as DieCuts, viewed as
        /// ILabelPreview.
        /// </summary>
        private void InitPreviewLabels()
        {
            PreviewLabels = new List<ILabelPreview>();
            PreviewLabels.AddRange(DieCuts);
        }

        private void HandleFixedLabelObjectChanged()
        {
            OnPropertyChanged("PreviewIgnoreObjects");
        }

        /// <summary>
        /// Loads the chosen job file and rebuilds every preview and the list of label objects. A
        /// missing or empty path and a deserialization exception both end with the same message
        /// box, and nothing is changed.
        /// </summary>
        private void ParseSelectedFile()
        {
            if (string.IsNullOrEmpty(SelectedFile) || !File.Exists(SelectedFile))
            {
                MessageBox.Show("There was an error loading the file");
                return;
            }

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

            // TransformLabel only fills die cuts whose preview is null, so clearing all of them
            // first makes every cassette get a label built from the new job.
            foreach (var dieCut in DieCuts)
            {
                dieCut.PreviewLabel = null;
            }

            TransformLabel(jobFile.LabelLayout.DieCutLabel);
            previewCmb.SelectedIndex = 5;

            // The existing collection is cleared rather than replaced when it already exists, so
            // bound views keep the same instance.
            if (LabelObjects == null)
            {
                LabelObjects = new ObservableCollection<LabelObjectWrapper>();
            }
            else
            {
                LabelObjects.Clear();
            }

            foreach (var labelObject in jobFile.LabelLayout.DieCutLabel.LabelObjects)
            {
                // Shape objects start out marked as fixed, and all other objects start out
                // unmarked. For example, a job with one text object and one shape object gives one
                // unmarked and one marked entry.
                LabelObjects.Add(new LabelObjectWrapper(labelObject.Name)
                {
                    IsSelected = labelObject is ShapeObject
                });
            }
        }

        /// <summary>
        /// For each die cut without a preview, builds a blank label sized to that cassette in the
        /// job label's orientation, then adds each of the job label's object infos to it.
        /// </summary>
        private void TransformLabel(DieCutLabel label)
        {
            foreach (DieCutWrapper dieCut in DieCuts.Where(p => p.PreviewLabel == null))
            {
                DieCutLabel clonedLabel = CreateDieCutLabel(dieCut.Consumable, label.PaperOrientation);

                foreach (DieCutLabel.ObjectInfo objectInfo in label.ObjectInfos)
                {
                    clonedLabel.ObjectInfoCollection.Add(objectInfo);
                }

                dieCut.PreviewLabel = clonedLabel;
            }
        }

        /// <summary>
        /// The only draw command is a rounded rectangle from the origin to the consumable's width
        /// and height. The paper name comes from the consumable's internal paper info.
        /// </summary>
        private DieCutLabel CreateDieCutLabel(IDZConsumable consumable, PaperOrientation orientation)
        {
            var drawCommands = new List<IDrawCommand>
            {
                new RoundRectangleDrawCommand(0, 0, consumable.Dimensions.Width, consumable.Dimensions.Height, 85, 85)
            };

            var paperInfo = new DieCutLabelInfo(string.Empty, consumable.InternalPaperInfo.Name, drawCommands);

            return new DieCutLabel(orientation, paperInfo, null);
        }

        /// <summary>
        /// The canvas is cleared on each call, so at most one highlight exists at a time, and an
        /// empty name leaves no highlight. The box is a half-transparent blue border that takes its
        /// position and size from the named object's bounds in PreviewLabel.
        /// </summary>
        private void HighlightSelectedTextObject()
        {
            highlightCanvas.Children.Clear();

            if (!string.IsNullOrEmpty(SelectedLabelObjectName))
            {
                Rect r = PreviewLabel.ObjectInfos.FirstOrDefault(p => p.LabelObject.Name == SelectedLabelObjectName).Bounds;

                var highliter = new Border()
                {
                    Opacity = .5,
                    Width = r.Width,
                    Height = r.Height,
                    Background = Brushes.Blue,
                    CornerRadius = new CornerRadius(3)
                };

                Canvas.SetLeft(highliter, r.X);
                Canvas.SetTop(highliter, r.Y);

                highlightCanvas.Children.Add(highliter);
            }
        }

        /// <summary>
        /// The template is only written, and the window only closed, when the dialog returns true.
        /// Cancelling the dialog leaves the window open.
        /// </summary>
        private void Save()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = "XML (.xml)|*.xml",
                FilterIndex = 0,
                FileName = "AssetTemplate.xml"
            };

            if (saveFileDialog.ShowDialog(this).GetValueOrDefault())
            {
                SaveTemplate(saveFileDialog.FileName);
                Close();
            }
        }

        private bool CanSave()
        {
            return !string.IsNullOrEmpty(SelectedFile);
        }

        private void Cancel()
        {
            Close();
        }

        private void Browse()
        {
            // FilterIndex is one-based in this dialog, so 4 picks the combined entry covering all
            // three job extensions.
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = "General (.GenJob)|*.GenJob|RightToKnow (.RTKJob)|*.RTKJob|ArcFlasg (.AFJob)|*.AFJob|All (.GenJob, .RTKJob, .AFJob)|*.GenJob;*.RTKJob;*.AFJob", 
                FilterIndex = 4,
                Multiselect = false
            };

            if (dlg.ShowDialog(this).GetValueOrDefault())
            {
                SelectedFile = dlg.FileName;
            }
        }

        /// <summary>
        /// Builds and serializes the template. Each save gets a new GUID, and the layout type and
        /// version string are fixed.
        /// </summary>
        private void SaveTemplate(string fileName)
        {
            var labelTemplate = new LabelTemplate
            {
                GUID = Guid.NewGuid(),
                LabelType = _labelType,
                TemplateType = ETemplateType.Layout,
                Version = "1.0.0.0"
            };

            // The IsDefault property is only written when it is true, so its absence in a saved
            // template means the template is not a default.
            if (IsDefault)
            {
                labelTemplate.Properties.Add("IsDefault", IsDefault.ToString());
            }

            // Names are joined with a comma after each one, trailing comma included. For example,
            // fixed objects "A" and "B" give "A,B,", and none gives an empty string.
            string fixedObjectNames = string.Empty;
            foreach (var labelObject in LabelObjects)
            {
                if (labelObject.IsSelected)
                {
                    fixedObjectNames += labelObject.Name + ",";
                }
            }
            labelTemplate.Properties.Add("FixedObjectNames", fixedObjectNames);

            // Only checked cassettes are saved. Each preview is cloned before its image draw
            // commands are dropped, so the preview on screen keeps them.
            foreach (DieCutWrapper dieCut in DieCuts)
            {
                if (dieCut.IsSelected)
                {
                    var cloned = (DieCutLabel)dieCut.PreviewLabel.Clone();

                    var drawCommands = cloned.LabelInfo.DrawCommands.Cast<IDrawCommand>().Where(idc => !(idc is ImageDrawCommand));
                    var withoutLogo = new List<IDrawCommand>();
                    withoutLogo.AddRange(drawCommands);
                    cloned.LabelInfo.DrawCommands = withoutLogo;

                    labelTemplate.Labels.Add(cloned);
                }
            }

            // Uses the same trailing-comma format as FixedObjectNames, built from the LabelIDs of
            // the checked cassettes in DieCuts order.
            string cassettes = string.Empty;
            foreach (DieCutWrapper dieCut in DieCuts)
            {
                if (dieCut.IsSelected)
                {
                    cassettes += dieCut.Consumable.LabelID + ",";
                }
            }
            labelTemplate.Properties.Add("SupportedDieCutCassettes", cassettes); 

            XMLSerializationHelpers.Serialize(fileName, labelTemplate);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When no name is given, CallerMemberName fills in the calling member. The calls in this
        /// class pass explicit names.
        /// </summary>
        public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        #endregion
    }
}
