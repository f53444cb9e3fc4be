/*
 * Holds the state behind the Materials Management template chooser: the preview brush, the
 * template adapter and the selected template. Setting SelectedTemplate raises
 * SelectedAssetTrackingTemplateChanged with the new value so listeners can follow the choice. The
 * constructor preselects the template whose ID matches a given string.
 */
using System;
using System.Windows.Media;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.MaterialsManagement.Templates
{
    public delegate void SelectedMaterialsManagementTemplateChangedHandler(MaterialsManagementTemplate newTemplate);

    public class MaterialsManagementTemplateViewModel : BasePropertyNotify
    {
        #region Constants

        public static readonly int THREE_EIGHTHS_PIXELS = 34;
        public static readonly int ONE_HALF_PIXELS = 45;
        public static readonly int THREE_QUARTERS_PIXELS = 71;
        public static readonly int ONE_PIXELS = 90;
        public static readonly int ONE_AND_A_HALF_PIXELS = 155;
        public static readonly int TWO_PIXELS = 203;

        #endregion

        #region Private Data Members

        private readonly IDZConsumable _currentCassette;
        private Brush _previewBrush;
        private MaterialsManagementTemplateAdapter _templateData;
        private MaterialsManagementTemplate _selectedTemplate;

        #endregion

        #region Events

        public event SelectedMaterialsManagementTemplateChangedHandler SelectedAssetTrackingTemplateChanged;

        #endregion

        #region Public Properties

        public Brush PreviewBrush {
            get { return _previewBrush; }
            set {
                _previewBrush = value;
                OnPropertyChanged("PreviewBrush");
            }
        }

        public MaterialsManagementTemplateAdapter TemplateData {
            get { return _templateData; }
            set {
                _templateData = value;
                OnPropertyChanged("TemplateData");
            }
        }

        public MaterialsManagementTemplate SelectedTemplate {
            get { return _selectedTemplate; }
            set {
                _selectedTemplate = value;
                OnPropertyChanged("SelectedTemplate");

                // Raised on every set, including a repeat of the same template or null.
                if (SelectedAssetTrackingTemplateChanged != null) {
                    SelectedAssetTrackingTemplateChanged(value);
                }
            }
        }

        public bool IsDieCut {
            get { 
                // Reads the cassette object that was passed to the constructor.
                return _currentCassette.IsDieCut; 
            }
        }
        #endregion

        public MaterialsManagementTemplateViewModel(ITemplateAdapter templateData, IDZConsumable currentCassette, string selectedId, Brush previewBrush) {
            PreviewBrush = previewBrush;
            // The adapter must be a MaterialsManagementTemplateAdapter; any other type leaves
            // TemplateData null and the loop below throws.
            TemplateData = templateData as MaterialsManagementTemplateAdapter;
            _currentCassette = currentCassette;

            // Enumerating the view yields only the templates its filter lets through. The first
            // one whose ID text matches selectedId, ignoring case, is selected, and no match
            // leaves SelectedTemplate null. No handler can be attached yet, so the change event
            // raised here reaches no one.
            foreach (MaterialsManagementTemplate template in TemplateData.Templates) {
                if (template.ID.ToString().Equals(selectedId, StringComparison.CurrentCultureIgnoreCase)) {
                    SelectedTemplate = template;
                    break;
                }
            }
        }
    }
}
