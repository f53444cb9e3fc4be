/*
 * View model that pairs an RTK template adapter with a preview brush and tracks one selected
 * template. Each assignment to SelectedTemplate raises a property notification and the
 * SelectedRTKTrackingTemplateChanged event. The constructor picks the initial selection by
 * matching template IDs against a given string.
 */
using System.Windows.Media;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.MVVM;
using DYMO.Rhino.Common;
using DYMO.DLS.Runtime;
using System;

namespace DYMO.Rhino.RightToKnow.Templates
{
    public class RTKTemplateViewModel : BasePropertyNotify
    {
        #region Events

        /// <summary>
        /// Raised on each SelectedTemplate assignment, including a repeat of the same value.
        /// </summary>
        public event SelectedRTKTemplateChangedHandler SelectedRTKTrackingTemplateChanged;

        #endregion

        #region Fields

        private Brush _previewBrush;
        private RTKTemplateAdapter _templateData;
        private RTKTemplate _selectedTemplate;

        #endregion

        #region Properties

        public Brush PreviewBrush
        {
            get { return this._previewBrush; }
            set { this._previewBrush = value; OnPropertyChanged("PreviewBrush"); }
        }

        public RTKTemplateAdapter TemplateData
        {
            get { return this._templateData; }
            set { this._templateData = value; OnPropertyChanged("TemplateData"); }
        }

        public RTKTemplate SelectedTemplate
        {
            get { return this._selectedTemplate; }
            set
            {
                this._selectedTemplate = value; OnPropertyChanged("SelectedTemplate");
                if ( SelectedRTKTrackingTemplateChanged != null )
                {
                    // During construction no handler can be attached yet, so only the property
                    // notification reaches listeners.
                    SelectedRTKTrackingTemplateChanged(value);
                }
            }
        }

        #endregion

        #region Constructor

        public RTKTemplateViewModel(ITemplateAdapter templateData, IDZConsumable currentCassette, string selectedId, Brush previewBrush, bool forManagementScreen = false)
        {
            PreviewBrush = previewBrush;
            // The adapter is cast to RTKTemplateAdapter, and the loop below reads it.
            TemplateData = templateData as RTKTemplateAdapter;

            // The loop stops at the first ID match, so ForManagementScreen is set only on
            // templates up to and including it. If there is no match, every template is flagged
            // and SelectedTemplate stays null.
            foreach ( RTKTemplate tmplt in TemplateData.Templates )
            {
                tmplt.ForManagementScreen = forManagementScreen;
                // IDs are compared as strings, ignoring case under the current culture.
                if ( tmplt.ID.ToString().Equals(selectedId, StringComparison.CurrentCultureIgnoreCase) )
                {
                    SelectedTemplate = tmplt;
                    return;
                }
            }
        }
        #endregion
    }
}
