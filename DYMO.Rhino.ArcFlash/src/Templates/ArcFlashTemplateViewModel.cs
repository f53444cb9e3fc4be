/*
 * A view model that exposes one adapter's arc flash templates together with a preview brush. It
 * marks the templates for the management screen and picks the one whose ID matches the given id.
 * Setting SelectedTemplate raises SelectedArcFlashTrackingTemplateChanged with the new template,
 * so listeners can follow the selection.
 */
using System;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.MVVM;
using System.Windows.Media;
using DYMO.Common;

namespace DYMO.Rhino.ArcFlash.Templates
{
    public class ArcFlashTemplateViewModel : BasePropertyNotify
    {
        private Brush _previewBrush;
        private ArcFlashTemplateAdapter _templateData;
        private ArcFlashTemplate _selectedTemplate;

        public event SelectedArcFlashTemplateChangedHandler SelectedArcFlashTrackingTemplateChanged;

        public Brush PreviewBrush
        {
            get { return _previewBrush; }
            set
            {
                _previewBrush = value;
                OnPropertyChanged("PreviewBrush");
            }
        }

        public ArcFlashTemplateAdapter TemplateData
        {
            get { return _templateData; }
            set
            {
                _templateData = value;
                OnPropertyChanged("TemplateData");
            }
        }

        public ArcFlashTemplate SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                _selectedTemplate = value;
                OnPropertyChanged("SelectedTemplate");

                SelectedArcFlashTrackingTemplateChanged?.Invoke(value);
            }
        }

        public ArcFlashTemplateViewModel(ITemplateAdapter templateData, string selectedId, Brush previewBrush, bool forManageScreen = false)
        {
            PreviewBrush = previewBrush;
            // The adapter is cast with as, so an adapter of another type leaves TemplateData null.
            TemplateData = templateData as ArcFlashTemplateAdapter;

            // The loop stops at the first case-insensitive ID match, so ForManagementScreen is
            // only set on templates up to and including that match. When nothing matches, every
            // template is set and SelectedTemplate stays null.
            foreach (ArcFlashTemplate tmplt in TemplateData.Templates)
            {
                tmplt.ForManagementScreen = forManageScreen;

                if (tmplt.ID.ToString().Equals(selectedId, StringComparison.CurrentCultureIgnoreCase))
                {
                    SelectedTemplate = tmplt;
                    break;
                }
            }
        }
    }
}
