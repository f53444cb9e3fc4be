/*
 * Backs a small dialog that turns the current label into a reusable template file. Template is
 * taken from the template service the first time it is read and then cached. Each bindable
 * property reads from and writes straight into that template's named properties. The save command
 * writes the values back, validates the template, asks the user for a path through the interaction
 * service and serializes the template there. It then sets DialogResult, which
 * DummyTemplateCreatorView copies onto its own DialogResult.
 */
using DYMO.Common;
using DYMO.WPFCommon.MVVM;
using DYMO.WPFCommon.MVVM.ViewModels;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Templates;
using System;
using System.Windows.Input;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.PatchPanel.Resources.LocalizationResources;
using ServiceLocator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator;

namespace DYMO.Rhino.PatchPanel.TemplateCreator
{
    public class DummyTemplateCreatorViewModel : BaseViewModel
    {
        /// <summary>
        /// Both services are resolved through the service locator only on first use.
        /// </summary>
        private readonly Lazy<ITemplateService> _templateService = ServiceLocator.Instance.CreateServiceFromInterface<ITemplateService>();
        private readonly Lazy<IUserInteractionService> _userInteractionService = ServiceLocator.Instance.CreateServiceFromInterface<IUserInteractionService>();
        private LabelTemplate _template;

        private ITemplateService TemplateService
        {
            get { return _templateService.Value; }
        }

        private IUserInteractionService InteractionService
        {
            get { return _userInteractionService.Value; }
        }

        private LabelTemplate Template
        {
            // Fetched once, so later changes to the current label don't replace the template this
            // view model edits.
            get
            {
                if (_template == null)
                {
                    _template = TemplateService.TemplateFromCurrentLabel;
                }
                return _template;
            }
        }

        public string Manufacturer
        {
            get
            {
                return Template.GetProperty("Manufacturer");
            }
            set
            {
                Template.SetProperty("Manufacturer", value);
                OnPropertyChanged("Manufacturer");
            }
        }
        public string ProductType
        {
            get
            {
                return Template.GetProperty("ProductType");
            }
            set
            {
                Template.SetProperty("ProductType", value);
                OnPropertyChanged("ProductType");
            }
        }
        public string PartNumber
        {
            get
            {
                return Template.GetProperty("PartNumber");
            }
            set
            {
                Template.SetProperty("PartNumber", value);
                OnPropertyChanged("PartNumber");
            }
        }
        public string Description
        {
            get
            {
                return Template.GetProperty("Description");
            }
            set
            {
                Template.SetProperty("Description", value);
                OnPropertyChanged("Description");
            }
        }

        public string RecommendedTapeWidth
        {
            get
            {
                return Template.GetProperty("RecommendedTapeWidth");
            }
            set
            {
                Template.SetProperty("RecommendedTapeWidth", value);
                OnPropertyChanged("RecommendedTapeWidth");
            }
        }

        public int OptionalNumber
        {
            get
            {
                int res;
                // A missing or non-numeric value leaves res at 0, so the property reads as 0
                // instead of throwing.
                int.TryParse(Template.GetProperty("OptionalNumber"), out res);

                return res;
            }
            set
            {
                Template.SetProperty("OptionalNumber", value.ToString());
                OnPropertyChanged("OptionalNumber");
            }
        }

        protected bool? _dialogResult;
        /// <summary>
        /// Raises a change notification on every set, which DummyTemplateCreatorView listens for in
        /// order to close with this result.
        /// </summary>
        public bool? DialogResult
        {
            get { return _dialogResult; }
            set
            {
                _dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }

        #region SaveCommand
        private DelegateCommand _saveTemplate;

        public ICommand SaveCommand
        {
            get
            {
                return _saveTemplate ?? (_saveTemplate = new DelegateCommand(SaveTemplate));
            }
        }

        /// <summary>
        /// Rewriting each property from its own getter normalises OptionalNumber: a stored "abc"
        /// reads as 0 and is saved as "0".
        /// </summary>
        private void SaveTemplate()
        {
            Template.SetProperty("Description", Description);
            Template.SetProperty("PartNumber", PartNumber);
            Template.SetProperty("Manufacturer", Manufacturer);
            Template.SetProperty("ProductType", ProductType);
            Template.SetProperty("RecommendedTapeWidth", RecommendedTapeWidth);
            Template.SetProperty("OptionalNumber", OptionalNumber.ToString());

            TemplateFileValidation.ValidateTemplate(Template);

            // The suggested name joins manufacturer and part number with no separator; for
            // example, "Abc" and "12" give "Abc12.xml".
            string filename = Manufacturer + PartNumber + ".xml";
            var defaultExt = ".xml";
            var filter = string.Empty;
            // The dialog opens on the user's desktop with an empty filter string.
            var currentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string filterOutput;
            var saveFile = InteractionService.SaveFileDialog(filename, defaultExt, filter, currentDirectory, PatchpanelTemplateLoc.SaveAs, out filterOutput);
            // The chosen path comes back through filterOutput; nothing is written when the dialog
            // is cancelled.
            if (saveFile)
            {
                XMLSerializationHelpers.Serialize(filterOutput, Template);
            }
            // Set after the dialog in both cases, so a cancel reports false.
            DialogResult = saveFile;
        }
        #endregion SaveCommand
    }
}
