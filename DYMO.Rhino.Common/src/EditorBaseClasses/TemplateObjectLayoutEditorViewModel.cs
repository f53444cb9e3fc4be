/*
 * Adds template handling to the object layout editor view model. Initialize applies the label
 * type's default template. For non-die-cut SKUs with saved default settings, it also restores the
 * saved label length. A template change rebuilds the preview ignore list from the template's
 * FixedObjectNames and sets the service's current template inside a bulk state edit. A template
 * help balloon is shown at most once per Initialize, when HomePageClosed arrives with false and no
 * job file path is set.
 */
using System.Collections.Generic;
using Microsoft.Practices.ServiceLocation;

using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.Common.Interfaces.Services;
using System.ComponentModel.Composition;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    public class TemplateObjectLayoutEditorViewModel<T, U>
        : ObjectLayoutEditorViewModel<T, U>
        where T : TemplateObjectLayoutEditorState, new()
        where U : ObjectLayoutEditorModel<T>, new()
    {
        [Import]
        ITemplateService TemplateService { get; set; }

        /// <summary>
        /// The template pack of the current label type, for the template views.
        /// </summary>
        protected TemplatePack AvailableTemplates
        {
            get { return TemplateService.AvailableTemplates; }
        }

        private IEnumerable<string> _previewIgnoreList;
        public IEnumerable<string> PreviewIgnoreList
        {
            get { return _previewIgnoreList; }
            set 
            {
                _previewIgnoreList = value;
                OnPropertyChanged("PreviewIgnoreList");
            }
        }

        private bool _showTemplateHelpBalloon;

        public bool ShowTemplateHelpBalloon
        {
            get { return _showTemplateHelpBalloon; }
            set
            {
                _showTemplateHelpBalloon = value;
                OnPropertyChanged("ShowTemplateHelpBalloon");
            }
        }

        private bool _isFirstOpen = true;

        public override void Initialize()
        {
            base.Initialize();
            _isFirstOpen = true;
            ShowTemplateHelpBalloon = false;
            EventAggregator.GetEvent<HomePageClosedEvent>().Subscribe(HomePageClosed);
            EventAggregator.GetEvent<HomePageToggledEvent>().Subscribe(HomePageToggled);
            // The default template is looked up through ServiceLocator for the current label type,
            // then set on the imported TemplateService.
            LabelTemplate defaultTemplate = ServiceLocator.Current.GetInstance<ITemplateService>()
                .GetTemplates(ServiceLocator.Current.GetInstance<ILabelTypeService>().CurrentLabelType)
                .GetDefaultTemplate();
            if (defaultTemplate != null)
            {
                SetIgnoreList(defaultTemplate);
                TemplateService.CurrentTemplate = defaultTemplate;
                EditorState defaultSettings = null;
                // Any exception from SaveAsDefaultItem is swallowed and treated as no saved
                // settings.
                try
                {
                    defaultSettings = TemplateService.SaveAsDefaultItem;
                }
                catch { };
                // The saved length is restored only for non-die-cut SKUs, with
                // CurrentLeaderTrailerValue added back before it is written. Example: a saved 500
                // with a value of 100 sets 600.
                if (defaultSettings != null
                    && !ServiceLocator.Current.GetInstance<ISKUService>().CurrentSKU.IsDieCut)
                {
                    LabelLength = defaultSettings.GetValue<double>("LabelLength") + EditorState.CurrentLeaderTrailerValue();
                    ServiceLocator.Current.GetInstance<ILabelService>().UpdateLabel();
                    TemplateService.UpdateColors();
                }
            }
        }

        protected void OnTemplateChanged(ITemplate newTemplate)
        {
            if (newTemplate != null)
            {
                CloseTemplatePopup();
                SetIgnoreList(newTemplate.LabelTemplate);
                // The template switch is bracketed by the model's bulk edit calls, so the state
                // changes it causes fall within one bulk edit.
                this._model.BeginBulkEditorStateChanges();
                TemplateService.CurrentTemplate = newTemplate.LabelTemplate;
                this._model.EndBulkEditorStateChanges();
            }
        }

        /// <summary>
        /// Splits FixedObjectNames on commas and drops empty pieces, so "Logo,,Title," gives Logo
        /// and Title. Spaces are kept, so " Title" stays distinct from "Title".
        /// </summary>
        private void SetIgnoreList(LabelTemplate labelTemplate)
        {
            List<string> tempList = new List<string>();
            string fixedNames = labelTemplate.Properties["FixedObjectNames"];
            string[] nameArray = fixedNames.Split(',');
            foreach (string name in nameArray)
            {
                if (!string.IsNullOrEmpty(name))
                {
                    tempList.Add(name);
                }
            }
            PreviewIgnoreList = tempList;
        }

        private void HomePageClosed(bool state)
        {
            if (!state
                && string.IsNullOrEmpty(ServiceLocator.Current.GetInstance<IJobFileService>().JobFileFullPath))
            {
                ShowTemplateUI();
            }
        }

        private void HomePageToggled(bool state)
        {
            if (state)
            {
                // Opening the home page hides the template balloon; closing it does not hide it
                // here.
                ShowTemplateHelpBalloon = false;
            }
        }

        private void ShowTemplateUI()
        {
            // _isFirstOpen makes the balloon appear once; only Initialize sets it back to true.
            if (_isFirstOpen)
            {
                _isFirstOpen = false;
                ShowTemplateHelpBalloon = true;
            }
        }
    }
}
